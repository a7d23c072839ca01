/*
 * Reads a meter result and a hit count from the ability's metadata and, on activation, queues that
 * many forced meter hits on the game state. Hits go into the offensive list when the target
 * belongs to the matchup assigner and into the defensive list otherwise. Removal and undo return
 * empty effect lists.
 */
using System.Collections.Generic;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class AddMeterResult : RAbility
    {
        public MeterHit Result;
        public int Amount;

        public AddMeterResult()
        {
        }

        public override void Load(string rCardInstanceId, Ability ability, bool isPlayerCard)
        {
            base.Load(rCardInstanceId, ability, isPlayerCard);

            // Defaults are set before the metadata reads, so a missing "result" key leaves NORMAL
            // and a missing "amount" key queues no hits at all.
            Result = MeterHit.NORMAL;
            Amount = 0;
            
            MeterHit hitRes;
            if (_ability.Metadata.GetMetadata<MeterHit>("result", out hitRes))
            {
                Result = hitRes;
            }

            int iAmount;
            if (_ability.Metadata.GetMetadata("amount", out iAmount))
            {
                Amount = iAmount;
            }
        }

        public override int GetPossessionLifetime(GameState gameState)
        {
            return 1;
        }

        public override List<Events.Abilities.AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            // The side is chosen by comparing the target's owner with the matchup assigner id. For
            // example, Amount 3 on the assigner's card adds three copies of Result to
            // ForcedOffensiveMeterHits.
            bool forOffense = target.Player.Id == gameState.MatchupAssignerRGamePlayerId;
            for (int x = 0; x < Amount; x++)
            {
                if (forOffense)
                {
                    gameState.ForcedOffensiveMeterHits.Add(Result);
                }
                else
                {
                    gameState.ForcedDefensiveMeterHits.Add(Result);
                }
            }
            // No effects are reported; the only change is to the forced hit lists.
            return new List<Events.Abilities.AbilityEffect>();

        }

        public override List<Events.Abilities.AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return new List<Events.Abilities.AbilityEffect>();
        }

        public override List<Events.Abilities.AbilityEffect> OnUndoAbility(GameState gameState, RPlayerCardInstance target, List<Events.Abilities.AbilityEffect> originalEffects)
        {
            return new List<Events.Abilities.AbilityEffect>();
        }
    }
}
