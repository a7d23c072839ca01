/*
 * Records a score change from an ability as a signed delta plus the resulting total.
 */
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Abilities {
    public class ScoreEffect : AbilityEffect {
        public ScoreEffect(RAbility source) : base(source) { }
        
        public int Delta { get; set; }
        public int NewValue { get; set; }
    }
}
