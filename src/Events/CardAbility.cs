/*
 * Card activation events carry the id of the card and the list of effects its abilities produced.
 * The list is created empty in the base constructor, so handlers can append to it without a null
 * check. Action activations add the quarter and faceoff index, and deactivations add a slot index.
 */
using System.Collections.Generic;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Events {
    public abstract class CardAbility : EventData {
        public CardAbility() {
            AbilityEffects = new List<AbilityEffect>();
        }
        
        public string RCardInstanceId { get; set; }
        public List<AbilityEffect> AbilityEffects { get; set; }
    }

    public class StrategyCardActivated : CardAbility {
        public StrategyCardActivated() { }
    }

    public class ActionCardActivated : CardAbility {
        public ActionCardActivated() { }
        
        public int Quarter { get; set; }
        public int FaceoffIndex { get; set; }
    }

    public class ActionCardDeactivated : CardAbility {
        public ActionCardDeactivated() { }
        
        public int SlotIndex { get; set; }
    }
}
