using System;
using System.Collections.Generic;

namespace OBDALIA.CCGEngine.Models
{
    /// <summary>
    /// A saved deck: the card instances a player takes into a match.
    /// </summary>
    [Serializable]
    public abstract class CardDeck<TCardInstance, TCard, TSet> : DataModel
        where TCardInstance : CardInstance<TCard, TSet>
        where TCard : Card<TSet>
        where TSet : CardSet
    {
        protected CardDeck()
        {
            Cards = new List<TCardInstance>();
        }

        public List<TCardInstance> Cards { get; set; }

        /// <summary>
        /// Replaces the deck's cards with the given ones.
        /// </summary>
        public void Load(List<TCardInstance> cards)
        {
            Cards = cards;
        }
    }
}
