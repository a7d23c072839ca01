/*
 * Removes every Block ability from the opposing court cards that are currently blocking. It then
 * returns the collected removal effects, or null if there are none.
 */
using System.Collections.Generic;
using System.Linq;


using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class RemoveOpposingBlocks : RAbility
    {
        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            List<AbilityEffect> list = new List<AbilityEffect>();
            // The opponent is the first player whose Id differs from the target's owner, so this
            // assumes two players.
            RGamePlayer otherPlayer = gameState.Players.FirstOrDefault(x => x.Id != target.Player.Id);
            for (int i = 0; i < Court.NUM_SLOTS; ++i)
            {
                RPlayerCardInstance courtPlayer = gameState.Court.GetPlayerAtSlot(otherPlayer, i);
                // Cards whose Blocking flag is false are skipped without inspecting their
                // abilities.
                if (courtPlayer.Blocking)
                {
                    // Only abilities of runtime type Block are selected, including subclasses, and
                    // they are copied before removal starts.
                    List<RAbility> blocks = courtPlayer.AttachedRuntimeAbilities.Where(x => x is Block).ToList<RAbility>();
                    foreach (RAbility ra in blocks)
                    {
                        List<AbilityEffect> removeList = courtPlayer.RemoveAbility(gameState, ra);
                        if (removeList != null)
                        {
                            list.AddRange(removeList);                            
                        }

                    }
                }
            }
            // Returns null when nothing was removed or no removal gave effects.
            return ( list.Count > 0 ) ? list : null;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return null;
        }
    }
}
