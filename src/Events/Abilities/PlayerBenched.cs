/*
 * Records a targeted player card being swapped out by an ability, together with its replacement
 * and the abilities taken away. The benched card is passed to the base as the target, so its id is
 * stored in both properties.
 */
using System.Collections.Generic;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Abilities {
    public class PlayerBenched : PlayerTargetedAbilityEffect {
        public PlayerBenched(RAbility source, RPlayerCardInstance benched, RPlayerCardInstance replacement, List<RAbility> abilitiesRemoved) : base(source, benched) {
            BenchedRPlayerCardInstanceId = benched.Id;
            ReplacementRPlayerCardInstanceId = replacement.Id;
            // Stores the caller's list reference rather than a copy.
            RAbilitiesRemoved = abilitiesRemoved;
        }

        public string BenchedRPlayerCardInstanceId { get; set; }
        public string ReplacementRPlayerCardInstanceId { get; set; }
        public List<RAbility> RAbilitiesRemoved { get; set; }
    }
}
