/*
 * Levels the defense of the non-assigner's court players within each position to that group's
 * average, using permanent additive buffs, before running the standard pairing. Each buffed player
 * gets a PlayerStatsUpdated event. Undo removes permanent buffs whose source id is the player
 * card's own id and reports each player affected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Events;

namespace OBDALIA.DorraVio.Runtime.Strategies
{
    public class Zone : RStrategy
    {
        public Zone() { }

        public override List<EventData> AssignMatchups(GameState gameState)
        {
            // The defender is the first player whose id differs from the assigner's.
            var defensePlayer = gameState.Players.FirstOrDefault((x) => x.Id != gameState.MatchupAssignerRGamePlayerId);

            List<RPlayerCardInstance> opponentSet = new List<RPlayerCardInstance>();
            for (int x = 0; x < Court.NUM_SLOTS; x++)
            {
                opponentSet.Add(gameState.Court.GetPlayerAtSlot(defensePlayer, x));
            }
            var guards = opponentSet.Where((x) => x.Position == Position.GUARD).ToArray();
            var forwards = opponentSet.Where((x) => x.Position == Position.FORWARD).ToArray();
            
            var effects = new List<EventData>();
            // Averaging runs before AssignStandardMatchups, which sorts the defending guards and
            // forwards by Defense.
            effects = effects.Concat(AverageDefense(guards)).ToList();
            effects = effects.Concat(AverageDefense(forwards)).ToList();

            AssignStandardMatchups(gameState);

            return effects; 
        }

        private List<EventData> AverageDefense(RPlayerCardInstance[] players)
        {
            if (players.Length == 0)
                return new List<EventData>();

            int total = 0;
            foreach (var p in players)
            {
                total += p.Defense;
            }

            // For example, defenses 5, 6 and 8 total 19 and average 6.33, which Convert.ToInt32
            // rounds to 6, giving deltas +1, 0 and -2. Midpoints round to even, so 6.5 becomes 6.
            float average = (float)total / players.Length;
            int averageInt = System.Convert.ToInt32(average);

            var events = new List<EventData>();
            foreach (var p in players)
            {
                int delta = averageInt - p.Defense;
                // The source id is the player's own id, which is how UndoInternal finds these
                // buffs.
                var b = new Buff(p.Id, false);
                b.Delta = delta;
                b.Type = BuffType.DEFENSE;
                b.Op = Buff.BuffOp.ADDITIVE;
                b.Target = AbilityTarget.SELF;
                p.AddPermanentBuff(b);

                // StatModifierIntroduced is true here and false in the matching undo event.
                events.Add(new PlayerStatsUpdated(p.Id) { StatModifierIntroduced = true });
            }
            
            return events;
        }

        protected override List<EventData> UndoInternal(GameState gameState)
        {
            var defensePlayer = gameState.Players.FirstOrDefault((x) => x.Id != gameState.MatchupAssignerRGamePlayerId);

            var events = new List<EventData>();
            for (int x = 0; x < Court.NUM_SLOTS; x++)
            {
                RPlayerCardInstance courtPlayer = gameState.Court.GetPlayerAtSlot(defensePlayer, x);
                // Removes only the averaging buffs, which this strategy adds with the player
                // card as their source.
                if (courtPlayer.PermanentStatBuffs.RemoveAll(buff => buff.SourceCardId == courtPlayer.Id) > 0)
                {
                    // An event is raised only for players that actually lost a buff.
                    events.Add(new PlayerStatsUpdated(courtPlayer.Id) { StatModifierIntroduced = false });
                }
            }

            return events;
        }
    }
}
