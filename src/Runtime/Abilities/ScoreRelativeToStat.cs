using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    /// <summary>
    /// Scores points from the buff delta measured on the target card rather than on the player's
    /// score.
    /// </summary>
    public class ScoreRelativeToStat : ScoreAbility
    {
        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            int delta = Convert.ToInt32(Buff.GetBuffDelta(target));
            // Zero or negative deltas add nothing and yield no effect.
            if (delta <= 0)
                return null;

            RGamePlayer player = gameState.Players.FirstOrDefault(x => x.Id == target.Player.Id);
            player.Score += delta;

            ScoreEffect effect = new ScoreEffect(this);
            effect.Delta = delta;
            effect.NewValue = player.Score;
            List<AbilityEffect> list = new List<AbilityEffect>();
            list.Add(effect);
            return list;
        }

        /// <summary>
        /// Removal gives back nothing and the score change stays; the inherited undo takes back
        /// the score change of the original effects.
        /// </summary>
        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return null;
        }

    }
}
