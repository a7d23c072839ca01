/*
 * Extends ServerCardService so tests can define cards in code. Define builds an Ability with a new
 * Guid id and a class name, filling its metadata from alternating key and value arguments. Add
 * stores the abilities by id and maps a card id to their ids. GetAbility and GetCard look in these
 * test dictionaries first and fall back to the shipped catalogue. A card made here is a FACEOFF
 * action card whose name is its id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Services;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// A caller's card service: the shipped catalogue, plus FACEOFF action cards of the test's own
    /// whose Ability definitions the test makes.
    /// </summary>
    internal class AbilityCardService : ServerCardService
    {
        /// <summary>
        /// Every ability added so far, keyed by its own Id.
        /// </summary>
        private readonly Dictionary<string, Ability> _abilities = new Dictionary<string, Ability>();
        /// <summary>
        /// Card id mapped to its ability ids, in the order given to Add.
        /// </summary>
        private readonly Dictionary<string, string[]> _cards = new Dictionary<string, string[]>();

        public IEnumerable<string> CardIds
        {
            get { return _cards.Keys; }
        }

        /// <summary>
        /// Makes an Ability definition; metadata comes as key and value pairs (int, float or an
        /// enum value).
        /// </summary>
        public static Ability Define(string className, params object[] metadata)
        {
            Ability ability = new Ability() { Id = Guid.NewGuid().ToString(), ClassName = className };
            // Arguments are read in pairs. For example, ("type", BuffType.OFFENSE, "delta", 3)
            // gives Enums["type"] = "OFFENSE" and Ints["delta"] = 3.
            for (int i = 0; i < metadata.Length; i += 2)
            {
                string key = (string)metadata[i];
                if (metadata[i + 1] is int)
                {
                    ability.Metadata.Ints[key] = (int)metadata[i + 1];
                }
                else if (metadata[i + 1] is float)
                {
                    ability.Metadata.Floats[key] = (float)metadata[i + 1];
                }
                else
                {
                    // Any value that is not an int or a float is stored by its ToString, which for
                    // an enum is its name.
                    ability.Metadata.Enums[key] = metadata[i + 1].ToString();
                }
            }
            return ability;
        }

        public AbilityCardService Add(string cardId, params Ability[] abilities)
        {
            foreach (Ability ability in abilities)
            {
                // An ability with an Id already stored replaces the old one.
                _abilities[ability.Id] = ability;
            }
            // Adding the same card id again replaces its list of ability ids.
            _cards[cardId] = abilities.Select(x => x.Id).ToArray();
            return this;
        }

        public override Ability GetAbility(string id)
        {
            Ability ability;
            // Ids not defined by the test go to the shipped catalogue.
            return _abilities.TryGetValue(id, out ability) ? ability : base.GetAbility(id);
        }

        public override TCardInheritor GetCard<TCardInheritor>(string cardId)
        {
            string[] abilityIds;
            if (!_cards.TryGetValue(cardId, out abilityIds))
            {
                return base.GetCard<TCardInheritor>(cardId);
            }
            // The card is built here rather than read from the catalogue. Its name is the card id,
            // and its abilities are the ids stored by Add.
            TCardInheritor card = new TCardInheritor() { Id = cardId, Name = cardId, AbilityIds = abilityIds };
            (card as ActionCard).Type = ActionCardType.FACEOFF;
            return card;
        }
    }
}
