/*
 * Strips every runtime ability from every court card of every player, including the side that
 * played it. It then returns all the removal effects together, or null if there are none.
 */
using System.Collections.Generic;
using System.Linq;


using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class RemoveAllAbilities : RAbility
    {
        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            List<AbilityEffect> list = new List<AbilityEffect>();
            foreach (RGamePlayer player in gameState.Players)
            {
                // Slot indexes run from 0 to Court.NUM_SLOTS - 1 for each player.
                for (int i = 0; i < Court.NUM_SLOTS; ++i)
                {
                    RPlayerCardInstance courtPlayer = gameState.Court.GetPlayerAtSlot(player, i);
                    // Each card's abilities are copied first so that RemoveAbility can modify the
                    // attached collection during the loop.
                    List<RAbility> abilities = courtPlayer.AttachedRuntimeAbilities.ToList<RAbility>();
                    foreach (RAbility ra in abilities)
                    {
                        List<AbilityEffect> removeList = courtPlayer.RemoveAbility(gameState, ra);
                        if (removeList != null)
                        {
                            list.AddRange(removeList);
                        }

                    }
                }
            }
            // A null result means no removal produced an effect, even if abilities were removed.
            return ( list.Count > 0 ) ? list : null;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return null;
        }
    }
}
