/*
 * Adds a loaded meter buff to the target and reports how one meter value changed. For METER_SPEED
 * the value is the target's meter speed modifier; for the other meter types it is a range from the
 * meter data of the current faceoff. The reading taken before and after adding the buff is carried
 * as the delta in a MeterBuffAdded effect. Removal returns an empty list.
 */
using System;
using System.Collections.Generic;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Events.Abilities;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class MeterAbility : RAbility
    {
        public Buff Buff { get; set; }

        public MeterAbility()
        {
        }

        public override void Load(string rCardInstanceId, Ability ability, bool isPlayerCard)
        {
            base.Load(rCardInstanceId, ability, isPlayerCard);
            Buff = Buff.LoadFromAbility(ability, RCardInstanceId, IsPlayerCard);
        }

        public override int GetPossessionLifetime(GameState gameState)
        {
            return 1;
        }

        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            // Meter data is fetched separately for each reading, with both readings using the same
            // faceoff index.
            float prev = GetMeterValue(gameState.GetMeterDataForFaceoffIndex(gameState.FaceoffIndex), target);
            target.AddBuff(Buff);
            float now = GetMeterValue(gameState.GetMeterDataForFaceoffIndex(gameState.FaceoffIndex), target);

            var added = new MeterBuffAdded(this, target);
            added.Delta = now - prev;
            added.NewValue = now;
            added.Type = Buff.Type;
            var list = new List<AbilityEffect>();
            list.Add(added);
            return list;
        }

        /// <summary>
        /// METER_DEFENSE_BONUS and any type not listed yield 0, so their reported delta is 0. The
        /// range types read the meter data passed in, not the target.
        /// </summary>
        private float GetMeterValue(MeterMeta meter, RPlayerCardInstance target)
        {
            float range = 0.0f;
            if (Buff.Type == BuffType.METER_SPEED)
            {
                // This early return makes METER_SPEED read the target rather than the meter data.
                return target.MeterSpeedModifier;
            }
            
            switch (Buff.Type)
            {
                case BuffType.METER_DEFENSE_BONUS:
                    range = 0.0f;
                    break;
                case BuffType.METER_DEFENSE_NORMAL:
                    range = meter.DefenseNormalRange.Range;
                    break;
                case BuffType.METER_OFFENSE_BONUS:
                    range = meter.OffenseBonusRange.Range;
                    break;
                case BuffType.METER_OFFENSE_NORMAL:
                    range = meter.OffenseNormalRange.Range;
                    break;
            }

            return range;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return new List<AbilityEffect>();
        }
    }
}
