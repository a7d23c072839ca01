using System;

namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Deck of player cards.
    /// </summary>
    [Serializable]
    public class PlayerCardDeck : CardDeck<PlayerCardInstance, PlayerCard>
    {
        /// <summary>
        /// Gets or sets the team id that can use this deck.
        /// </summary>
        public string TeamId { get; set; }
    }
}
