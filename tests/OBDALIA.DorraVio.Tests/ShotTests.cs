/*
 * Resolves shots through TestGame.Shoot, which takes a defensive hit and then an offensive hit and
 * returns the ShotResolved event. Checks scores, blocks and forced hits.
 */
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using Xunit;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 5, meter hits and the shots they resolve.
    /// </summary>
    public class ShotTests
    {
        [Fact]
        public void MeterHitsResolveTheShotForTheAttacker()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.FACEOFF_DEFENSE);
            RGamePlayer attacker = game.Attacker;

            // Offense NORMAL scores 2, BONUS 3 and MISS 0, so the attacker totals 2 + 3 + 0 = 5.
            ShotResolved normal = game.Shoot(MeterHit.MISS, MeterHit.NORMAL);
            Assert.Equal(2, normal.Score);
            Assert.False(normal.PlayBlocked);
            Assert.Equal(3, game.Shoot(MeterHit.MISS, MeterHit.BONUS).Score);
            Assert.Equal(0, game.Shoot(MeterHit.MISS, MeterHit.MISS).Score);
            Assert.Equal(5, attacker.Score);
            Assert.Equal(0, game.Defender.Score);
        }

        [Fact]
        public void AQueuedDefensiveHitBlocksTheShot()
        {
            TestGame game = new TestGame();
            // A defensive NORMAL blocks the shot. BaseScore keeps the 3 a BONUS would score, while
            // Score is 0.
            ShotResolved blocked = game.Shoot(MeterHit.NORMAL, MeterHit.BONUS);

            Assert.True(blocked.PlayBlocked);
            Assert.Equal(3, blocked.BaseScore);
            Assert.Equal(0, blocked.Score);
            Assert.Equal(0, game.Attacker.Score);
        }

        [Fact]
        public void ForcedHitsReplaceThePlayersHits()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.FACEOFF_CARDS);
            // The forced BONUS replaces the player's MISS, scores 3 and is used up by the shot.
            game.State.ForcedOffensiveMeterHits.Add(MeterHit.BONUS);
            Assert.Equal(3, game.Shoot(MeterHit.MISS, MeterHit.MISS).Score);
            Assert.Empty(game.State.ForcedOffensiveMeterHits);

            // Reaches the next card phase before the second shot.
            game.AdvanceTo(GamePhase.FACEOFF_CARDS);
            // The forced defensive NORMAL blocks the shot even though the player sent MISS.
            game.State.ForcedDefensiveMeterHits.Add(MeterHit.NORMAL);
            Assert.True(game.Shoot(MeterHit.MISS, MeterHit.NORMAL).PlayBlocked);
        }
    }
}
