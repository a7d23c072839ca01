/*
 * Tests card abilities. Each test registers cards of its own on an AbilityCardService, starts a
 * TestGame at the first FACEOFF_CARDS phase, and plays cards through TestGame's helpers. The tests
 * then check the effects reported for a card, the events the receiver recorded, and the resulting
 * card stats, meter data, shot clock and scores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using Xunit;
using static OBDALIA.DorraVio.Tests.AbilityCardService;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 10, card abilities run by played action cards.
    /// </summary>
    public class AbilityTests
    {
        /// <summary>
        /// The game stops at the first FACEOFF_CARDS phase, so a card can be played at once.
        /// </summary>
        private static TestGame AtFirstFaceoff(AbilityCardService cards)
        {
            TestGame game = new TestGame(cards);
            game.AdvanceTo(GamePhase.FACEOFF_CARDS);
            return game;
        }

        [Fact]
        public void APlayedBuffCardBuffsItsTargetUntilTheQuarterChange()
        {
            // Adds +3 offense to the player's own faceoff card, with a lifetime of one possession.
            TestGame game = AtFirstFaceoff(new AbilityCardService()
                .Add("boost", Define("BuffAbility", "type", BuffType.OFFENSE, "target", AbilityTarget.SELF, "delta", 3, "possessions", 1)));
            RPlayerCardInstance card = game.FaceoffCard(game.Attacker);
            // Offense is read before the card is played, so later values can be compared with it.
            int offense = card.Offense;

            BuffAdded added = Assert.IsType<BuffAdded>(Assert.Single(game.Effects(game.Attacker, "boost")));
            Assert.Equal(card.Id, added.TargetRPlayerCardInstanceId);
            Assert.Equal(3f, added.Delta);
            // For example, offense 5 becomes 8. The shot count update reports the same 8, so the
            // shot count follows offense.
            Assert.Equal(offense + 3, added.NewValue);
            Assert.Equal(offense + 3, game.Receiver.Last<ShotCountUpdated>().ShotCount);

            // Played again, the same ability is attached twice, and both copies age away.
            game.Play(game.Attacker, "boost");
            // With two copies attached, the offense of 5 becomes 11.
            Assert.Equal(offense + 6, card.Offense);
            // Playing misses until quarter 2 ages both copies out. The NewQuarter event lists one
            // removal of -3 for each copy.
            game.PlayUntil(2, MeterHit.MISS, MeterHit.MISS);
            Assert.Equal(new[] { -3f, -3f }, game.Receiver.Last<NewQuarter>().DebuffEffects.Cast<BuffRemoved>().Select(x => x.Delta));
            Assert.Equal(offense, card.Offense);
            // No attached ability is left once both copies have aged out.
            Assert.Empty(card.AttachedRuntimeAbilities);
        }

        [Fact]
        public void BuffAbilitiesReportTheRealChangeAdditiveAndMultiply()
        {
            // "minus" subtracts 2 from defense, and "times" then multiplies defense by 1.5.
            TestGame game = AtFirstFaceoff(new AbilityCardService()
                .Add("minus", Define("BuffAbility", "type", BuffType.DEFENSE, "target", AbilityTarget.SELF, "delta", -2))
                .Add("times", Define("BuffAbility", "type", BuffType.DEFENSE, "target", AbilityTarget.SELF, "op", Buff.BuffOp.MULTIPLY, "multiplier", 1.5f)));
            RPlayerCardInstance card = game.FaceoffCard(game.Defender);
            int defense = card.Defense;

            BuffAdded minus = Assert.IsType<BuffAdded>(Assert.Single(game.Effects(game.Defender, "minus")));
            Assert.Equal(BuffType.DEFENSE, minus.Type);
            Assert.Equal(-2f, minus.Delta);
            Assert.Equal(defense - 2, minus.NewValue);

            // For example, defense 7 becomes 5 after "minus"; 5 × 1.5 = 7.5, and Convert.ToInt32
            // rounds half to even, giving 8. The reported delta is therefore 3, the real change,
            // not a factor.
            int expected = Convert.ToInt32((defense - 2) * 1.5f);
            BuffAdded times = Assert.IsType<BuffAdded>(Assert.Single(game.Effects(game.Defender, "times")));
            Assert.Equal(expected - (defense - 2), times.Delta);
            Assert.Equal(expected, times.NewValue);
            Assert.Equal(expected, card.Defense);
        }

        [Fact]
        public void GainBestOfStatAddsTheBestOffenseOnCourt()
        {
            TestGame game = AtFirstFaceoff(new AbilityCardService()
                .Add("best", Define("GainBestOfStat", "type", BuffType.OFFENSE, "target", AbilityTarget.SELF)));
            RPlayerCardInstance card = game.FaceoffCard(game.Attacker);
            int offense = card.Offense;
            // The highest offense of any card on court for either player, which includes this
            // card.
            int best = game.State.Players.SelectMany(x => game.State.Court.GetSlotsForPlayer(x)).Max(x => x.PlayerCard.Offense);

            BuffAdded added = Assert.IsType<BuffAdded>(Assert.Single(game.Effects(game.Attacker, "best")));
            Assert.Equal(best, added.Delta);
            // For example, offense 4 and a best of 9 give 13.
            Assert.Equal(offense + best, card.Offense);
        }

        [Fact]
        public void SacrificeDefenseToOffenseMovesTheDefenseIntoOffense()
        {
            TestGame game = AtFirstFaceoff(new AbilityCardService().Add("sacrifice", Define("SacrificeDefenseToOffense")));
            RPlayerCardInstance card = game.FaceoffCard(game.Attacker);
            int offense = card.Offense;
            int defense = card.Defense;

            // Two BuffAdded effects are reported, offense first and then defense.
            BuffAdded[] added = game.Effects(game.Attacker, "sacrifice").Cast<BuffAdded>().ToArray();
            Assert.Equal(new[] { BuffType.OFFENSE, BuffType.DEFENSE }, added.Select(x => x.Type));
            // For example, offense 4 and defense 3 become offense 7 and defense 0.
            Assert.Equal(new[] { (float)defense, (float)-defense }, added.Select(x => x.Delta));
            Assert.Equal(offense + defense, card.Offense);
            Assert.Equal(0, card.Defense);
        }

        [Fact]
        public void RemoveAllNegativeModifiersKeepsPositiveAndScoreBuffs()
        {
            TestGame game = AtFirstFaceoff(new AbilityCardService()
                .Add("minus", Define("BuffAbility", "type", BuffType.OFFENSE, "target", AbilityTarget.SELF, "delta", -2))
                .Add("half", Define("BuffAbility", "type", BuffType.OFFENSE, "target", AbilityTarget.SELF, "op", Buff.BuffOp.MULTIPLY, "multiplier", 0.5f))
                .Add("plus", Define("BuffAbility", "type", BuffType.OFFENSE, "target", AbilityTarget.SELF, "delta", 2))
                .Add("score", Define("BuffAbility", "type", BuffType.SCORE, "target", AbilityTarget.SELF, "delta", -1))
                .Add("clean", Define("RemoveAllNegativeModifiers")));
            RPlayerCardInstance card = game.FaceoffCard(game.Attacker);
            int offense = card.Offense;
            // The defender puts "minus" and "half" on the attacker's card. The attacker adds
            // "plus", and the defender adds a score buff.
            game.Play(game.Defender, "minus", card);
            game.Play(game.Defender, "half", card);
            game.Play(game.Attacker, "plus", card);
            game.Play(game.Defender, "score", card);

            // Only the two negative offense buffs are removed. The +2 stays, and the negative
            // score buff stays too.
            BuffRemoved[] removed = game.Effects(game.Attacker, "clean").Cast<BuffRemoved>().ToArray();
            Assert.Equal(2, removed.Length);
            Assert.Equal(offense + 2, card.Offense);
            // The two BuffAbility instances left are "plus" and "score".
            Assert.Equal(2, card.AttachedRuntimeAbilities.Count(x => x is Runtime.Abilities.BuffAbility));
        }

        [Fact]
        public void BlocksAndUnstoppablesAreGivenAndTakenAway()
        {
            TestGame game = AtFirstFaceoff(new AbilityCardService()
                .Add("block", Define("Block"))
                .Add("unstoppable", Define("Unstoppable"))
                .Add("remove-blocks", Define("RemoveOpposingBlocks"))
                .Add("remove-unstoppables", Define("RemoveOpposingUnstoppables"))
                .Add("remove-all", Define("RemoveAllAbilities")));
            RPlayerCardInstance attacker = game.FaceoffCard(game.Attacker);
            RPlayerCardInstance defender = game.FaceoffCard(game.Defender);

            // The defender's card gets the block and the attacker's card becomes unstoppable.
            Assert.IsType<PlayerReceivedBlockAbility>(Assert.Single(game.Effects(game.Defender, "block")));
            Assert.IsType<PlayerReceivedUnstoppableAbility>(Assert.Single(game.Effects(game.Attacker, "unstoppable")));
            Assert.True(defender.Blocking);
            Assert.True(attacker.Unstoppable);

            // Each side's removal card takes the other side's ability away.
            PlayerLostBlockAbility lostBlock = Assert.IsType<PlayerLostBlockAbility>(Assert.Single(game.Effects(game.Attacker, "remove-blocks")));
            Assert.Equal(defender.Id, lostBlock.TargetRPlayerCardInstanceId);
            Assert.IsType<PlayerLostUnstoppableAbility>(Assert.Single(game.Effects(game.Defender, "remove-unstoppables")));
            Assert.False(defender.Blocking);
            Assert.False(attacker.Unstoppable);

            game.Play(game.Defender, "block");
            game.Play(game.Attacker, "unstoppable");
            // Both abilities are given again, and then RemoveAllAbilities strips them both.
            Type[] lost = game.Effects(game.Attacker, "remove-all").Select(x => x.GetType()).ToArray();
            // Effect order is not checked; the types are sorted by name before comparing.
            Assert.Equal(new[] { typeof(PlayerLostBlockAbility), typeof(PlayerLostUnstoppableAbility) }, lost.OrderBy(x => x.Name));
            Assert.False(defender.Blocking);
            Assert.False(attacker.Unstoppable);
        }

        [Fact]
        public void GainOpposingAbilitiesCopiesTheMatchupsAbilities()
        {
            TestGame game = AtFirstFaceoff(new AbilityCardService()
                .Add("block", Define("Block"))
                .Add("gain", Define("GainOpposingAbilities")));
            RPlayerCardInstance attacker = game.FaceoffCard(game.Attacker);
            game.Play(game.Defender, "block");

            // The attacker's card gets its own copy of the block, and the defender's card keeps
            // the original.
            PlayerReceivedBlockAbility gained = Assert.IsType<PlayerReceivedBlockAbility>(Assert.Single(game.Effects(game.Attacker, "gain")));
            Assert.Equal(attacker.Id, gained.TargetRPlayerCardInstanceId);
            Assert.True(attacker.Blocking);
            Assert.True(game.FaceoffCard(game.Defender).Blocking);
        }

        [Fact]
        public void BenchReplacesTheCardWithADeckCardOfTheSamePosition()
        {
            TestGame game = AtFirstFaceoff(new AbilityCardService().Add("bench", Define("Bench")));
            // The attacker's card in court slot 1; its expected replacement is the first deck card
            // with the same position.
            RPlayerCardInstance card = game.State.Court.GetPlayerAtSlot(game.Attacker, 1);
            RPlayerCardInstance replacement = game.Attacker.PlayerDeck.Items.First(x => x.Position == card.Position);

            // This Effects call names the card to bench as the target.
            PlayerBenched benched = Assert.IsType<PlayerBenched>(Assert.Single(game.Effects(game.Attacker, "bench", card)));
            Assert.Equal(card.Id, benched.BenchedRPlayerCardInstanceId);
            Assert.Equal(replacement.Id, benched.ReplacementRPlayerCardInstanceId);
            Assert.Equal(card.Id, game.Receiver.Last<PlayerAboutToBeBenched>().RPlayerCardInstanceId);
            Assert.Same(replacement, game.State.Court.GetPlayerAtSlot(game.Attacker, 1));
            // The benched card goes back to the deck, and the replacement takes its slot.
            Assert.Equal(CardLocation.DECK, card.GetLocation(game.State));
        }

        [Fact]
        public void MeterAbilitiesChangeARangeOrTheMeterSpeed()
        {
            TestGame game = AtFirstFaceoff(new AbilityCardService()
                .Add("normal", Define("MeterAbility", "type", BuffType.METER_OFFENSE_NORMAL, "target", AbilityTarget.SELF, "delta", 0.1f))
                .Add("speed", Define("MeterAbility", "type", BuffType.METER_SPEED, "target", AbilityTarget.SELF, "op", Buff.BuffOp.MULTIPLY, "multiplier", 2f)));
            // The offense normal range for faceoff 0, read before any card is played.
            float range = game.Engine.GetMeterDataForFaceoffIndex(0).OffenseNormalRange.Range;

            MeterBuffAdded normal = Assert.IsType<MeterBuffAdded>(Assert.Single(game.Effects(game.Attacker, "normal")));
            // The third argument compares floats to 5 decimal places.
            Assert.Equal(0.1f, normal.Delta, 5);
            Assert.Equal(range + 0.1f, normal.NewValue, 5);
            Assert.Equal(range + 0.1f, game.Engine.GetMeterDataForFaceoffIndex(0).OffenseNormalRange.Range, 5);

            MeterBuffAdded speed = Assert.IsType<MeterBuffAdded>(Assert.Single(game.Effects(game.Attacker, "speed")));
            // A multiplier of 2 on a speed of 1 is reported as a delta of 1 and a new value of 2.
            Assert.Equal(1f, speed.Delta);
            Assert.Equal(2f, speed.NewValue);
            Assert.Equal(2f, game.Engine.GetMeterSpeedMultiplierForFaceoffIndex(0, PlayType.OFFENSE));
        }

        [Fact]
        public void Set3PointToZeroEmptiesTheBonusRange()
        {
            TestGame game = AtFirstFaceoff(new AbilityCardService().Add("no-threes", Define("Set3PointToZero")));
            float range = game.Engine.GetMeterDataForFaceoffIndex(0).OffenseBonusRange.Range;

            // The reported shift is minus the whole bonus range, so the range becomes 0.
            MeterBuffAdded shift = Assert.IsType<MeterBuffAdded>(Assert.Single(game.Effects(game.Attacker, "no-threes")));
            Assert.Equal(BuffType.METER_OFFENSE_BONUS, shift.Type);
            Assert.Equal(-range, shift.Delta, 5);
            Assert.Equal(0f, game.Engine.GetMeterDataForFaceoffIndex(0).OffenseBonusRange.Range);
        }

        [Fact]
        public void AddMeterResultForcesTheNextShotOrBlock()
        {
            // AddMeterResult reports no effect of its own, so each card also carries a TestAbility.
            TestGame game = AtFirstFaceoff(new AbilityCardService()
                .Add("sure-three", Define("AddMeterResult", "result", MeterHit.BONUS, "amount", 1), Define("TestAbility"))
                .Add("sure-block", Define("AddMeterResult", "result", MeterHit.NORMAL, "amount", 1), Define("TestAbility")));

            game.Play(game.Attacker, "sure-three");
            // With the forced BONUS result, the shot scores 3 even though both meter hits sent are
            // MISS.
            Assert.Equal(3, game.Shoot(MeterHit.MISS, MeterHit.MISS).Score);

            // The next faceoff: the defender's forced NORMAL result blocks the shot.
            game.AdvanceTo(GamePhase.FACEOFF_CARDS);
            game.Play(game.Defender, "sure-block");
            Assert.True(game.Shoot(MeterHit.MISS, MeterHit.NORMAL).PlayBlocked);
        }

        [Fact]
        public void ScoreAbilitiesAddToTheTargetOwnersScore()
        {
            // "score" adds 4 to the score. "relative" adds offense × 1.5 minus offense.
            TestGame game = AtFirstFaceoff(new AbilityCardService()
                .Add("score", Define("ScoreAbility", "type", BuffType.SCORE, "target", AbilityTarget.SELF, "delta", 4))
                .Add("relative", Define("ScoreRelativeToStat", "type", BuffType.OFFENSE, "target", AbilityTarget.SELF, "op", Buff.BuffOp.MULTIPLY, "multiplier", 1.5f)));
            int offense = game.FaceoffCard(game.Attacker).Offense;

            ScoreEffect score = Assert.IsType<ScoreEffect>(Assert.Single(game.Effects(game.Attacker, "score")));
            Assert.Equal(4, score.Delta);
            Assert.Equal(4, score.NewValue);

            // For example, offense 5 gives 7.5 − 5 = 2.5, which rounds half to even to 2, for a
            // score of 6.
            int relative = Convert.ToInt32(offense * 1.5f - offense);
            ScoreEffect relativeScore = Assert.IsType<ScoreEffect>(Assert.Single(game.Effects(game.Attacker, "relative")));
            Assert.Equal(relative, relativeScore.Delta);
            Assert.Equal(4 + relative, game.Attacker.Score);

            // Undoing takes back what the activation added.
            RPlayerCardInstance card = game.FaceoffCard(game.Attacker);
            // The most recently attached ability is the one from "relative". Undoing it with its
            // own effect gives back the negative delta.
            RAbility ability = card.AttachedRuntimeAbilities.Last();
            ScoreEffect undone = Assert.IsType<ScoreEffect>(Assert.Single(card.UndoAbility(game.State, ability, new List<AbilityEffect>() { relativeScore })));
            Assert.Equal(-relative, undone.Delta);
            Assert.Equal(4, game.Attacker.Score);
        }

        [Fact]
        public void TimeAbilityAdjustsTheShotClockUntilTheQuarterChange()
        {
            // Adds 5 seconds to the shot clock.
            TestGame game = AtFirstFaceoff(new AbilityCardService().Add("time", Define("TimeAbility", "seconds", 5)));

            Assert.Equal(5, Assert.IsType<ShotclockAdjusted>(Assert.Single(game.Effects(game.Attacker, "time"))).SecondsDelta);
            game.PlayUntil(2, MeterHit.MISS, MeterHit.MISS);
            // At the quarter change the 5 seconds are taken back as a single adjustment of -5.
            Assert.Equal(-5, Assert.IsType<ShotclockAdjusted>(Assert.Single(game.Receiver.Last<NewQuarter>().DebuffEffects)).SecondsDelta);
        }

        [Fact]
        public void NoShotsLeftSkipTheMeterPhases()
        {
            // Multiplying offense by 0 leaves the card with no shots.
            TestGame game = AtFirstFaceoff(new AbilityCardService()
                .Add("freeze", Define("BuffAbility", "type", BuffType.OFFENSE, "target", AbilityTarget.SELF, "op", Buff.BuffOp.MULTIPLY, "multiplier", 0f)));

            game.Play(game.Attacker, "freeze");
            Assert.Equal(0, game.Receiver.Last<ShotCountUpdated>().ShotCount);
            // A single advance goes straight to END_FACEOFF, and the defense phase is never
            // entered.
            game.Advance();
            Assert.Equal(GamePhase.END_FACEOFF, game.State.Phase);
            Assert.DoesNotContain(game.Receiver.All<PhaseAdvanced>(), x => x.Phase == GamePhase.FACEOFF_DEFENSE);
        }
    }
}
