/*
 * Records an ability changing the shot clock by a signed number of seconds.
 */
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Abilities {
    public class ShotclockAdjusted : AbilityEffect {
        public ShotclockAdjusted(RAbility source) : base(source) { }
        
        public int SecondsDelta { get; set; }
    }
}
