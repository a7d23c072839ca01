/*
 * Copies every runtime ability attached to the target's matchup card onto the target and gathers
 * the resulting attach effects. The matchup card keeps its abilities, and removing this ability
 * produces nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class GainOpposingAbilities : RAbility
    {
        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            List<AbilityEffect> list = new List<AbilityEffect>();
            RPlayerCardInstance matchup = gameState.GetMatchupForPlayer(target);
            // The abilities are copied to a new list, so reversing it leaves the matchup card's
            // collection in its original order.
            List<RAbility> abilities = matchup.AttachedRuntimeAbilities.ToList<RAbility>();
            // The abilities are attached in reverse order, last attached first.
            abilities.Reverse();
            foreach (RAbility ra in abilities)
            {
                List<AbilityEffect> addList = target.AttachAbility(gameState, ra);
                if (addList != null)
                {
                    list.AddRange(addList);
                }

            }
            
            // Returns null rather than an empty list when no attach call produced effects.
            return ( list.Count > 0 ) ? list : null;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return null;
        }
    }
}
