/*
 * Wraps a stored action card instance for play and reads its type, play type, effect and
 * second-half restriction straight through to that instance. Whether the card needs a target is
 * derived from its abilities. Its location is found by searching the owning game player's action
 * deck and then the action hand. The explicit interface members send callers of the data
 * interfaces to the accessors inherited from RCardInstance.
 */
using System;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;
using CardInstance = OBDALIA.DorraVio.Models.CardInstance<OBDALIA.DorraVio.Models.ActionCard>;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public class RActionCardInstance : RCardInstance<ActionCardInstance, ActionCard>, IActionCardData, ICardData
    {
        public ActionCardType Type
        {            
            get { return Instance.Type; }
        }

        public PlayType PlayType
        {
            get { return Instance.PlayType; }
        }

        public string Effect
        {
            get { return Instance.Effect;}
        }

        public bool SecondHalfOnly
        {
            get { return Instance.SecondHalfOnly;}
        }

        public bool RequiresTarget
        {
            // Returns true as soon as any ability is targeted; a card with a null or empty ability
            // array needs no target.
            get
            {
                if (Abilities != null)
                {
                    foreach (var ability in Abilities)
                    {
                        if (ability.Targeted)
                            return true;
                    }
                }
                return false;
            }
        }

		public override CardLocation GetLocation(GameState gameState)
        {
            // An unowned card has no location, and returning here keeps the lookup below from
            // reading Id on a null player.
            if (Player == null) return CardLocation.NONE;
			// The deck is checked before the hand, and a card found in neither is reported as
			// DISCARD without searching anywhere else.
			var gamePlayer = gameState.GetGamePlayerById(Player.Id);
            // check to see if living in deck
            if (gamePlayer.ActionDeck.FindById(this.Id) != null)
                return CardLocation.DECK;
            // check to see if living on hand
			if (gamePlayer.ActionHand.FindById(this.Id) != null)
                return CardLocation.HAND;
            // otherwise this card has to be in the discard
            return CardLocation.DISCARD;
        }

        #region Overrides

        #endregion

		#region Interface Compliance - With the exception of SetId, the TCard interface can be a proxy for Instance.Card...

		/// <summary>
		/// SetId is exposed through both IActionCardData and ICardData, and both return the same
		/// inherited value.
		/// </summary>
		string IActionCardData.SetId
		{
			get { return SetId; }
		}

		string ICardData.Name
		{
			get { return Name; }
		}

		string ICardData.Description
		{
			get { return Description; }
		}

		string ICardData.Media
		{
			get { return Media; }
		}

		int ICardData.Cost
		{
			get { return Cost; }
		}

		int ICardData.Rarity
		{
			get { return Rarity; }
		}

		Ability[] ICardData.Abilities
		{
			get { return Abilities; }
		}

		CardSet ICardData.Set
		{
			get { return Set; }
		}

		string ICardData.SetId
		{
			get { return SetId; }
		}

		#endregion
    }
}
