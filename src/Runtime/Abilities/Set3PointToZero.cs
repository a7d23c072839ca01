/*
 * Ability that shrinks the current faceoff's offense bonus meter range by adding a negative
 * additive buff to the target, then reports the range change as a meter event. Removing the
 * ability reports no effects.
 */
using System;
using System.Collections.Generic;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;
using OBDALIA.DorraVio.Services;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class Set3PointToZero : RAbility
    {
        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            // get the range shift for 3 point bonus
            var shiftRange = gameState.GetMeterDataForFaceoffIndex(gameState.FaceoffIndex).OffenseBonusRange.Range;
            // create buff to offset the base range
            var shiftBuff = new Buff(RCardInstanceId, IsPlayerCard);
            shiftBuff.Op = Buff.BuffOp.ADDITIVE;
            shiftBuff.Type = BuffType.METER_OFFENSE_BONUS;
            shiftBuff.Target = AbilityTarget.SELF;
            // Rounding up makes the delta cover any fractional range, e.g. a range of 2.4 gives a
            // Delta of -3.
            shiftBuff.Delta = -Convert.ToInt32(Math.Ceiling(shiftRange));
            target.AddBuff(shiftBuff);
            // return the meter update event
            var newShiftRange = gameState.GetMeterDataForFaceoffIndex(gameState.FaceoffIndex).OffenseBonusRange.Range;
            var meterShiftEvent = new MeterBuffAdded(this, target);
            // Measured from the meter data read again after the buff, so the event carries the
            // change the meter actually shows rather than the buff's own Delta.
            meterShiftEvent.Delta = newShiftRange - shiftRange;
            meterShiftEvent.NewValue = newShiftRange;
            meterShiftEvent.Type = BuffType.METER_OFFENSE_BONUS;
            List<AbilityEffect> e = new List<AbilityEffect>();
            e.Add(meterShiftEvent);
            return e;
        }
        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return new List<AbilityEffect>();
        }
    }
}
