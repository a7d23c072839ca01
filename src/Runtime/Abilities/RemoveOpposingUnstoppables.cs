using System.Collections.Generic;
using System.Linq;


using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    /// <summary>
    /// Strips every Unstoppable ability from the opponent's five court slots.
    /// </summary>
    public class RemoveOpposingUnstoppables : RAbility
    {
        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            List<AbilityEffect> list = new List<AbilityEffect>();
            int numRemoved = 0;

            // The opponent is the first player whose id differs from the target's.
            RGamePlayer otherPlayer = gameState.Players.FirstOrDefault(x => x.Id != target.Player.Id);
            for (int i = 0; i < Court.NUM_SLOTS; ++i)
            {
                RPlayerCardInstance runtimeMutable = gameState.Court.GetPlayerAtSlot(otherPlayer, i);
                // Only cards flagged unstoppable are checked, which skips cards with nothing to
                // remove.
                if (runtimeMutable.Unstoppable)
                {
                    // Copied to a list because RemoveAbility changes the attached collection.
                    List<RAbility> list1 = runtimeMutable.AttachedRuntimeAbilities.Where(x => x is Unstoppable).ToList<RAbility>();
                    foreach (RAbility ra in list1)
                    {
                        List<AbilityEffect> list2 = runtimeMutable.RemoveAbility(gameState, ra);
                        if (list2 != null)
                        {
                            list.AddRange(list2);
                            ++numRemoved;
                        }

                    }
                }
            }
            // Returns null instead of an empty list when nothing was removed.
            return ( list.Count > 0 ) ? list : null;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return null;
        }
    }
}
