/*
 * Event raised for a player card about to be benched, with the debuff effects it collects. The
 * list starts empty.
 */
using System.Collections.Generic;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Events {
    public class PlayerAboutToBeBenched : EventData {
        public PlayerAboutToBeBenched() => DebuffEffects = new List<AbilityEffect>();

        public string RPlayerCardInstanceId { get; set; }
        public List<AbilityEffect> DebuffEffects { get; set; }
    }
}
