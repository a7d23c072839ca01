/*
 * Serializable ability whose activation and removal hooks produce nothing.
 */
using System;
using System.Collections.Generic;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities {
    [Serializable]
    public class TestAbility : RAbility {
        public TestAbility() { }
        
        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target) {
            // Returns null, not an empty list, so no effects are produced.
            return null;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target) {
            // Removal likewise yields null instead of an effect list.
            return null;
        }
    }
}
