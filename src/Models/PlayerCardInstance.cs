using System;

namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Instance of the player card.
    /// </summary>
    [Serializable]
    public class PlayerCardInstance : CardInstance<PlayerCard>, IPlayerCardData
    {
        /// <summary>
        /// Gets the stamina.
        /// </summary>
        public int Stamina
        {
            // These getters forward to the card definition. Each one throws if the card service
            // cannot resolve CardIds[0].
            get { return this.Card.Stamina; }
        }

        /// <summary>
        /// Gets the offense.
        /// </summary>
        public int Offense
        {
            get { return this.Card.Offense; }
        }

        /// <summary>
        /// Gets the defense.
        /// </summary>
        public int Defense
        {
            get { return this.Card.Defense; }
        }

        /// <summary>
        /// Gets the position.
        /// </summary>
        public Position Position
        {
            get { return this.Card.Position; }
        }

        /// <summary>
        /// Gets the ability name.
        /// </summary>
        public string AbilityName
        {
            get { return this.Card.AbilityName; }
        }

        /// <summary>
        /// Gets the team id.
        /// </summary>
        public string TeamId
        {
            get { return this.Card.TeamId; }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName
        {
            get { return this.Card.DisplayName; }
        }

        /// <summary>
        /// Gets the two point range.
        /// </summary>
        public float TwoPointRange
        {
            // The ranges are recomputed from the definition on every read. They use the
            // definition's Rarity and stats, not anything stored on the instance.
            get { return this.Card.TwoPointRange; }
        }

        /// <summary>
        /// Gets the three point range.
        /// </summary>
        public float ThreePointRange
        {
            get { return this.Card.ThreePointRange; }
        }

        /// <summary>
        /// Gets the defense range.
        /// </summary>
        public float DefenseRange
        {
            // This is always between 0.05 and 0.08, because PlayerCard clamps Defense to 1 to 10.
            get { return this.Card.DefenseRange; }
        }

        /// <summary>
        /// These explicit members forward to the inherited CardInstance members, so interface
        /// callers get the definition's values.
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

        int ICardData.Cost
        {
            get { return this.Cost; }
        }

        int ICardData.Rarity
        {
            get { return this.Rarity; }
        }

        Ability[] ICardData.Abilities
        {
            // This returns a fresh copy of the definition's ability array on each call.
            get { return this.Abilities; }
        }

        CardSet ICardData.Set
        {
            get { return this.Set; }
        }

        /// <summary>
        /// This is the instance's own SetId, which is set independently of the definition's Set.
        /// </summary>
        string ICardData.SetId
        {
            get { return this.SetId; }
        }
    }
}
