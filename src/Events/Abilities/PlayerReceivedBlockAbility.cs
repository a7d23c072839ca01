/*
 * Two targeted events with no extra data: one for a player card gaining a block ability and one
 * for losing it.
 */
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Abilities {
    public class PlayerReceivedBlockAbility : PlayerTargetedAbilityEffect {
        public PlayerReceivedBlockAbility(RAbility source, RPlayerCardInstance target) : base(source, target) { }
    }
    
    public class PlayerLostBlockAbility : PlayerTargetedAbilityEffect {
        public PlayerLostBlockAbility(RAbility source, RPlayerCardInstance target) : base(source, target) { }
    }
}
