/*
 * Checks which player cards each AbilityTarget kind selects. It registers one Block card for each
 * kind, plus three TEAM cards limited by forwards_only, guards_only and random, and the
 * TestGame(AbilityCardService) constructor gives every player one of each. Cards are played at
 * FACEOFF_CARDS from the attacker at slot 2. Targets and Slots both return sorted id arrays, so
 * the order of the effects does not matter. The edge test expects LEFT from slot 0 and RIGHT from
 * slot 4 to produce no effects.
 */
using System.Linq;
using OBDALIA.DorraVio.Events.Abilities;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using Xunit;
using static OBDALIA.DorraVio.Tests.AbilityCardService;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 10, the targets an ability finds.
    /// </summary>
    public class TargetTests
    {
        /// <summary>
        /// Each card is keyed by its target name, so the tests can play "LEFT", "TEAM" and so on by
        /// that key.
        /// </summary>
        private static TestGame WithBlocks()
        {
            AbilityCardService cards = new AbilityCardService();
            foreach (AbilityTarget target in new[] { AbilityTarget.SELF, AbilityTarget.OPPONENT, AbilityTarget.LEFT, AbilityTarget.RIGHT, AbilityTarget.TEAM, AbilityTarget.TEAMMATES, AbilityTarget.OPPONENTS })
            {
                cards.Add(target.ToString(), Define("Block", "target", target));
            }
            cards.Add("forwards", Define("Block", "target", AbilityTarget.TEAM, "forwards_only", 1));
            cards.Add("guards", Define("Block", "target", AbilityTarget.TEAM, "guards_only", 1));
            cards.Add("random", Define("Block", "target", AbilityTarget.TEAM, "random", 1));
            TestGame game = new TestGame(cards);
            game.AdvanceTo(GamePhase.FACEOFF_CARDS);
            return game;
        }

        private static string[] Targets(TestGame game, string cardId, RPlayerCardInstance target)
        {
            // The Cast throws if the activation yields any effect that is not a
            // PlayerTargetedAbilityEffect.
            return game.Effects(game.Attacker, cardId, target).Cast<PlayerTargetedAbilityEffect>().Select(x => x.TargetRPlayerCardInstanceId).OrderBy(x => x).ToArray();
        }

        private static string[] Slots(TestGame game, RGamePlayer player, params int[] slots)
        {
            return slots.Select(x => game.State.Court.GetPlayerAtSlot(player, x).Id).OrderBy(x => x).ToArray();
        }

        [Fact]
        public void EachTargetKindFindsItsCards()
        {
            TestGame game = WithBlocks();
            RGamePlayer us = game.Attacker;
            // Slot 2 is the middle slot, so it has a neighbour on both sides.
            RPlayerCardInstance source = game.State.Court.GetPlayerAtSlot(us, 2);

            Assert.Equal(Slots(game, us, 2), Targets(game, "SELF", source));
            Assert.Equal(Slots(game, game.Defender, 2), Targets(game, "OPPONENT", source));
            Assert.Equal(Slots(game, us, 1), Targets(game, "LEFT", source));
            Assert.Equal(Slots(game, us, 3), Targets(game, "RIGHT", source));
            Assert.Equal(Slots(game, us, 0, 1, 2, 3, 4), Targets(game, "TEAM", source));
            Assert.Equal(Slots(game, us, 0, 1, 3, 4), Targets(game, "TEAMMATES", source));
            Assert.Equal(Slots(game, game.Defender, 0, 1, 2, 3, 4), Targets(game, "OPPONENTS", source));
            // In this lineup the forwards sit at slots 0, 2 and 4 and the guards at 1 and 3.
            Assert.Equal(Slots(game, us, 0, 2, 4), Targets(game, "forwards", source));
            Assert.Equal(Slots(game, us, 1, 3), Targets(game, "guards", source));

            string[] pick = Targets(game, "random", source);
            Assert.Single(pick);
            // Play moves the same card instance back to the hand, so a second play from the same
            // source is expected to repeat the one card picked.
            Assert.Equal(pick, Targets(game, "random", source));
        }

        [Fact]
        public void NoNeighbourIsLeftOfTheFirstSlotOrRightOfTheLast()
        {
            TestGame left = WithBlocks();
            left.Play(left.Attacker, "LEFT", left.State.Court.GetPlayerAtSlot(left.Attacker, 0));
            Assert.Contains("No AbilityEffects generated", left.Engine.Error);

            // A fresh game is used for the second side so the error from the first check cannot
            // satisfy this assertion.
            TestGame right = WithBlocks();
            right.Play(right.Attacker, "RIGHT", right.State.Court.GetPlayerAtSlot(right.Attacker, 4));
            Assert.Contains("No AbilityEffects generated", right.Engine.Error);
        }
    }
}
