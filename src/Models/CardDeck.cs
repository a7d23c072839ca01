using System;
using OBDALIA.CCGEngine.Models;

namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Represents a deck of cards.
    /// </summary>
    [Serializable]
    public abstract class CardDeck<TCardInstance, TCard> : CardDeck<TCardInstance, TCard, CardSet> where TCardInstance : CardInstance<TCard> where TCard : Card, new()
    {
        /// <summary>
        /// Name of deck.
        /// </summary>
        public string Name { get; set; }
    }
}
