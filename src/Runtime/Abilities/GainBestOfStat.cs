/*
 * Gives the target an additive buff equal to the highest offense or defense found in every court
 * slot of every game player, with the buff's type taken from the loaded data. Activation reads the
 * target's matching stat before and after adding the buff and reports the difference as a
 * BuffAdded effect. Removal reads the stat around removing the buff by its id and reports a
 * BuffRemoved effect. The same Buff object is reused across activations, so each activation
 * overwrites its Delta.
 */
using System;
using System.Collections.Generic;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class GainBestOfStat : RAbility
    {
        public Buff Buff { get; set; }

        public GainBestOfStat()
        {
        }

        public override void Load(string rCardInstanceId, Ability ability, bool isPlayerCard)
        {
            base.Load(rCardInstanceId, ability, isPlayerCard);
            // The buff is built once from the ability data; its Type decides which stat is scanned
            // and which stat is reported.
            Buff = Buff.LoadFromAbility(ability, RCardInstanceId, IsPlayerCard);
        }

        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            // Op is forced to additive, whatever the loaded data held, because Delta is set below
            // to the best stat value.
            Buff.Op = Buff.BuffOp.ADDITIVE;

            // best starts at 0, so the buff adds nothing when no stat is above zero. For example,
            // offenses of 5, 9 and 7 across the court give Delta 9.
            int best = 0;
            for (int x = 0; x < Court.NUM_SLOTS; x++)
            {
                foreach (var player in gameState.Players)
                {
                    var playerAtSlot = gameState.Court.GetPlayerAtSlot(player, x);
                    // Any type other than OFFENSE reads Defense here; for types that are neither
                    // OFFENSE nor DEFENSE, prev and now below stay 0 and the reported delta is 0.
                    int stat = Buff.Type == BuffType.OFFENSE ? playerAtSlot.Offense : playerAtSlot.Defense;

                    if (best < stat)
                        best = stat;
                }
            }

            Buff.Delta = best;

            int prev = 0;
            int now = 0;

            if (Buff.Type == BuffType.DEFENSE)
                prev = target.Defense;
            else if (Buff.Type == BuffType.OFFENSE)
                prev = target.Offense;

            target.AddBuff(Buff);

            if (Buff.Type == BuffType.DEFENSE)
                now = target.Defense;
            else if (Buff.Type == BuffType.OFFENSE)
                now = target.Offense;

            var added = new BuffAdded(this, target);
            // The delta is measured on the target rather than copied from Buff.Delta, so it
            // reflects how the target combines this buff with its others.
            added.Delta = now - prev;
            added.NewValue = now;
            added.Type = Buff.Type;
            var list = new List<AbilityEffect>();
            list.Add(added);
            return list;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            int prev = 0;
            int now = 0;

            if (Buff.Type == BuffType.DEFENSE)
                prev = target.Defense;
            else if (Buff.Type == BuffType.OFFENSE)
                prev = target.Offense;

            // Removal by id depends on Buff.Id matching the buff added during activation.
            target.RemoveBuffById(Buff.Id);

            if (Buff.Type == BuffType.DEFENSE)
                now = target.Defense;
            else if (Buff.Type == BuffType.OFFENSE)
                now = target.Offense;

            var removed = new BuffRemoved(this, target);
            removed.Delta = now - prev;
            removed.NewValue = now;
            removed.Type = Buff.Type;
            var list = new List<AbilityEffect>();
            list.Add(removed);
            return list;
        }
    }
}
