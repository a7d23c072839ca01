using System;

namespace OBDALIA.CCGEngine.Models
{
    /// <summary>
    /// A card definition from the catalogue, shared by every instance of the card.
    /// </summary>
    [Serializable]
    public abstract class Card<TSet> : DataModel where TSet : CardSet
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Media { get; set; }
        public TSet Set { get; set; }
    }
}
