using System;

namespace OBDALIA.CCGEngine.Models
{
    /// <summary>
    /// A player's saved profile.
    /// </summary>
    [Serializable]
    public class GamePlayer : DataModel
    {
        public string Name { get; set; }
    }
}
