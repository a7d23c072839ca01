/*
 * Grants the Unstoppable status, mirroring Block. Activation returns a
 * PlayerReceivedUnstoppableAbility effect and removal returns PlayerLostUnstoppableAbility.
 * GetPossessionLifetime returns 1 whatever the game state.
 */
using System.Collections.Generic;

using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class Unstoppable : RAbility
    {
        public override int GetPossessionLifetime(GameState gameState)
        {
            return 1;
        }

        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            List<AbilityEffect> list = new List<AbilityEffect>();
            list.Add(new PlayerReceivedUnstoppableAbility(this, target));
            return list;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            List<AbilityEffect> list = new List<AbilityEffect>();
            list.Add(new PlayerLostUnstoppableAbility(this, target));
            // A loss is reported on every removal call.
            return list;
        }
    }

}
