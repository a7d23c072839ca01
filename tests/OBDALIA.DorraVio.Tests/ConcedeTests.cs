/*
 * Sends PlayerConceded through a TestGame and checks the single GameOver event and the final
 * state. An advance sent after the concession in the same batch must do nothing. A concession
 * naming an unknown player id must be rejected.
 */
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Models;
using Xunit;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 8, conceding.
    /// </summary>
    public class ConcedeTests
    {
        [Fact]
        public void AConcedingPlayerLosesAndLaterActionsAreIgnored()
        {
            TestGame game = new TestGame();
            // The concession shares a batch with an advance from the other player, which must be
            // ignored once the game is over.
            game.Send(new PlayerConceded(game.One.Id), new AdvanceToNextPhase(game.Two.Id) { Phase = GamePhase.START });

            GameOver over = Assert.Single(game.Receiver.All<GameOver>());
            Assert.Equal(game.Two.Id, over.WinnerRGamePlayerId);
            Assert.Equal(game.One.Id, over.LoserRGamePlayerId);
            Assert.True(over.LoserConceded);
            Assert.True(game.State.LoserConceded);
            Assert.Equal(GamePhase.END, game.State.Phase);
            // The trailing advance is not processed, so LastPlayerActionProcessed stays at 0.
            Assert.Equal(0, game.Engine.LastPlayerActionProcessed);
            Assert.Empty(game.State.ActionablePlayers);
        }

        [Fact]
        public void AConcessionFromAnUnknownPlayerSetsError()
        {
            TestGame game = new TestGame();
            game.Send(new PlayerConceded("nobody"));

            // On this error nothing moves, and the phase stays START.
            Assert.Contains("RGamePlayer not specified", game.Engine.Error);
            Assert.Equal(GamePhase.START, game.State.Phase);
        }
    }
}
