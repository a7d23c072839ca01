/*
 * Drives a TestGame to the faceoff-card phase and sends card plays for the attacker. Checks the
 * ActionCardActivated and ActionCardLocationChanged events the Receiver recorded, and where each
 * card ends up in the game state. Each test builds a fresh TestGame and calls AdvanceTo before
 * sending a play. The phase reached decides whether the card finds a player card to act on, as the
 * last test shows.
 */
using System.Linq;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;
using OBDALIA.DorraVio.Events.Cards;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using Xunit;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 6, action cards played from the hand.
    /// </summary>
    public class ActionCardTests
    {
        [Fact]
        public void AFaceoffCardIsActivatedAndDiscarded()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.FACEOFF_CARDS);
            // Picks a card that is not second-half-only, so the first-half rule tested below does
            // not throw the play away.
            RActionCardInstance card = game.Attacker.ActionHand.Items.First(x => !x.SecondHalfOnly);

            // Slot index 2 picks a court slot, and the assertion below checks that the action
            // still carries it after sending.
            PlayActionCard play = new PlayActionCard(card.Id, 2) { RGamePlayerId = game.Attacker.Id };
            game.Send(play);

            Assert.Equal(2, play.CourtSlotIndex);
            ActionCardActivated activated = game.Receiver.Last<ActionCardActivated>();
            Assert.Equal(card.Id, activated.RCardInstanceId);
            // The game is still in its first quarter after a single AdvanceTo, so the activation
            // is stamped with quarter 1.
            Assert.Equal(1, activated.Quarter);
            // The card is expected to yield exactly one NoEffect, so this test checks the
            // activation path and not an ability.
            Assert.IsType<NoEffect>(Assert.Single(activated.AbilityEffects));
            // The card's own location and the last move event must both agree on DISCARD.
            Assert.Equal(CardLocation.DISCARD, card.GetLocation(game.State));
            Assert.Equal(CardLocation.DISCARD, game.Receiver.Last<ActionCardLocationChanged>().NewLocation);
        }

        [Fact]
        public void APrepCardGoesBackToTheDeckAndAPrepCardIsDrawn()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.FACEOFF_CARDS);
            RGamePlayer attacker = game.Attacker;
            // A PREP card of OFFENSE play type is moved from deck to hand by hand, so the test
            // does not depend on the shuffle having dealt one.
            RActionCardInstance prep = attacker.ActionDeck.Items.First(x => x.Type == ActionCardType.PREP && x.PlayType == PlayType.OFFENSE);
            attacker.ActionDeck.TakeCardInstance(prep);
            attacker.ActionHand.AddCardInstance(prep);
            // The targeted play names a player card, here the one in the attacker's court slot 2.
            string target = game.State.Court.GetPlayerAtSlot(attacker, 2).Id;

            game.Send(new PlayTargetedActionCard() { RGamePlayerId = attacker.Id, RCardInstanceId = prep.Id, RPlayerCardInstanceId = target });

            NoEffect effect = Assert.IsType<NoEffect>(Assert.Single(game.Receiver.Last<ActionCardActivated>().AbilityEffects));
            Assert.Equal(prep.Id, effect.AbilitySourceRCardInstanceId);
            // The last two move events give the order: the played prep card goes HAND to DECK
            // first, and then a card is drawn DECK to HAND.
            ActionCardLocationChanged[] moves = game.Receiver.All<ActionCardLocationChanged>().TakeLast(2).ToArray();
            Assert.Equal(new[] { CardLocation.HAND, CardLocation.DECK }, new[] { moves[0].PreviousLocation, moves[0].NewLocation });
            Assert.Equal(new[] { CardLocation.DECK, CardLocation.HAND }, new[] { moves[1].PreviousLocation, moves[1].NewLocation });
            // The hand ends with exactly one PREP card.
            Assert.Single(attacker.ActionHand.Items, x => x.Type == ActionCardType.PREP);
        }

        [Fact]
        public void ASecondHalfCardPlayedInTheFirstHalfIsDiscardedUnplayed()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.FACEOFF_CARDS);
            // Single expects the opening hand to hold exactly one second-half-only card.
            RActionCardInstance card = game.Attacker.ActionHand.Items.Single(x => x.SecondHalfOnly);

            game.Send(new PlayActionCard(card.Id, 0) { RGamePlayerId = game.Attacker.Id });

            // There is no activation event, yet the card reaches the discard pile and no error is
            // set, so this is a quiet discard and not a failure.
            Assert.Null(game.Receiver.Last<ActionCardActivated>());
            Assert.Same(card, game.Attacker.ActionDiscardPile.FindById(card.Id));
            Assert.False(game.Engine.HasError);
        }

        [Fact]
        public void AnUnknownCardOrACardWithNoEffectSetsError()
        {
            TestGame game = new TestGame();
            game.AdvanceTo(GamePhase.FACEOFF_CARDS);
            game.Send(new PlayActionCard("no-such-card", 0) { RGamePlayerId = game.Attacker.Id });
            // An unknown card id is rejected by setting the engine error text.
            Assert.Contains("Action Card not found", game.Engine.Error);

            // Before the first faceoff the card has no player card to act on, so nothing happens.
            TestGame early = new TestGame();
            early.AdvanceTo(GamePhase.PREP_MATCHUP);
            RActionCardInstance card = early.Attacker.ActionHand.Items.First(x => !x.SecondHalfOnly);
            early.Send(new PlayActionCard(card.Id, 0) { RGamePlayerId = early.Attacker.Id });
            Assert.Contains("No AbilityEffects generated", early.Engine.Error);
            // On this error the card stays in HAND, so a failed play does not use up the card.
            Assert.Equal(CardLocation.HAND, card.GetLocation(early.State));
        }
    }
}
