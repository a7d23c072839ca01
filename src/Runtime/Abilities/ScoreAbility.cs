/*
 * Adds points to the target owner's score, using a buff loaded from the ability model to compute
 * the amount. Activation changes the score directly and returns a ScoreEffect. Undo reverses the
 * amounts recorded in the original effects. Removal does nothing, so the score stays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class ScoreAbility : RAbility
    {
        public OBDALIA.DorraVio.Models.Buff Buff { get; set; }

        public override void Load(string rCardInstanceId, OBDALIA.DorraVio.Models.Ability ability, bool isPlayerCard)
        {
            base.Load(rCardInstanceId, ability, isPlayerCard);

            // Buff is built after base.Load so that it uses the instance id and card kind that
            // base.Load set.
            Buff = OBDALIA.DorraVio.Models.Buff.LoadFromAbility(ability, RCardInstanceId, IsPlayerCard);
        }

        public override int GetPossessionLifetime(GameState gameState)
        {
            return 1;
        }

        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            // The amount is taken from Buff.GetBuffDelta applied to the player's current score,
            // then converted to int.
            int delta = Convert.ToInt32(Buff.GetBuffDelta(target.Player.Score));
            // A zero or negative amount leaves the score alone and returns null.
            if (delta <= 0)
                return null;

            // The score is changed on the matching player found in gameState.Players by Id.
            RGamePlayer player = gameState.Players.FirstOrDefault(x => x.Id == target.Player.Id);
            player.Score += delta;

            ScoreEffect effect = new ScoreEffect(this);
            effect.Delta = delta;
            // For example, a score of 20 with delta 3 becomes 23, and the effect reports Delta 3
            // and NewValue 23.
            effect.NewValue = player.Score;
            List<AbilityEffect> list = new List<AbilityEffect>();
            list.Add(effect);
            return list;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return null;
        }

        /// <summary>
        /// Undo takes back the score change that the original effects report.
        /// </summary>
        public override List<AbilityEffect> OnUndoAbility(GameState gameState, RPlayerCardInstance target, List<AbilityEffect> originalEffects)
        {
            // The undo amount is the sum of Delta over the ScoreEffects in originalEffects, and
            // null counts as 0. One effect of 3 takes a score of 23 back to 20, reported as Delta
            // -3.
            int delta = originalEffects == null ? 0 : originalEffects.OfType<ScoreEffect>().Sum(x => x.Delta);
            if (delta <= 0)
                return null;

            RGamePlayer player = gameState.Players.FirstOrDefault(x => x.Id == target.Player.Id);
            player.Score -= delta;

            ScoreEffect effect = new ScoreEffect(this);
            effect.Delta = -delta;
            effect.NewValue = player.Score;

            List<AbilityEffect> list = new List<AbilityEffect>();
            list.Add(effect);
            return list;
        }
    }
}
