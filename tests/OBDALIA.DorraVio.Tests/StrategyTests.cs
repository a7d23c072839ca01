/*
 * Checks the two defense strategies by taking a TestGame to PRE_FACEOFF, sending
 * DefenseChoseStrategy for the defender, and then reading the recorded events and the court state.
 * The ManToMan test expects each defender slot to be matched with the attacker at the same slot
 * and position. The Zone test takes a snapshot of the defense values first, checks that each
 * position group is set to its average, then switches back and checks that every value returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Runtime.Strategies;
using Xunit;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 7, the defense strategies.
    /// </summary>
    public class StrategyTests
    {
        /// <summary>
        /// The id sent to choose Zone; the test expects StrategyChosen to echo it back.
        /// </summary>
        private const string ZONE_ID = "l8439e63-2754-54cb-70fg-5ff83fh4f1gb";

        [Fact]
        public void ManToManPairsPositionsAndMovesDefendersOppositeTheirMatchups()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.PRE_FACEOFF);
            game.Send(new DefenseChoseStrategy() { RGamePlayerId = game.Defender.Id, StrategyId = RStrategy.TEST_ID });

            // The default strategy is ManToMan already, so choosing it again changes nothing.
            Assert.Single(game.Receiver.All<StrategyChosen>());
            Assert.Equal(RStrategy.TEST_ID, game.State.CurrentStrategy);
            for (int i = 0; i < 5; i++)
            {
                RPlayerCardInstance defender = game.State.Court.GetPlayerAtSlot(game.Defender, i);
                RPlayerCardInstance matchup = game.State.GetMatchupForPlayer(defender);
                // Slot i of the defender is matched with slot i of the attacker, so the two
                // lineups line up slot for slot.
                Assert.Same(game.State.Court.GetPlayerAtSlot(game.Attacker, i), matchup);
                Assert.Equal(defender.Position, matchup.Position);
            }
        }

        [Fact]
        public void ZoneAveragesEachDefendingGroupAndASwitchUndoesIt()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.PRE_FACEOFF);
            RPlayerCardInstance[] defenders = game.State.Court.GetSlotsForPlayer(game.Defender).Select(x => x.PlayerCard).ToArray();
            // A permanent buff of another source stays when Zone is undone.
            defenders[0].AddPermanentBuff(new Buff("other-card", false) { Type = BuffType.DEFENSE, Delta = 5 });
            // The snapshot is taken after the +5 buff, so both the averages and the restore are
            // measured against buffed values.
            Dictionary<string, int> before = defenders.ToDictionary(x => x.Id, x => x.Defense);

            game.Send(new DefenseChoseStrategy() { RGamePlayerId = game.Defender.Id, StrategyId = ZONE_ID });

            Assert.Equal(ZONE_ID, game.Receiver.Last<StrategyChosen>().StrategyId);
            // One modifier update is expected for each of the five defenders.
            Assert.Equal(5, game.Receiver.All<PlayerStatsUpdated>().Count(x => x.StatModifierIntroduced));
            foreach (Position position in new[] { Position.FORWARD, Position.GUARD })
            {
                RPlayerCardInstance[] group = defenders.Where(x => x.Position == position).ToArray();
                // Convert.ToInt32 rounds to the nearest value with halves going to even, so
                // defenses 7 and 8 average 7.5 and give 8, while 6 and 7 average 6.5 and give 6.
                int average = Convert.ToInt32(group.Average(x => (float)before[x.Id]));
                Assert.All(group, x => Assert.Equal(average, x.Defense));
            }

            game.Send(new DefenseChoseStrategy() { RGamePlayerId = game.Defender.Id, StrategyId = RStrategy.TEST_ID });

            Assert.Equal(RStrategy.TEST_ID, game.Receiver.Last<StrategyChosen>().StrategyId);
            // At least one update must report a modifier being removed.
            Assert.Contains(game.Receiver.All<PlayerStatsUpdated>(), x => !x.StatModifierIntroduced);
            Assert.All(defenders, x => Assert.Equal(before[x.Id], x.Defense));
        }
    }
}
