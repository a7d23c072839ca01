using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.CCGEngine.Models;

namespace OBDALIA.CCGEngine.Runtime
{
    /// <summary>
    /// An ordered collection of cards in play, such as a hand or a pile.
    /// </summary>
    [Serializable]
    public abstract class RCardHand<TCardInstance, TCard, TSet, TRGamePlayer, TGamePlayer, TRuntimeCardInstance>
        where TCardInstance : CardInstance<TCard, TSet>
        where TCard : Card<TSet>
        where TSet : CardSet
        where TRGamePlayer : RGamePlayer<TGamePlayer>
        where TGamePlayer : GamePlayer
        where TRuntimeCardInstance : RCardInstance<TCardInstance, TCard, TSet, TRGamePlayer, TGamePlayer>
    {
        protected RCardHand()
        {
            Items = new List<TRuntimeCardInstance>();
        }

        public List<TRuntimeCardInstance> Items { get; set; }

        /// <summary>
        /// Removes the card; false for null or a card this collection doesn't hold.
        /// </summary>
        public bool TakeCardInstance(TRuntimeCardInstance card)
        {
            return card != null && Items.Remove(card);
        }

        public void AddCardInstance(TRuntimeCardInstance card)
        {
            Items.Add(card);
        }

        public TRuntimeCardInstance FindById(string id)
        {
            return Items.FirstOrDefault(x => x.Id == id);
        }

        public TRuntimeCardInstance FindByCardInstanceId(string id)
        {
            return Items.FirstOrDefault(x => x.Instance.Id == id);
        }
    }
}
