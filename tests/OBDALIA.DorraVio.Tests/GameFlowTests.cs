/*
 * Plays whole games through TestGame, using PlayUntil with fixed defensive and offensive meter
 * hits so scores are predictable. Checks lineups, hands, quarter changes, overtime and the winner.
 * CourtIds captures one player's court card ids so lineups can be compared across a quarter
 * change. The last test checks the errors for an advance naming the wrong phase and for an action
 * with no handler.
 */
using System.Collections.Generic;
using System.Linq;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using Xunit;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 4, a whole game through its phases, and the errors of the phase flow.
    /// </summary>
    public class GameFlowTests
    {
        /// <summary>
        /// Reads the court in slot order, so two arrays compare equal only for the same cards in
        /// the same slots.
        /// </summary>
        private static string[] CourtIds(TestGame game, RGamePlayer player)
        {
            return game.State.Court.GetSlotsForPlayer(player).Select(x => x.PlayerCard.Id).ToArray();
        }

        [Fact]
        public void AWholeGameRunsFromTheJumpBallToGameOver()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.JUMP_BALL);

            RGamePlayer firstAttacker = game.Attacker;
            Assert.Equal(firstAttacker.Id, game.Receiver.Last<JumpBall>().WinnerRGamePlayerId);
            foreach (RGamePlayer player in game.State.Players)
            {
                Position[] lineup = game.State.Court.GetSlotsForPlayer(player).Select(x => x.PlayerCard.Position).ToArray();
                // Both players are expected to get the same alternating FORWARD and GUARD lineup.
                Assert.Equal(new[] { Position.FORWARD, Position.GUARD, Position.FORWARD, Position.GUARD, Position.FORWARD }, lineup);
            }
            // The jump-ball winner starts with three cards, all OFFENSE.
            Assert.All(firstAttacker.ActionHand.Items, x => Assert.Equal(PlayType.OFFENSE, x.PlayType));
            Assert.Equal(3, firstAttacker.ActionHand.Items.Count);

            // A MISS on defense and NORMAL on offense makes every shot score 2. Five PRE_FACEOFF
            // phases pass, and 5 * 2 = 10 points go to the attacker.
            game.PlayUntil(2, MeterHit.MISS, MeterHit.NORMAL);
            Assert.Equal(5, game.Receiver.All<PhaseAdvanced>().Count(x => x.Phase == GamePhase.PRE_FACEOFF));
            Assert.Equal(10, firstAttacker.Score);
            Assert.Equal(2, game.Receiver.Last<NewQuarter>().Quarter);
            // Quarter 2 hands the attack to the other player, again with three OFFENSE cards.
            Assert.NotSame(firstAttacker, game.Attacker);
            Assert.All(game.Attacker.ActionHand.Items, x => Assert.Equal(PlayType.OFFENSE, x.PlayType));
            Assert.Equal(3, game.Attacker.ActionHand.Items.Count);

            // Every shot misses from here on, so the first attacker's 10 points decide the game
            // and it ends in quarter 2.
            game.PlayUntil(99, MeterHit.MISS, MeterHit.MISS);
            GameOver over = game.Receiver.Last<GameOver>();
            Assert.Equal(firstAttacker.Id, over.WinnerRGamePlayerId);
            Assert.Equal(firstAttacker.Id, game.State.WinnerRGamePlayerId);
            Assert.False(over.LoserConceded);
            Assert.Equal(GamePhase.END, game.State.Phase);
            Assert.Equal(2, game.State.Quarter);
        }

        [Fact]
        public void TheGameIdSeedsTheJumpBallAndTheShuffles()
        {
            // The same game id gives the same jump-ball winner, player deck order and starting
            // hand in both games.
            TestGame first = new TestGame("seeded");
            first.AdvanceTo(GamePhase.JUMP_BALL);
            TestGame second = new TestGame("seeded");
            second.AdvanceTo(GamePhase.JUMP_BALL);

            Assert.Equal(first.State.Players.IndexOf(first.Attacker), second.State.Players.IndexOf(second.Attacker));
            string[] order = first.One.PlayerDeck.Items.Select(x => x.Instance.CardIds[0]).ToArray();
            Assert.Equal(order, second.One.PlayerDeck.Items.Select(x => x.Instance.CardIds[0]));
            Assert.Equal(first.One.ActionHand.Items.Select(x => x.Instance.CardIds[0]), second.One.ActionHand.Items.Select(x => x.Instance.CardIds[0]));
            // The dealt order differs from the order of the id list, so a shuffle took place.
            Assert.NotEqual(TestGame.PLAYER_CARD_IDS.Where(x => order.Contains(x)), order);

            // The FirstToPlay directive sets the attacker for either player regardless of the
            // seeded jump ball.
            foreach (GameEngineDirectives.JumpballWinner winner in new[] { GameEngineDirectives.JumpballWinner.PLAYER_ONE, GameEngineDirectives.JumpballWinner.PLAYER_TWO })
            {
                TestGame chosen = new TestGame("seeded", new GameEngineDirectives() { FirstToPlay = winner });
                chosen.AdvanceTo(GamePhase.JUMP_BALL);
                Assert.Same(winner == GameEngineDirectives.JumpballWinner.PLAYER_ONE ? chosen.One : chosen.Two, chosen.Attacker);
            }
        }

        [Fact]
        public void ATiedGameGoesToOvertimeWithANewLineup()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.JUMP_BALL);
            string[] firstHalf = CourtIds(game, game.One);

            // With only misses the score stays 0 to 0. The lineup carries into quarter 2 but
            // changes once quarter 3, the overtime, starts.
            game.PlayUntil(2, MeterHit.MISS, MeterHit.MISS);
            Assert.Equal(firstHalf, CourtIds(game, game.One));
            game.PlayUntil(3, MeterHit.MISS, MeterHit.MISS);

            Assert.Null(game.Receiver.Last<GameOver>());
            // A tie moves the game on to quarter 3's PREP_MATCHUP instead of ending it.
            Assert.Equal(GamePhase.PREP_MATCHUP, game.State.Phase);
            Assert.Equal(3, game.Receiver.Last<NewQuarter>().Quarter);
            Assert.NotEqual(firstHalf, CourtIds(game, game.One));

            RGamePlayer overtimeAttacker = game.Attacker;
            // Worked example: BONUS shots score 3, and five of them give the 15 points checked
            // below. The misses after that keep the lead.
            game.PlayUntil(4, MeterHit.MISS, MeterHit.BONUS);
            game.PlayUntil(99, MeterHit.MISS, MeterHit.MISS);
            Assert.Equal(overtimeAttacker.Id, game.Receiver.Last<GameOver>().WinnerRGamePlayerId);
            Assert.Equal(15, overtimeAttacker.Score);
            Assert.Equal(4, game.State.Quarter);
        }

        [Fact]
        public void AQuarterChangeRefillsTheHandFromBehindADiscardedPrepCard()
        {
            // Runs both with and without ShuffleDecks.
            foreach (bool shuffle in new[] { true, false })
            {
                TestGame game = new TestGame("refill", new GameEngineDirectives() { ShuffleDecks = shuffle });
                game.AdvanceTo(GamePhase.JUMP_BALL);
                RGamePlayer nextAttacker = game.Defender;
                // Moves the whole action deck of the next attacker into the discard pile, PREP
                // cards first. This leaves the deck empty, so the quarter-change refill has to
                // reach into the discard pile.
                foreach (RActionCardInstance card in nextAttacker.ActionDeck.Items.OrderBy(x => x.Type != ActionCardType.PREP).ToList())
                {
                    nextAttacker.ActionDeck.TakeCardInstance(card);
                    nextAttacker.ActionDiscardPile.AddCardInstance(card);
                }

                game.PlayUntil(2, MeterHit.MISS, MeterHit.MISS);
                Assert.Same(nextAttacker, game.Attacker);
                // The new attacker still ends up with three OFFENSE cards.
                Assert.Equal(3, nextAttacker.ActionHand.Items.Count(x => x.PlayType == PlayType.OFFENSE));
            }
        }

        [Fact]
        public void AnAdvanceForAnotherPhaseOrAnActionWithNoHandlerSetsError()
        {
            TestGame game = new TestGame();
            // Player one asks for JUMP_BALL while the game is in START. The mismatch sets an
            // error, and the phase and both actionable players stay as they were.
            game.Send(new AdvanceToNextPhase(game.One.Id) { Phase = GamePhase.JUMP_BALL }, new AdvanceToNextPhase(game.Two.Id) { Phase = GamePhase.START });
            Assert.Contains("does not match", game.Engine.Error);
            Assert.Equal(GamePhase.START, game.State.Phase);
            Assert.Equal(2, game.State.ActionablePlayers.Count);

            TestGame other = new TestGame();
            // Sends an action type the engine has no handler for.
            other.Send(new MELTANIAPlayerAction());
            Assert.Contains("No handler found", other.Engine.Error);
        }
    }
}
