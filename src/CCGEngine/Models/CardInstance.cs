using System;

namespace OBDALIA.CCGEngine.Models
{
    /// <summary>
    /// A card a player owns; CardIds name its definitions in the catalogue.
    /// </summary>
    [Serializable]
    public abstract class CardInstance<TCard, TSet> : DataModel
        where TCard : Card<TSet>
        where TSet : CardSet
    {
        public string[] CardIds { get; set; }
    }
}
