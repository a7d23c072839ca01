/*
 * Base class for effects aimed at one player card. It copies the target's id, which SortBySource
 * uses as its second key.
 */
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Abilities {
    public abstract class PlayerTargetedAbilityEffect : AbilityEffect {
        public PlayerTargetedAbilityEffect(RAbility source, RPlayerCardInstance target) : base(source) 
            => TargetRPlayerCardInstanceId = target.Id;

        public string TargetRPlayerCardInstanceId { get; set; }
    }
}
