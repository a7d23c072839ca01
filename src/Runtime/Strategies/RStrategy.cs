/*
 * Serves as the base for matchup strategies that fill gameState.MatchupPairings, where a slot
 * index maps to an opposing slot index and negative values mean unassigned. A strategy is created
 * from its id through a fixed map of class names and reflection. The default assignment is random
 * but seeded from the game id, assigner id and quarter, so the same state gives the same pairings.
 * The standard assignment pairs guards with guards and forwards with forwards in order of sorted
 * stats. UndoStrategy clears player one's matchups, then appends the subclass's own undo events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Events;

namespace OBDALIA.DorraVio.Runtime.Strategies
{
    [Serializable]
    public abstract class RStrategy
    {
        /// <summary>
        /// TEST_ID maps to ManToMan.
        /// </summary>
        public const string TEST_ID = "k9579d74-1643-46ba-69ef-4ee82eg3e0fa";

        /// <summary>
        /// Values are class names resolved under the Strategies namespace; a new strategy needs an
        /// entry here and a public parameterless constructor.
        /// </summary>
        private static Dictionary<string, string> _strategyIdMap = new Dictionary<string, string>()
        {
            { TEST_ID, nameof(ManToMan)},
            { "l8439e63-2754-54cb-70fg-5ff83fh4f1gb", nameof(Zone)},
        };

        public static RStrategy GetStrategyById(string id)
        {
            string strategyClassName;
            if (_strategyIdMap.TryGetValue(id, out strategyClassName))
            {
                // A null assembly name makes Activator resolve the type in the executing assembly;
                // the returned handle must be unwrapped to get the instance. Ids not in the map
                // return null.
                var handle = Activator.CreateInstance(null, $"OBDALIA.DorraVio.Runtime.Strategies.{strategyClassName}");
                return (RStrategy)handle.Unwrap();
            }

            return null;
        }

        public virtual List<EventData> AssignMatchups(GameState gameState)
        {
            AssignRandomMatchups(gameState);

            return new List<EventData>();
        }

        public List<EventData> UndoStrategy(GameState gameState)
        {
            var undone = new List<EventData>();

            // Only Players[0]'s slots are walked, matching PairPlayers, which keys the array by
            // player one's slot indexes.
            RGamePlayer playerOne = gameState.Players[0];
            for (int x = 0; x < Court.NUM_SLOTS; x++)
            {
                RPlayerCardInstance courtPlayer = gameState.Court.GetPlayerAtSlot(playerOne, x);
                gameState.RemoveMatchupForPlayer(courtPlayer);
            }
            
            // Base clearing runs first and the subclass's undo events are appended after it.
            undone = undone.Concat(UndoInternal(gameState)).ToList();

            return undone;
        }

        protected abstract List<EventData> UndoInternal(GameState gameState);

        protected void AssignRandomMatchups(GameState gameState)
        {
            // reserved marks opponent slots that are already used, so each one is given to at most
            // one pairing.
            bool[] reserved = new bool[Court.NUM_SLOTS];
            for (int x = 0; x < gameState.MatchupPairings.Length; x++)
            {
                if (gameState.MatchupPairings[x] > -1)
                {
                    reserved[gameState.MatchupPairings[x]] = true;
                }
            }

            // Identical game id, assigner id and quarter produce the same seed and so the same
            // random pairings.
            var assignerKey = gameState.Id + gameState.MatchupAssignerRGamePlayerId + gameState.Quarter.ToString();
            Random rand = new Random(gameState.GetSeed(assignerKey));
            for (int x = 0; x < gameState.MatchupPairings.Length; x++)
            {
                if (gameState.MatchupPairings[x] < 0)
                {
                    var available = new List<int>();
                    for (int y = 0; y < reserved.Length; y++)
                    {
                        if (reserved[y] == false)
                        {
                            available.Add(y);
                        }
                    }

                    // When unassigned entries outnumber free slots, the leftover entries stay
                    // negative.
                    if (available.Count > 0)
                    {
                        int yRand = available[rand.Next(available.Count)];
                        gameState.MatchupPairings[x] = yRand;
                        reserved[yRand] = true;
                    }
                }
            }
        }
        
        protected void AssignStandardMatchups(GameState gameState)
        {
            var offensePlayer = gameState.Players.FirstOrDefault((x) => x.Id == gameState.MatchupAssignerRGamePlayerId);
            // Throws if no player has the assigner id, because offensePlayer is then null.
            var defensePlayer = gameState.Players.FirstOrDefault((x) => x.Id != offensePlayer.Id);
            
            List<RPlayerCardInstance> setOne = new List<RPlayerCardInstance>();
            List<RPlayerCardInstance> setTwo = new List<RPlayerCardInstance>();
            for (int x = 0; x < Court.NUM_SLOTS; x++)
            {
                setOne.Add(gameState.Court.GetPlayerAtSlot(offensePlayer, x));
                setTwo.Add(gameState.Court.GetPlayerAtSlot(defensePlayer, x));
            }

            var offenseGuards = setOne.Where((x) => x.Position == Position.GUARD).ToList();
            var defenseGuards = setTwo.Where((x) => x.Position == Position.GUARD).ToList();
            // Both lists sort ascending, so the weakest meets the weakest: offense guards 8 and 12
            // against defense guards 5 and 9 pair 8 with 5 and 12 with 9.
            offenseGuards.Sort((x, y) => x.Offense.CompareTo(y.Offense));
            defenseGuards.Sort((x, y) => x.Defense.CompareTo(y.Defense));
            
            // The arguments are swapped so the first list is always player one's cards, whose
            // slots index MatchupPairings.
            if (offensePlayer.Id == gameState.Players[0].Id)
                PairPlayers(gameState, offenseGuards, defenseGuards);
            else
                PairPlayers(gameState, defenseGuards, offenseGuards);

            var offenseForwards = setOne.Where((x) => x.Position == Position.FORWARD).ToList();
            var defenseForwards = setTwo.Where((x) => x.Position == Position.FORWARD).ToList();
            offenseForwards.Sort((x, y) => x.Offense.CompareTo(y.Offense));
            defenseForwards.Sort((x, y) => x.Defense.CompareTo(y.Defense));

            if (offensePlayer.Id == gameState.Players[0].Id)
                PairPlayers(gameState, offenseForwards, defenseForwards);
            else
                PairPlayers(gameState, defenseForwards, offenseForwards);
        }

        private void PairPlayers(GameState gameState, List<RPlayerCardInstance> setOne, List<RPlayerCardInstance> setTwo)
        {
            // Pairing stops at the shorter list, so with three guards against two, one guard stays
            // unpaired.
            for (int x = 0; x < setOne.Count && x < setTwo.Count; x++)
            {
                CourtSlot c1 = gameState.Court.GetSlotForPlayerCardInstance(setOne[x]);
                CourtSlot c2 = gameState.Court.GetSlotForPlayerCardInstance(setTwo[x]);

                gameState.MatchupPairings[c1.Index] = c2.Index;
            }
        }
    }
}
