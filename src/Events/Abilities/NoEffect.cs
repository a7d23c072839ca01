/*
 * Records an ability that ran without producing any change.
 */
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Abilities {
    public class NoEffect : AbilityEffect {
        public NoEffect(RAbility source) : base(source) { }
    }
}
