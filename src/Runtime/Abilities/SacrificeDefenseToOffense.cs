/*
 * Moves the target's defense into offense. It adds an additive offense buff equal to the current
 * defense, then a multiply-by-zero defense buff. Each step is reported as a BuffAdded effect
 * carrying the measured change, and removal returns null.
 */
using System;
using System.Collections.Generic;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class SacrificeDefenseToOffense : RAbility
    {
        public SacrificeDefenseToOffense()
        {
        }
        
        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            var effects = new List<AbilityEffect>();
            
            var b1 = new Buff(RCardInstanceId, IsPlayerCard);
            b1.Op = Buff.BuffOp.ADDITIVE;
            // This reads Defense before b2 is added, so the order of the two steps matters: a
            // defense of 6 gives a +6 offense buff before defense is multiplied away.
            b1.Delta = target.Defense;
            b1.Type = BuffType.OFFENSE;
            b1.Target = AbilityTarget.SELF;

            int prev = target.Offense;
            target.AddBuff(b1);
            int now = target.Offense;
            
            var added = new BuffAdded(this, target);
            added.Delta = now - prev;
            added.NewValue = now;
            added.Type = BuffType.OFFENSE;
            effects.Add(added);
            
            var b2 = new Buff(RCardInstanceId, IsPlayerCard);
            b2.Op = Buff.BuffOp.MULTIPLY;
            // A multiplier of 0 drives defense to zero through the target's buff math, and add2
            // reports that drop.
            b2.Multiplier = 0f;
            b2.Type = BuffType.DEFENSE;
            b2.Target = AbilityTarget.SELF;

            prev = target.Defense;
            target.AddBuff(b2);
            now = target.Defense;

            var add2 = new BuffAdded(this, target);
            add2.Delta = now - prev;
            add2.NewValue = now;
            add2.Type = BuffType.DEFENSE;
            effects.Add(add2);

            return effects;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return null;
        }
    }
}
