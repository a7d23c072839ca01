/*
 * Shared runtime base for this game's cards, reading card data through to the stored instance.
 * When loaded, it builds one runtime ability object for each ability definition on the card. Each
 * ability is created by reflection from its class name inside the abilities namespace, then loaded
 * with this card's id and whether this card is a player card.
 */
using System;
using System.Collections.Generic;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
	public abstract class RCardInstance<TCardInstance, TCard>
		: OBDALIA.CCGEngine.Runtime.RCardInstance<TCardInstance, TCard, OBDALIA.DorraVio.Models.CardSet, RGamePlayer, OBDALIA.DorraVio.Models.GamePlayer>, IGameEvent
		where TCardInstance : OBDALIA.DorraVio.Models.CardInstance<TCard>
		where TCard : OBDALIA.DorraVio.Models.Card, new() {
	
		public List<OBDALIA.DorraVio.Runtime.RAbility> RuntimeAbilities { get; set; }

        public abstract CardLocation GetLocation(GameState gameState);

		public RCardInstance() {
			// Starts empty so the list can be used before Load runs.
			RuntimeAbilities = new List<OBDALIA.DorraVio.Runtime.RAbility>();
		}

		#region Instance Accessors

		public string Name
		{
			get { return Instance.Name; }
		}

		public string Description
		{
			get { return Instance.Description; }
		}

		public string Media
		{
			get { return Instance.Media; }
		}

		public int Cost
		{
			get { return Instance.Cost; }
		}

		public int Rarity
		{
			get { return Instance.Rarity; }
		}

		public Ability[] Abilities
		{
			get { return Instance.Abilities; }
		}

		public CardSet Set
		{
			get { return Instance.Set; }
		}

		public string SetId
		{
			get { return Instance.SetId; }
		}

		#endregion

		#region Overrides

		public override void Load(TCardInstance cardInstance, RGamePlayer player)
		{
			base.Load(cardInstance, player);
			// The list is replaced rather than appended to, so loading the same card again does
			// not duplicate abilities.
			RuntimeAbilities = new List<OBDALIA.DorraVio.Runtime.RAbility>();
			var card = Instance.Card;
			// load all abilities
			foreach (var acDef in card.Abilities)
			{
				// A definition without a class name is skipped after a console warning, and the
				// card loads with one fewer runtime ability.
				if(string.IsNullOrEmpty(acDef.ClassName)) {
					Console.Write("WARNING - Ability class name not defined! [" + acDef.Id + "]");
					continue;
				}
				// A null assembly name makes Activator search the executing assembly, and the
				// created class must derive from RAbility or the cast below throws.
				var objRef = Activator.CreateInstance(null, "OBDALIA.DorraVio.Runtime.Abilities."  + acDef.ClassName);
				var runtimeAbility = (OBDALIA.DorraVio.Runtime.RAbility)objRef.Unwrap();
				runtimeAbility.Load(this.Id, acDef, this is RPlayerCardInstance);
				RuntimeAbilities.Add(runtimeAbility);
			}
		}

		#endregion
    }
}
