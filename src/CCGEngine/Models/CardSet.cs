using System;

namespace OBDALIA.CCGEngine.Models
{
    /// <summary>
    /// The set a card was released in; games derive their own set with its details.
    /// </summary>
    [Serializable]
    public class CardSet : DataModel
    {
    }
}
