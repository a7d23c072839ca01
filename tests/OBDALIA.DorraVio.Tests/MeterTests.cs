/*
 * Reads meter data from the engine for faceoff index 0 after a TestGame reaches the card phase.
 * The defender's range sets the defense band, and the attacker's two- and three-point ranges set
 * the offense bands. Buffs on the two faceoff player cards change those bands and the per-side
 * meter speed.
 */
using System.Linq;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using Xunit;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 9, meter readings.
    /// </summary>
    public class MeterTests
    {
        [Fact]
        public void MeterDataStartsFromTheCardRangesAndCapsTheOffenseAtOne()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.FACEOFF_CARDS);
            RPlayerCardInstance[] players = game.State.GetPlayersForCurrentFaceoff();
            RPlayerCardInstance attacker = players.Single(x => x.Player == game.Attacker);
            RPlayerCardInstance defender = players.Single(x => x.Player == game.Defender);

            // Without buffs each band equals the card range, and nothing is clamped.
            MeterMeta meter = game.Engine.GetMeterDataForFaceoffIndex(0);
            Assert.Equal(defender.DefenseRange, meter.DefenseNormalRange.Range);
            Assert.Equal(attacker.TwoPointRange, meter.OffenseNormalRange.Range);
            Assert.Equal(attacker.ThreePointRange, meter.OffenseBonusRange.Range);
            Assert.Equal(0f, meter.OffenseBonusRange.Clamped);

            // A +0.9 bonus buff pushes the offense bands past 1, and a x2 buff doubles the defense
            // band.
            attacker.AddBuff(new Buff("test", false) { Type = BuffType.METER_OFFENSE_BONUS, Delta = 0.9f });
            defender.AddBuff(new Buff("test", false) { Type = BuffType.METER_DEFENSE_NORMAL, Op = Buff.BuffOp.MULTIPLY, Multiplier = 2f });
            meter = game.Engine.GetMeterDataForFaceoffIndex(0);

            // Worked example: the overflow above 1 is split evenly and taken off both offense
            // bands, so the two bands sum to exactly 1.
            float excess = (attacker.TwoPointRange + attacker.ThreePointRange + 0.9f - 1f) / 2f;
            Assert.Equal(0.9f, meter.OffenseBonusRange.ActionCards, 5);
            Assert.Equal(-excess, meter.OffenseBonusRange.Clamped, 5);
            Assert.Equal(-excess, meter.OffenseNormalRange.Clamped, 5);
            Assert.Equal(1f, meter.OffenseBonusRange.Range + meter.OffenseNormalRange.Range, 5);
            Assert.Equal(defender.DefenseRange * 2f, meter.DefenseNormalRange.Range, 5);
            // On the defense band ActionCards keeps the unbuffed card range, while Range carries
            // the doubled value.
            Assert.Equal(defender.DefenseRange, meter.DefenseNormalRange.ActionCards, 5);
        }

        [Fact]
        public void MeterSpeedIsBuffedPerSide()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.FACEOFF_CARDS);
            RPlayerCardInstance attacker = game.State.GetPlayersForCurrentFaceoff().Single(x => x.Player == game.Attacker);
            // Only the attacker carries the x1.5 METER_SPEED buff.
            attacker.AddBuff(new Buff("test", false) { Type = BuffType.METER_SPEED, Op = Buff.BuffOp.MULTIPLY, Multiplier = 1.5f });

            Assert.Equal(1.5f, game.Engine.GetMeterSpeedMultiplierForFaceoffIndex(0, PlayType.OFFENSE));
            // DEFENSE and NEUTRAL stay at 1 because neither side's unbuffed card applies to them.
            Assert.Equal(1f, game.Engine.GetMeterSpeedMultiplierForFaceoffIndex(0, PlayType.DEFENSE));
            Assert.Equal(1f, game.Engine.GetMeterSpeedMultiplierForFaceoffIndex(0, PlayType.NEUTRAL));
            Assert.Equal(1.5f, game.Engine.GetMeterDataForFaceoffIndex(0).OffenseMeterSpeedMultiplier);
        }
    }
}
