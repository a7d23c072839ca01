/*
 * Forwards each action-specific property to the shared ActionCard definition, which the inherited
 * Card getter looks up once from the first CardIds entry and then caches; the explicit interface
 * members forward to the inherited instance properties.
 */
using System;

namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Instance of the action card.
    /// </summary>
    [Serializable]
    public class ActionCardInstance : CardInstance<ActionCard>, IActionCardData
    {
        /// <summary>
        /// Gets the type.
        /// </summary>
        public ActionCardType Type
        {
            // The first read performs the Card lookup, so CardIds needs at least one entry
            // beforehand.
            get { return this.Card.Type; }
        }

        /// <summary>
        /// Gets when the card can be played.
        /// </summary>
        public PlayType PlayType
        {
            get { return this.Card.PlayType; }
        }

        /// <summary>
        /// Gets what the card does, if anything.
        /// </summary>
        public string Effect
        {
            get { return this.Card.Effect; }
        }

        public bool SecondHalfOnly
        {
            get { return this.Card.SecondHalfOnly; }
        }

        /// <summary>
        /// Returns the instance's own settable SetId, which may differ from Card.SetId.
        /// </summary>
        string IActionCardData.SetId
        {
            get { return this.SetId; }
        }
        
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

        int ICardData.Cost
        {
            get { return this.Cost; }
        }

        int ICardData.Rarity
        {
            get { return this.Rarity; }
        }

        /// <summary>
        /// The inherited getter returns a copy, so editing it leaves the card's cached abilities
        /// intact.
        /// </summary>
        Ability[] ICardData.Abilities
        {
            get { return this.Abilities; }
        }

        CardSet ICardData.Set
        {
            get { return this.Set; }
        }

        string ICardData.SetId
        {
            get { return this.SetId; }
        }
    }
}
