/*
 * Builds one player's in-game state from a saved GamePlayer, adding score, action points, a player
 * deck, an action deck, two hands and an action discard pile. Load must run before any of these
 * are used, because the parameterless constructor sets none of them.
 */
namespace OBDALIA.DorraVio.Runtime {
    using System;
    using OBDALIA.CCGEngine.Runtime;
    using OBDALIA.DorraVio.Models;
    
    [Serializable]
    public class RGamePlayer : OBDALIA.CCGEngine.Runtime.RGamePlayer<Models.GamePlayer> {
        public const int ACTION_POINTS_PER_QUARTER = 30;

        private int _score;
        public int Score {
            get { return _score; }
            set { _score = value; }
        }
        private int _actionPoints;
        public int ActionPoints {
            get { return _actionPoints; }
            set { _actionPoints = value; }
        }

        private RPlayerCardDeck _playerDeck;
        public RPlayerCardDeck PlayerDeck {
            get { return _playerDeck; }
            set { _playerDeck = value; }
        }
        private RActionCardDeck _actionDeck;
        public RActionCardDeck ActionDeck {
            get { return _actionDeck; }
            set { _actionDeck = value; }
        }

        private RActionCardHand _actionHand;
        public RActionCardHand ActionHand {
            get { return _actionHand; }
            set { _actionHand = value; }
        }

        private RPlayerCardHand _playerHand;
        public RPlayerCardHand PlayerHand {
            get { return _playerHand; }
            set { _playerHand = value; }
        }

        private RActionDiscardPile _actionDiscardPile;
        public RActionDiscardPile ActionDiscardPile {
            get { return _actionDiscardPile; }
            set { _actionDiscardPile = value; }
        }

        public RGamePlayer() {}

        ////////////////////
        // Factory methods
        ////////////////////
        public override void Load(Models.GamePlayer gamePlayer) {
            base.Load(gamePlayer);

            PlayerDeck = new RPlayerCardDeck();
            // Only the first saved deck of each kind is loaded, so a player with no player decks
            // or no action decks makes this throw IndexOutOfRangeException.
            PlayerDeck.Load(gamePlayer.PlayerDecks[0], this);
            ActionDeck = new RActionCardDeck();
            ActionDeck.Load(gamePlayer.ActionDecks[0], this);

            // Hands and the discard pile start as new objects on every load, so their earlier
            // contents are not carried over.
            ActionDiscardPile = new RActionDiscardPile();
            ActionHand = new RActionCardHand();
            PlayerHand = new RPlayerCardHand();

            // Score restarts at zero on each load.
            Score = 0;
        }

    }
}
