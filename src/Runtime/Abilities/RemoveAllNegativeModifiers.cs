/*
 * Removes harmful buff abilities from every court player on the target's side. These are additive
 * buffs with a negative delta and multiplicative buffs with a multiplier below 1, while SCORE
 * buffs are skipped. Each removal goes through the player's RemoveAbility, and the effects it
 * returns are collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class RemoveAllNegativeModifiers : RAbility
    {
        public RemoveAllNegativeModifiers()
        {
        }

        public override List<Events.Abilities.AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            var effects = new List<Events.Abilities.AbilityEffect>();
            
            for (int x = 0; x < Court.NUM_SLOTS; x++)
            {
                var player = gameState.Court.GetPlayerAtSlot(target.Player, x);
                // ToList copies the matches, so removing abilities inside the loop does not change
                // the sequence being enumerated.
                var playerBuffAbilities = player.AttachedRuntimeAbilities.Where((RAbility a) => a is BuffAbility).ToList();
                foreach (var pba in playerBuffAbilities)
                {
                    var buffAbility = pba as BuffAbility;
                    // SCORE buffs are kept even when they are negative.
                    if (buffAbility.Buff.Type == BuffType.SCORE)
                        continue;
                    if (buffAbility.Buff.Op == Buff.BuffOp.ADDITIVE && buffAbility.Buff.Delta < 0)
                    {
                        var removed = player.RemoveAbility(gameState, pba);
                        if (removed != null)
                            effects.AddRange(removed);
                    }
                    else if (buffAbility.Buff.Op == Buff.BuffOp.MULTIPLY && buffAbility.Buff.Multiplier < 1)
                    {
                        var removed = player.RemoveAbility(gameState, pba);
                        if (removed != null)
                            effects.AddRange(removed);
                    }
                }
            }
            
            // Returns null instead of an empty list when nothing was removed, so callers must
            // handle null.
            return effects.Count > 0 ? effects : null;
        }

        public override List<Events.Abilities.AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return null;
        }
    }
}
