/*
 * Buff events record a change to one stat of a targeted player card: the type, the signed change
 * and the resulting value. The three subclasses add no members, so only the runtime type tells
 * whether a buff was added or removed, or whether it is a meter buff.
 */
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Abilities {
    public class BuffEffect : PlayerTargetedAbilityEffect {
        public BuffEffect(RAbility source, RPlayerCardInstance target) : base(source, target) { }

        public BuffType Type { get; set; }
        public float Delta { get; set; }
        public float NewValue { get; set; }
    }
    
    public class BuffAdded : BuffEffect {
        public BuffAdded(RAbility source, RPlayerCardInstance target) : base(source, target) { }
    }
    
    public class BuffRemoved : BuffEffect {
        public BuffRemoved(RAbility source, RPlayerCardInstance target) : base(source, target) { }
    }

    public class MeterBuffAdded : BuffEffect {
        public MeterBuffAdded(RAbility source, RPlayerCardInstance target) : base(source, target) { }
    }
}
