using System;
using OBDALIA.CCGEngine.Models;

namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Any card that can be played during a game.
    /// </summary>
    public class ActionCard : Card, IActionCardData
    {
        /// <summary>
        /// Type of card.
        /// </summary>
        public ActionCardType Type { get; set; }

        /// <summary>
        /// When the card can be played.
        /// </summary>
        public PlayType PlayType { get; set; }

        /// <summary>
        /// What the card does, if anything.
        /// </summary>
        public string Effect { get; set; }

        /// <summary>
        /// Indicates whether the card can be played only in the second half.
        /// </summary>
        public bool SecondHalfOnly { get; set; }

        /// <summary>
        /// These explicit ICardData members forward to the members inherited from Card, so code
        /// holding the interface reads the same values as code holding the class.
        /// </summary>
        string ICardData.Name
        {
            get { return this.Name; }
        }

        string ICardData.Description
        {
            get { return this.Description; }
        }

        string ICardData.Media
        {
            get { return this.Media; }
        }

        CardSet ICardData.Set
        {
            get { return this.Set; }
        }
    }
}
