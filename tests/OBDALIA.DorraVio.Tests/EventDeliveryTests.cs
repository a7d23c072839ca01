/*
 * Checks how the engine hands events to the TestGame Receiver. The engine keeps asking the
 * receiver whether to wait. Each batch ends with one EngineFinished carrying the first action's
 * id, even when processing stops on an error.
 */
using System.Linq;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Models;
using Xunit;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 11, event delivery to the caller's receiver.
    /// </summary>
    public class EventDeliveryTests
    {
        [Fact]
        public void TheEngineWaitsForTheReceiverAndEngineFinishedClosesEachBatch()
        {
            TestGame game = new TestGame();
            // The receiver makes the engine wait three extra times before taking events.
            game.Receiver.SleepsLeft = 3;
            AdvanceToNextPhase first = new AdvanceToNextPhase(game.One.Id) { Phase = GamePhase.START };

            game.Send(first, new AdvanceToNextPhase(game.Two.Id) { Phase = GamePhase.START });

            Assert.Contains(game.Receiver.Events, x => x is JumpBall);
            // Worked example: one wait question is asked per delivered event, plus the three
            // forced waits.
            Assert.Equal(game.Receiver.Events.Count + 3, game.Receiver.SleepsAsked);
            Assert.Equal(first.Id, Assert.IsType<EngineFinished>(game.Receiver.Events.Last()).ActionId);
            Assert.Single(game.Receiver.All<EngineFinished>());
        }

        [Fact]
        public void EngineFinishedAlsoClosesABatchThatStopsOnAnError()
        {
            TestGame game = new TestGame();
            AdvanceToNextPhase wrong = new AdvanceToNextPhase(game.One.Id) { Phase = GamePhase.END };

            game.Send(wrong, new AdvanceToNextPhase(game.Two.Id) { Phase = GamePhase.START });

            Assert.True(game.Engine.HasError);
            // The failing first action stops the batch, so EngineFinished is the only event
            // delivered.
            Assert.Equal(wrong.Id, Assert.IsType<EngineFinished>(Assert.Single(game.Receiver.Events)).ActionId);
        }
    }
}
