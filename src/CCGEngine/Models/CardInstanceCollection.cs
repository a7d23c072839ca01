using System;
using System.Collections.Generic;

namespace OBDALIA.CCGEngine.Models
{
    /// <summary>
    /// The card instances a player owns.
    /// </summary>
    [Serializable]
    public class CardInstanceCollection<TCardInstance, TCard, TSet> : List<TCardInstance>
        where TCardInstance : CardInstance<TCard, TSet>
        where TCard : Card<TSet>
        where TSet : CardSet
    {
    }
}
