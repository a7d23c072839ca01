using System;
using System.Linq;
using OBDALIA.CCGEngine.Models;

namespace OBDALIA.CCGEngine.Runtime
{
    /// <summary>
    /// A deck in play: one runtime card per card instance of a saved deck.
    /// </summary>
    [Serializable]
    public abstract class RCardDeck<TCardDeck, TCardInstance, TCard, TSet, TRGamePlayer, TGamePlayer, TRuntimeCardInstance>
        : RCardHand<TCardInstance, TCard, TSet, TRGamePlayer, TGamePlayer, TRuntimeCardInstance>
        where TCardDeck : CardDeck<TCardInstance, TCard, TSet>
        where TCardInstance : CardInstance<TCard, TSet>
        where TCard : Card<TSet>
        where TSet : CardSet
        where TRGamePlayer : RGamePlayer<TGamePlayer>
        where TGamePlayer : GamePlayer
        where TRuntimeCardInstance : RCardInstance<TCardInstance, TCard, TSet, TRGamePlayer, TGamePlayer>, new()
    {
        public void Load(TCardDeck deck, TRGamePlayer player)
        {
            foreach (var cardInstance in deck.Cards)
            {
                var card = new TRuntimeCardInstance();
                card.Load(cardInstance, player);
                AddCardInstance(card);
            }
        }

        /// <summary>
        /// Reorders the cards from a seed of the game id and key: the same game and key give the
        /// same order.
        /// </summary>
        public void Shuffle(GameState<TRGamePlayer, TGamePlayer> gameState, string key)
        {
            var rand = new Random(gameState.GetSeed(gameState.Id + key));
            Items = Items.OrderBy(x => rand.Next()).ToList();
        }
    }
}
