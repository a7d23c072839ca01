/*
 * Event for the start of a quarter, carrying the debuff effects applied at that point. The list
 * starts empty.
 */
using System.Collections.Generic;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Events {
    public class NewQuarter : EventData {
        public NewQuarter() => DebuffEffects = new List<AbilityEffect>();

        public int Quarter { get; set; } // The new quarter number
        public List<AbilityEffect> DebuffEffects { get; set; }
    }
}
