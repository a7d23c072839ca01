/*
 * Exercises the saved-deck methods of GamePlayer for both player decks and action decks. Adding
 * under an existing id replaces that entry. Update and replace return false for an unknown id, and
 * remove reports whether a deck was removed. Each test starts from GamePlayer.New.
 */
using System.Collections.Generic;
using System.Linq;
using OBDALIA.DorraVio.Models;
using Xunit;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 2, the player profile and its saved decks.
    /// </summary>
    public class GamePlayerTests
    {
        [Fact]
        public void SavedPlayerDecksAreAddedReplacedUpdatedAndRemovedById()
        {
            GamePlayer player = GamePlayer.New();
            player.AddPlayerDeck(new PlayerCardDeck() { Id = "first", Name = "First" });
            player.AddPlayerDeck(new PlayerCardDeck() { Id = "second" });
            PlayerCardDeck renamed = new PlayerCardDeck() { Id = "first", Name = "Renamed" };
            // Same id as the first deck, so it replaces that entry in place and the ids keep the
            // order first, second.
            player.AddPlayerDeck(renamed);

            Assert.Equal(new[] { "first", "second" }, player.PlayerDecks.Select(x => x.Id));
            Assert.Same(renamed, player.GetPlayerDeckById("first"));
            Assert.True(player.UpdatePlayerDeck(new PlayerCardDeck() { Id = "second", Name = "Updated" }));
            Assert.Equal("Updated", player.GetPlayerDeckById("second").Name);
            // An unknown id returns false and adds nothing.
            Assert.False(player.UpdatePlayerDeck(new PlayerCardDeck() { Id = "third" }));

            List<PlayerCardInstance> cards = new List<PlayerCardInstance>() { new PlayerCardInstance() { CardIds = new[] { "pc-g01" } } };
            Assert.True(player.ReplacePlayerDeck("first", cards));
            // ReplacePlayerDeck stores the given list object itself, as Assert.Same shows.
            Assert.Same(cards, renamed.Cards);
            Assert.False(player.ReplacePlayerDeck("third", cards));

            Assert.True(player.RemovePlayerDeck("first"));
            // A second remove of the same id finds nothing and returns false.
            Assert.False(player.RemovePlayerDeck("first"));
            Assert.Null(player.GetPlayerDeckById("first"));
        }

        [Fact]
        public void SavedActionDecksAreAddedReplacedUpdatedAndRemovedById()
        {
            GamePlayer player = GamePlayer.New();
            player.AddActionDeck(new ActionCardDeck() { Id = "plays" });
            ActionCardDeck replacement = new ActionCardDeck() { Id = "plays", Name = "Replaced" };
            player.AddActionDeck(replacement);

            // Adding under the same id leaves a single deck, and it is the new one.
            Assert.Same(replacement, Assert.Single(player.ActionDecks));
            Assert.False(player.UpdateActionDeck(new ActionCardDeck() { Id = "other" }));

            List<ActionCardInstance> cards = new List<ActionCardInstance>() { new ActionCardInstance() { CardIds = new[] { "ac-o01" } } };
            Assert.True(player.ReplaceActionDeck("plays", cards));
            // The deck again keeps the very list object it was handed.
            Assert.Same(cards, replacement.Cards);
            Assert.False(player.ReplaceActionDeck("other", cards));

            Assert.True(player.RemoveActionDeck("plays"));
            Assert.Empty(player.ActionDecks);
            Assert.Null(player.GetActionDeckById("plays"));
        }
    }
}
