/*
 * Adjusts the shot clock by a number of seconds read from the ability's metadata. Activation emits
 * a ShotclockAdjusted effect with the positive delta and removal emits the negated delta, so the
 * two cancel.
 */
using System.Collections.Generic;

using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class TimeAbility : RAbility
    {
        public int TimeToAdd { get; set; }

        public override void Load(string rCardInstanceId, OBDALIA.DorraVio.Models.Ability ability, bool isPlayerCard)
        {
            base.Load(rCardInstanceId, ability, isPlayerCard);

            int seconds;
            // When the "seconds" metadata is missing, TimeToAdd is 0 and both hooks return null.
            if (_ability.Metadata.GetMetadata("seconds", out seconds))
            {
                TimeToAdd = seconds;
            }            
            else
            {
                TimeToAdd = 0;
            }
        }

        public override int GetPossessionLifetime(GameState gameState)
        {
            // Returns 0, where the other abilities in this folder that override it return 1.
            return 0;
        }

        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            if (TimeToAdd != 0)
            {
                List<AbilityEffect> list = new List<AbilityEffect>();
                list.Add(new ShotclockAdjusted(this) { SecondsDelta = TimeToAdd } );
                return list;
            }
            return null;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            if (TimeToAdd != 0)
            {
                List<AbilityEffect> list = new List<AbilityEffect>();
                // For example, 5 seconds added on activation gives SecondsDelta -5 on removal.
                list.Add(new ShotclockAdjusted(this) { SecondsDelta = -TimeToAdd });
                return list;
            }
            return null;
        }
    }
}
