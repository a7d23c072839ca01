/*
 * Two targeted events with no extra data: one for a player card gaining an unstoppable ability and
 * one for losing it.
 */
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Abilities {
    public class PlayerReceivedUnstoppableAbility : PlayerTargetedAbilityEffect {
        public PlayerReceivedUnstoppableAbility(RAbility source, RPlayerCardInstance target) : base(source, target) { }
    }

    public class PlayerLostUnstoppableAbility : PlayerTargetedAbilityEffect {
        public PlayerLostUnstoppableAbility(RAbility source, RPlayerCardInstance target) : base(source, target) { }
    }
}
