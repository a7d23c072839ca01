/*
 * Applies a stat buff loaded from the ability model to a target card and reports the change.
 * Activation and removal follow the same steps: read the stat the buff touches, add or remove the
 * buff, then read the stat again. The two readings give a BuffAdded or BuffRemoved effect with
 * Delta, NewValue and Type.
 */
using System;
using System.Collections.Generic;

using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class BuffAbility : RAbility
    {
        public OBDALIA.DorraVio.Models.Buff Buff { get; set; }

        public override void Load(string rCardInstanceId, OBDALIA.DorraVio.Models.Ability ability, bool isPlayerCard)
        {
            base.Load(rCardInstanceId, ability, isPlayerCard);

            // Buff is built from the model after base.Load, using the RCardInstanceId and
            // IsPlayerCard that base.Load has just set.
            Buff = OBDALIA.DorraVio.Models.Buff.LoadFromAbility(ability, RCardInstanceId, IsPlayerCard);
        }

        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            // For a buff type other than DEFENSE or OFFENSE, both readings stay 0, so the effect
            // reports Delta 0 and NewValue 0.
            int oldStat = 0;
            int newStat = 0;
            if (Buff.Type == BuffType.DEFENSE)
            {
                oldStat = target.Defense;                
            }
            else if (Buff.Type == BuffType.OFFENSE)
            {
                oldStat = target.Offense;
            }

            // The stat is read again after AddBuff, so the delta reflects whatever the card itself
            // computes from its buffs rather than a raw buff amount.
            target.AddBuff(Buff);

            if (Buff.Type == BuffType.DEFENSE)
            {
                newStat = target.Defense;
            }
            else if (Buff.Type == BuffType.OFFENSE)
            {
                newStat = target.Offense;
            }
            
            BuffAdded effect = new BuffAdded(this, target);
            // For example, Defense 10 before and 13 after gives Delta 3 and NewValue 13.
            effect.Delta = newStat - oldStat;
            effect.NewValue = newStat;
            effect.Type = Buff.Type;
            List<AbilityEffect> list = new List<AbilityEffect>();
            list.Add(effect);
            return list;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            int oldStat = 0;
            int newStat = 0;
            if (Buff.Type == BuffType.DEFENSE)
            {
                oldStat = target.Defense;                
            }
            else if (Buff.Type == BuffType.OFFENSE)
            {
                oldStat = target.Offense;
            }
            // The buff is removed by its Id, not by object reference. Defense going from 13 back
            // to 10 gives Delta -3.
            target.RemoveBuffById(Buff.Id);
            if (Buff.Type == BuffType.DEFENSE)
            {
                newStat = target.Defense;
            }
            else if (Buff.Type == BuffType.OFFENSE)
            {
                newStat = target.Offense;
            }
            
            BuffRemoved effect = new BuffRemoved(this, target);
            effect.Delta = newStat - oldStat;
            effect.NewValue = newStat;
            effect.Type = Buff.Type;
            List<AbilityEffect> list = new List<AbilityEffect>();
            list.Add(effect);
            return list;
        }
    }

}
