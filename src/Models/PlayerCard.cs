using System;

namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Player card.
    /// </summary>
    [Serializable]
    public class PlayerCard : Card, IPlayerCardData
    {
        /// <summary>
        /// Gets or sets the associated player.
        /// </summary>
        public Player Player { get; set; }

        /// <summary>
        /// Gets or sets the team id of the card.
        /// </summary>
        public string TeamId { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        public Position Position { get; set; }

        /// <summary>
        /// Gets or sets the ability name.
        /// </summary>
        public string AbilityName { get; set; }

        /// <summary>
        /// Gets or sets the stamina.
        /// </summary>
        public int Stamina { get; set; }

        /// <summary>
        /// Gets or sets the offense.
        /// </summary>
        public int Offense { get; set; }

        /// <summary>
        /// Gets or sets the defense.
        /// </summary>
        public int Defense { get; set; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the two point pct.
        /// </summary>
        public float TwoPtPct { get; set; }

        /// <summary>
        /// Gets or sets the three point pct.
        /// </summary>
        public float ThreePtPct { get; set; }

        /// <summary>
        /// Gets or sets the field goal pct.
        /// </summary>
        public float FgPct { get; set; }

        /// <summary>
        /// Gets or sets the free throw pct.
        /// </summary>
        public float FtPct { get; set; }

        /// <summary>
        /// Gets the two point range.
        /// </summary>
        public float TwoPointRange
        {
            get
            {
                // A missing or non-positive percentage falls back to 0.20 for two-pointers and
                // 0.05 for threes. This keeps the divisor below above zero, so the split never
                // divides by zero.
                float ownTwoPtPct = this.TwoPtPct > 0 ? this.TwoPtPct : 0.20f;
                float ownThreePtPct = this.ThreePtPct > 0 ? this.ThreePtPct : 0.05f;

                // This gives the two-point share of the field goal percentage. For example, with
                // two 0.5, three 0.3 and FgPct 0.48, the result is 0.625 * 0.48 = 0.30. The
                // two-point and three-point shares always add up to FgPct before the rarity curve
                // is applied.
                float fgPct = (ownTwoPtPct / (ownTwoPtPct + ownThreePtPct)) * this.FgPct;

                return CurveForRarity(fgPct);
            }
        }

        /// <summary>
        /// Gets the three point range.
        /// </summary>
        public float ThreePointRange
        {
            get
            {
                float ownTwoPtPct = this.TwoPtPct > 0 ? this.TwoPtPct : 0.20f;
                float ownThreePtPct = this.ThreePtPct > 0 ? this.ThreePtPct : 0.05f;

                // This gives the three-point share. With the same numbers, 0.375 * 0.48 = 0.18,
                // and at rarity 3 that becomes 0.18 * 0.95 = 0.171.
                float fgPct = (ownThreePtPct / (ownTwoPtPct + ownThreePtPct)) * this.FgPct;

                return CurveForRarity(fgPct);
            }
        }

        /// <summary>
        /// Gets the defense range.
        /// </summary>
        public float DefenseRange
        {
            get
            {
                // Defense is clamped to the range 1 to 10, so values outside it map to the ends of
                // the range.
                int clampedDefense = Defense >= 1 ? Defense : 1;
                clampedDefense = clampedDefense <= 10 ? clampedDefense : 10;

                float value = (float) (clampedDefense - 1) / 9;
                // This maps defense linearly onto 0.05 to 0.08. Defense 1 gives 0.05, 10 gives
                // 0.08, and 4 gives 3/9 * 0.03 + 0.05 = 0.06.
                value = value * (0.08f - 0.05f) + 0.05f;

                return value;
            }
        }

        /// <summary>
        /// This scales a value by 0.9 at rarity 0, up to 1.0 at rarity 6. Rarity is not clamped, so
        /// values above 6 push the factor past 1 and negative values drop it below 0.9.
        /// </summary>
        private float CurveForRarity(float value)
        {
            return value * (0.9f + 0.1f * (Rarity/6.0f));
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

        CardSet ICardData.Set
        {
            get { return this.Set; }
        }
    }
}
