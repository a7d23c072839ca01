/*
 * Runtime state of a player card in play. Base stats come from the stored instance, while offense
 * and defense pass through two buff lists: permanent buffs first, then sustained buffs on top.
 * Abilities attached during play are kept in a list, with a per-id count of possessions left, and
 * AgeAbilities counts these down, removes expired abilities and collects the effects they report.
 * Load must run before the buff, ability and aging members are used, because it creates those
 * collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Events.Abilities;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime.Abilities;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public class RPlayerCardInstance : RCardInstance<PlayerCardInstance, PlayerCard>, IPlayerCardData, ICardData
    {
        public int Offense
        {
            get
            {
                // Permanent buffs are applied to the base offense and sustained buffs to that
                // result; if the buffed value is fractional, Convert.ToInt32 rounds it to the
                // nearest integer with halves going to even, so 2.5 becomes 2.
                var mod = OBDALIA.DorraVio.Models.Buff.GetBuffedValue(this.Instance.Offense, this.PermanentStatBuffs, BuffType.OFFENSE);
                var res = (OBDALIA.DorraVio.Models.Buff.GetBuffedValue(mod, this.SustainedBuffs, BuffType.OFFENSE));
                return Convert.ToInt32(res);
            }
        }

        public int Defense
        {
            get
            {
                // Same two-stage order as Offense, using defense buffs.
                var mod = OBDALIA.DorraVio.Models.Buff.GetBuffedValue(this.Instance.Defense, this.PermanentStatBuffs, BuffType.DEFENSE);
                var res = (OBDALIA.DorraVio.Models.Buff.GetBuffedValue(mod, this.SustainedBuffs, BuffType.DEFENSE));
                return Convert.ToInt32(res);
            }
        }

        public bool IsOffenseBuffed
        {
            // Checks only the buff type in each list, not the amount, so any offense buff at all
            // makes this true.
            get { return (SustainedBuffs.Where(x => x.Type == BuffType.OFFENSE).Count() > 0 || PermanentStatBuffs.Where(x => x.Type == BuffType.OFFENSE).Count() > 0); }
        }

        public bool IsDefenseBuffed
        {
            get { return (SustainedBuffs.Where(x => x.Type == BuffType.DEFENSE).Count() > 0 || PermanentStatBuffs.Where(x => x.Type == BuffType.DEFENSE).Count() > 0); }
        }

        public string AbilityName
        {
            get { return Instance.AbilityName; }
        }

        public int Stamina
        {
            get { return Instance.Stamina; }
        }

        public Position Position
        {
            get { return Instance.Position; }
        }

		/// <summary>
		/// Abilities attached during play through AttachAbility, kept apart from RuntimeAbilities,
		/// which is built from the card's own definitions.
		/// </summary>
		public List<RAbility> AttachedRuntimeAbilities { get; set; }

        public string TeamId
        {
            get { return Instance.TeamId; }
        }

        public string DisplayName
        {
            get { return Instance.DisplayName; }
        }
        public float TwoPointRange
        {
            get { return Instance.TwoPointRange; }
        }

        public float ThreePointRange
        {
            get { return Instance.ThreePointRange; }
        }

        public float DefenseRange
        {
            get { return Instance.DefenseRange; }
        }

        /// <summary>
        /// Possessions left per attached ability id; because it is keyed by id, abilities sharing
        /// an id share one count.
        /// </summary>
        public Dictionary<string, int> _rAbilityPossessionsRemaining { get; set; }
        public List<Buff> SustainedBuffs { get; set; }
        public List<Buff> PermanentStatBuffs { get; set; }

        #region Overrides

        public override void Load(PlayerCardInstance cardInstance, RGamePlayer player)
		{
			base.Load (cardInstance, player);
            // Fresh collections on each load drop buffs, attachments and counts from any earlier
            // load.
            SustainedBuffs = new List<Buff>();
            PermanentStatBuffs = new List<Buff>();
			AttachedRuntimeAbilities = new List<RAbility>();
            _rAbilityPossessionsRemaining = new Dictionary<string, int>();
		}

        #endregion

        #region Ability Actions

        public List<AbilityEffect> AttachAbility(GameState gameState, RAbility ability)
		{
			// The ability is activated before it is recorded, so its effects are computed while it
			// is not yet in the attached list.
			var effects = ability.OnActivateAbility(gameState, this);

            int possessionLifetime = ability.GetPossessionLifetime(gameState);
            AttachedRuntimeAbilities.Add(ability);
            // Attaching again under an id that is already counted resets that count to the new
            // lifetime.
            _rAbilityPossessionsRemaining[ability.Id] = possessionLifetime;
			return effects;
		}

        public List<AbilityEffect> RemoveAbility(GameState gameState, RAbility ability)
		{
            // Returns null, not an empty list, when the ability is not attached, so callers
            // merging results must check for it.
            if (!AttachedRuntimeAbilities.Contains(ability))
                return null;
			var effects = ability.OnRemoveAbility(gameState, this);
			// List.Remove drops only the first matching entry, while the id's countdown is removed
			// outright.
			AttachedRuntimeAbilities.Remove(ability);
			_rAbilityPossessionsRemaining.Remove(ability.Id);
			return effects;
		}

        public List<AbilityEffect> RemoveAllInstancesOfAbility(GameState gameState, RAbility ability)
        {
            var result = new List<AbilityEffect>();
            // Calls RemoveAbility once per matching entry; an ability attached twice yields the
            // effects of two OnRemoveAbility calls.
            while(AttachedRuntimeAbilities.Contains(ability))
            {
                List<AbilityEffect> effects = RemoveAbility(gameState, ability);
                if (effects != null)
                    result.AddRange(effects);
            }
            return result;
        }

        public List<AbilityEffect> UndoAbility(GameState gameState, RAbility ability, List<AbilityEffect> originalEffects)
		{
			// Works like RemoveAbility, but the ability reverses its original effects through
			// OnUndoAbility instead of OnRemoveAbility.
			if (!AttachedRuntimeAbilities.Contains(ability))
				return null;
            var effects = ability.OnUndoAbility(gameState, this, originalEffects);
            AttachedRuntimeAbilities.Remove(ability);
            _rAbilityPossessionsRemaining.Remove(ability.Id);
            return effects;
        }

        public bool HasAbilityAttached(RAbility ability)
        {
            return HasAbilityAttached(ability.Id);
        }

        public bool HasAbilityAttached(string abilityId)
        {
            // Matches by id, unlike the Contains checks used when removing.
            var rAbility = AttachedRuntimeAbilities.FirstOrDefault(x => x.Id == abilityId);
            return rAbility != null;
        }

        #endregion

        #region Age Logic

        public List<AbilityEffect> AgeAbilities(GameState gameState)
		{
			var effects = new List<AbilityEffect>();
            var abilitiesToRemove = new List<RAbility>();
            // The keys are copied first because the loop changes and removes dictionary entries
            // while it walks them.
            var abilityInstanceIds = new List<string>(_rAbilityPossessionsRemaining.Keys);
            foreach (var key in abilityInstanceIds)
            {
                var ability = AttachedRuntimeAbilities.FirstOrDefault(x => x.Id == key);
                if (ability == null)
                {
                    // Drops a count whose ability is no longer attached.
                    _rAbilityPossessionsRemaining.Remove(key);
                    continue;
                }

                // A negative count is left alone and never expires, while a count of 0 drops to -1
                // and expires on this pass.
                if (_rAbilityPossessionsRemaining[key] >= 0)
                {
                    _rAbilityPossessionsRemaining[key]--;

                    // A count of 3 expires on the third call: 3 to 2, then 2 to 1, then 1 to 0.
                    if (_rAbilityPossessionsRemaining[key] <= 0)
                    {
                        abilitiesToRemove.Add(ability);
                    }
                }
            }

            // Removal runs after the countdown loop, and every attached copy of each expired
            // ability is removed.
            foreach (var ability in abilitiesToRemove)
            {
                var ev = RemoveAllInstancesOfAbility(gameState, ability);
                if (ev != null)
                {
                    effects.AddRange(ev);
                }
            }
			return effects;
		}

        public override CardLocation GetLocation(GameState gameState)
        {
            // An unowned card has no location; otherwise the deck is checked first, then the
            // court, then the hand.
            if (Player == null) return CardLocation.NONE;
            // check to see if in deck
            if (Player.PlayerDeck.FindByCardInstanceId(Instance.Id) != null)
                return CardLocation.DECK;
            // check to see if on court
            var courtSlot = gameState.Court.GetSlotForPlayerCardInstance(this);
            // A card found in none of deck, court or hand reports NONE, the same as an unowned
            // card.
            if (courtSlot != null)
                return CardLocation.COURT;
            // check to see if on hand
            if (Player.PlayerHand.FindByCardInstanceId(Instance.Id) != null)
                return CardLocation.HAND;
            // otherwise this card has to be in either the bench or the graveyard...
            return CardLocation.NONE; // graveyard/bench
        }

        #endregion

        #region Buff Management

        /// <summary>
        /// Sustained buffs are the ones that RemoveBuffById and RemoveBuffBySourceId act on.
        /// </summary>
        public void AddBuff(Buff buff)
        {
            SustainedBuffs.Add(buff);
        }

        /// <summary>
        /// Permanent buffs are applied before sustained ones in Offense and Defense.
        /// </summary>
        public void AddPermanentBuff(Buff buff)
        {
            PermanentStatBuffs.Add(buff);
        }

        bool HasBuff(Buff buff)
        {
            var existingBuff = SustainedBuffs.FirstOrDefault(x => x.Id == buff.Id);
            return (existingBuff != null);
        }

        public void RemoveBuffBySourceId(string sourceId)
        {
            // Only the first sustained buff from this source is removed; others from the same
            // source stay.
            var buff = SustainedBuffs.FirstOrDefault(x => x.SourceCardId == sourceId);
            if (buff != null)
                RemoveBuffById(buff.Id);
        }

        public void RemoveBuffById(string id)
        {
            // An unknown id is ignored; if ids repeat, only the first match is removed.
            var buff = SustainedBuffs.FirstOrDefault(x => x.Id == id);
            if (buff == null)
                return;
            SustainedBuffs.Remove(buff);
        }

        #endregion

        #region Interface Compliance - With the exception of SetId, the TCard interface can be a proxy for Instance.Card...

        /// <summary>
        /// The explicit ICardData members forward to the inherited accessors, which read the stored
        /// instance.
        /// </summary>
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

        #region Convenience
        public bool Blocking
        {
            get
            {
                // Blocking and Unstoppable depend only on whether an attached ability has the
                // matching runtime type.
                var block = AttachedRuntimeAbilities.FirstOrDefault(x => x is Block);
                return (block != null);
            }
        }

        public bool Unstoppable
        {
            get
            {
                var unstoppable = AttachedRuntimeAbilities.FirstOrDefault(x => x is OBDALIA.DorraVio.Runtime.Abilities.Unstoppable);
                return (unstoppable != null);
            }
        }

        public float MeterSpeedModifier
        {
            // Sustained meter-speed buffs are applied to a base of 1, and permanent buffs are not
            // consulted.
            get { return OBDALIA.DorraVio.Models.Buff.GetBuffedValue(1f, this.SustainedBuffs, BuffType.METER_SPEED); }
        }

        #endregion
    }
}
