/*
 * Builds a match by hand from two saved GamePlayer profiles. RGamePlayer.Load takes a profile's
 * first saved decks, GameState.Load joins both players under a match id, and GameEngine wraps the
 * state with default directives. Services.Initialize is called first, before any card instance is
 * read.
 */
using System.Linq;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Runtime.Abilities;
using OBDALIA.DorraVio.Services;
using Xunit;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 3, match setup from saved players.
    /// </summary>
    public class MatchSetupTests
    {
        [Fact]
        public void LoadingTheFirstSavedDecksBuildsTheMatch()
        {
            Services.Services.Initialize(new ServerCardService());
            GamePlayer saved = TestGame.NewPlayer(TestGame.PLAYER_CARD_IDS, TestGame.ACTION_CARD_IDS);
            // A second saved deck is added to show that Load uses only the first.
            saved.AddPlayerDeck(new PlayerCardDeck() { Id = "second" });
            RGamePlayer one = new RGamePlayer();
            one.Load(saved);
            RGamePlayer two = new RGamePlayer();
            two.Load(TestGame.NewPlayer(TestGame.PLAYER_CARD_IDS, TestGame.ACTION_CARD_IDS));

            Assert.Same(saved, one.GamePlayer);
            Assert.Equal(saved.PlayerDecks[0].Cards.Select(x => x.Id), one.PlayerDeck.Items.Select(x => x.Instance.Id));
            Assert.All(one.PlayerDeck.Items, x => Assert.Same(one, x.Player));
            // All 7 action cards start in the deck with none in hand, and each carries its runtime
            // ability object.
            Assert.Equal(7, one.ActionDeck.Items.Count);
            Assert.Empty(one.ActionHand.Items);
            Assert.IsType<TestAbility>(Assert.Single(one.ActionDeck.Items[0].RuntimeAbilities));

            GameState state = new GameState();
            state.Load("match", one, two);
            Assert.Equal("match", state.Id);
            Assert.Equal(new[] { one, two }, state.Players);
            Assert.Equal(new[] { one, two }, state.ActionablePlayers);
            // The state counts 20 player cards across both players.
            Assert.Equal(20, state.PlayerCards.Count);
            Assert.Same(one.ActionDeck.Items[3], state.GetRActionCardInstanceById(one.ActionDeck.Items[3].Id));
            // Player two starts with 30 action points.
            Assert.Equal(30, two.ActionPoints);
            // No court slot is filled until the game itself starts.
            Assert.All(state.Court.GetSlotsForPlayer(two), x => Assert.Null(x.PlayerCard));

            GameEngine engine = new GameEngine(state, new GameEngineDirectives());
            Assert.Same(state, engine.GameState);
            // A new engine leaves the state at START.
            Assert.Equal(GamePhase.START, state.Phase);
        }
    }
}
