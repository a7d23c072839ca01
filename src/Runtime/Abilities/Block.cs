/*
 * Grants a block to a card. Activation yields one PlayerReceivedBlockAbility effect and removal
 * yields one PlayerLostBlockAbility effect. GetPossessionLifetime returns a fixed 1 whatever the
 * game state.
 */
using System.Collections.Generic;

using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class Block : RAbility
    {
        public override int GetPossessionLifetime(GameState gameState)
        {
            return 1;
        }

        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            List<AbilityEffect> list = new List<AbilityEffect>();
            list.Add(new PlayerReceivedBlockAbility(this, target));
            return list;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            List<AbilityEffect> list = new List<AbilityEffect>();
            // The removal always reports a loss, even if no matching receive effect exists.
            list.Add(new PlayerLostBlockAbility(this, target));
            return list;
        }
    }

}
