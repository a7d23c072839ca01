/*
 * Holds a player's owned card collections and saved decks on top of the engine's player model.
 * Player decks and action decks are managed the same way: lookups by Id return the first match,
 * Add overwrites through Update or else appends, Replace reloads an existing deck object in place,
 * and Remove rebuilds the array without every deck carrying that Id. Adding and removing assign a
 * fresh array, while Update writes into the current one. The two-argument constructor or New must
 * set up the arrays before any deck method runs, because the parameterless constructor leaves them
 * null.
 */
namespace OBDALIA.DorraVio.Models {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using OBDALIA.CCGEngine;
    using OBDALIA.CCGEngine.Models;

    [Serializable]
    public class GamePlayer : CCGEngine.Models.GamePlayer {
        private CardInstanceCollection<PlayerCardInstance, PlayerCard> _playerCards;
        public CardInstanceCollection<PlayerCardInstance, PlayerCard> PlayerCards {
            get { return _playerCards; }
            set { _playerCards = value; }
        }
        private CardInstanceCollection<ActionCardInstance, ActionCard> _actionCards;
        public CardInstanceCollection<ActionCardInstance, ActionCard> ActionCards {
            get { return _actionCards; }
            set { _actionCards = value; }
        }

        /// <summary>
        /// Several saved decks may be held here at once, but the runtime player loads only the
        /// first one.
        /// </summary>
        private PlayerCardDeck[] _playerDecks;
        /// <summary>
        /// This can return more than 1
        /// </summary>
        public PlayerCardDeck[] PlayerDecks {
            get { return _playerDecks; }
            set { _playerDecks = value; }
        }

        private ActionCardDeck[] _actionDecks;
        public ActionCardDeck[] ActionDecks {
            get { return _actionDecks; }
            set { _actionDecks = value; }
        }

        /// <summary>
        /// Leaves every collection and deck array null, so the deck methods below throw until these
        /// are assigned.
        /// </summary>
        public GamePlayer() {}
        public GamePlayer(string id, string name) {
            this.Id = id;
            this.Name = name;
            this.PlayerCards = new CardInstanceCollection<PlayerCardInstance, PlayerCard>();
            this.ActionCards = new CardInstanceCollection<ActionCardInstance, ActionCard>();
            this.PlayerDecks = new PlayerCardDeck[0];
            this.ActionDecks = new ActionCardDeck[0];
        }
        public static GamePlayer New() {
            return new GamePlayer(Guid.NewGuid().ToString(), "New User");
        }
        /// <summary>
        /// Returns null when no deck has that Id; when Ids are duplicated, the earliest deck in the
        /// array wins.
        /// </summary>
        public PlayerCardDeck GetPlayerDeckById(string id) {
            return PlayerDecks.FirstOrDefault(x => x.Id == id);
        }
        public ActionCardDeck GetActionDeckById(string id) {
            return ActionDecks.FirstOrDefault(x => x.Id == id);
        }
        ////////////
        // Player decks
        ////////////
        public void AddPlayerDeck(PlayerCardDeck deck) {
            if (!this.UpdatePlayerDeck(deck)) {
                var decks = PlayerDecks.ToList();
                decks.Add(deck);
                PlayerDecks = decks.ToArray();
            }
        }
        public bool UpdatePlayerDeck(PlayerCardDeck deck) {
            var original = GetPlayerDeckById(deck.Id);
            if (original != null) {
                // IndexOf finds the same reference that FirstOrDefault returned, so only that
                // first matching position is replaced.
                PlayerDecks[Array.IndexOf(PlayerDecks, original)] = deck;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reloads the existing deck object's cards. Returns true when a deck was found and reloaded.
        /// </summary>
        public bool ReplacePlayerDeck(string id, List<PlayerCardInstance> cards) {
            var original = GetPlayerDeckById(id);
            if (original != null) {
                // The deck object keeps its identity, so anything already holding it sees the new
                // cards.
                original.Load(cards);
                return true;
            }
            return false;
        }
        public bool RemovePlayerDeck(string id) {
            var decks = PlayerDecks.ToList();
            // Every deck with a matching Id is dropped, not just the first, and the array is
            // reassigned even when nothing matched.
            var removed = decks.RemoveAll(x => x.Id == id) > 0;
            PlayerDecks = decks.ToArray();
            return removed;
        }

        ////////////
        // Action decks
        ////////////
        public void AddActionDeck(ActionCardDeck deck) {
            if (!this.UpdateActionDeck(deck)) {
                var decks = ActionDecks.ToList();
                decks.Add(deck);
                ActionDecks = decks.ToArray();
            }
        }
        public bool UpdateActionDeck(ActionCardDeck deck) {
            var original = GetActionDeckById(deck.Id);
            if (original != null) {
                ActionDecks[Array.IndexOf(ActionDecks, original)] = deck;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true when a deck was found and reloaded.
        /// </summary>
        public bool ReplaceActionDeck(string id, List<ActionCardInstance> cards) {
            var original = GetActionDeckById(id);
            if (original != null) {
                original.Load(cards);
                return true;
            }
            return false;
        }
        public bool RemoveActionDeck(string id) {
            var decks = ActionDecks.ToList();
            var removed = decks.RemoveAll(x => x.Id == id) > 0;
            ActionDecks = decks.ToArray();
            return removed;
        }
    }
}
