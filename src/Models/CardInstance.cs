using System;
using OBDALIA.CCGEngine.Models;

namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// CardInstance<TCard>.
    /// </summary>
    [Serializable]
    public abstract class CardInstance<TCard> : CardInstance<TCard, CardSet> where TCard : Card, new()
    {
        /// <summary>
        /// The cached definition is not serialized. After deserialization it is fetched again from
        /// the card service.
        /// </summary>
        [NonSerialized]
        private TCard _card;

        /// <summary>
        /// Initializes a new instance of the <see cref="CardInstance{T}"/> class.
        /// </summary>
        protected CardInstance()
        {
        }

        /// <summary>
        /// Gets the card definition.
        /// </summary>
        public TCard Card
        {
            get
            {
                // A null lookup result is not cached, so a missing definition is looked up again
                // on every access.
                if (this._card == null)
                {
                    // Only the first entry of CardIds is used to find the definition.
                    this._card = Services.Services.Cards.GetCard<TCard>(this.CardIds[0]);
                }

                return this._card;
            }
        }

        /// <summary>
        /// Name.
        /// </summary>
        public string Name
        {
            get
            {
                // This getter and the ones after it dereference Card directly. If no definition is
                // found, they throw a NullReferenceException.
                return this.Card.Name;
            }
        }

        /// <summary>
        /// Description.
        /// </summary>
        public string Description
        {
            get
            {
                return this.Card.Description;
            }
        }

        /// <summary>
        /// Media url.
        /// </summary>
        public string Media
        {
            get
            {
                return this.Card.Media;
            }
        }

        /// <summary>
        /// Cost.
        /// </summary>
        public int Cost
        {
            get
            {
                return this.Card.Cost;
            }
        }

        /// <summary>
        /// Rarity.
        /// </summary>
        public int Rarity
        {
            get
            {
                return this.Card.Rarity;
            }
        }

        /// <summary>
        /// Abilities.
        /// </summary>
        public Ability[] Abilities
        {
            get
            {
                // A copy is returned so callers cannot change the array cached on the shared card
                // definition. The Ability objects inside are still shared.
                return (Ability[]) this.Card.Abilities.Clone();
            }
        }

        /// <summary>
        /// Card Set.
        /// </summary>
        public CardSet Set
        {
            get
            {
                return this.Card.Set;
            }
        }

        /// <summary>
        /// Gets or sets the set id.
        /// </summary>
        public string SetId { get; set; }
    }
}
