/*
 * Mirrors the block-removal ability for Unstoppable. It scans the opponent's court slots, and for
 * each card flagged Unstoppable it removes its Unstoppable abilities. It returns the gathered
 * removal effects, or null if there are none.
 */
using System.Collections.Generic;
using System.Linq;


using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class RemoveOpposingUnstoppables : RAbility
    {
        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            List<AbilityEffect> list = new List<AbilityEffect>();

            // The opponent is taken as the first player whose Id differs from the target's owner.
            RGamePlayer otherPlayer = gameState.Players.FirstOrDefault(x => x.Id != target.Player.Id);
            for (int i = 0; i < Court.NUM_SLOTS; ++i)
            {
                RPlayerCardInstance courtPlayer = gameState.Court.GetPlayerAtSlot(otherPlayer, i);
                // The Unstoppable flag is checked first, so unflagged cards keep any Unstoppable
                // abilities they hold.
                if (courtPlayer.Unstoppable)
                {
                    // The matching abilities are copied out before RemoveAbility changes the
                    // card's collection.
                    List<RAbility> unstoppables = courtPlayer.AttachedRuntimeAbilities.Where(x => x is Unstoppable).ToList<RAbility>();
                    foreach (RAbility ra in unstoppables)
                    {
                        List<AbilityEffect> removeList = courtPlayer.RemoveAbility(gameState, ra);
                        if (removeList != null)
                        {
                            list.AddRange(removeList);
                        }

                    }
                }
            }
            return ( list.Count > 0 ) ? list : null;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return null;
        }
    }
}
