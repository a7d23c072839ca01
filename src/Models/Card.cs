using System;
using System.Collections.Generic;
using OBDALIA.CCGEngine.Models;
using OBDALIA.DorraVio.Services;

namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Card<TSet>.
    /// </summary>
    [Serializable]
    public abstract class Card : Card<CardSet>
    {
        /// <summary>
        /// The cache is excluded from serialization, so a deserialized card rebuilds it from
        /// AbilityIds on first access.
        /// </summary>
        [NonSerialized]
        private Ability[] _abilities;

        /// <summary>
        /// Initializes a new instance of the <see cref="Card"/> class.
        /// </summary>
        public Card()
        {
            // Starting with an empty array lets Abilities loop without a null check, unless a
            // caller later assigns null.
            this.AbilityIds = new string[0];
        }

        /// <summary>
        /// Gets the card's abilities.
        /// </summary>
        public Ability[] Abilities
        {
            get
            {
                // The list is built once and then cached. Changing AbilityIds afterwards does not
                // refresh it.
                if (this._abilities == null)
                {
                    // The empty array is set before the lookups run. If a lookup throws, later
                    // reads return this empty array instead of retrying.
                    this._abilities = new Ability[0];

                    var list = new List<Ability>();

                    foreach (var abilityId in this.AbilityIds)
                    {
                        var ability = Services.Services.Cards.GetAbility(abilityId);

                        // Ids the card service cannot resolve are dropped silently, so Abilities
                        // can be shorter than AbilityIds.
                        if (ability != null)
                        {
                            list.Add(ability);
                        }
                    }

                    this._abilities = list.ToArray();
                }

                return this._abilities;
            }
        }

        /// <summary>
        /// Rarity.
        /// </summary>
        public int Rarity { get; set; }

        /// <summary>
        /// Cost.
        /// </summary>
        public int Cost { get; set; }

        /// <summary>
        /// Ability ids.
        /// </summary>
        public string[] AbilityIds { get; set; }

        /// <summary>
        /// Gets or sets the allstar.
        /// </summary>
        public bool Allstar { get; set; }

        /// <summary>
        /// Gets or sets the set id.
        /// </summary>
        public string SetId { get; set; }
    }
}
