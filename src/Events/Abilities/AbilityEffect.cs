/*
 * Ability effects record the outcome of an ability as plain strings and flags copied from the
 * source RAbility when the effect is built, so they do not hold a reference to it. Subclasses add
 * the target and the result values, and SortBySource gives a stable order for a mixed list.
 */
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Abilities {
    public abstract class AbilityEffect {
        public AbilityEffect(RAbility source) {
            RAbilityId = source.Id;
            AbilitySourceRCardInstanceId = source.RCardInstanceId;
            // True whenever the source is not a player card.
            SourceIsAction = !source.IsPlayerCard;
        }

        public string AbilitySourceRCardInstanceId { get; set; }
        public string RAbilityId { get; set; }
        public bool SourceIsAction { get; set; }
        
        /// <summary>
        /// Orders by source card id, then by target id, an effect with no target first.
        /// </summary>
        internal static int SortBySource(AbilityEffect x, AbilityEffect y) {
            var sourceComparison = x.AbilitySourceRCardInstanceId.CompareTo(y.AbilitySourceRCardInstanceId);
            if (sourceComparison == 0) {
                // Effects that are not player-targeted yield null through the cast, which
                // string.Compare places first.
                return string.Compare((x as PlayerTargetedAbilityEffect)?.TargetRPlayerCardInstanceId, (y as PlayerTargetedAbilityEffect)?.TargetRPlayerCardInstanceId);
            }

            return sourceComparison;
        }
    }
}
