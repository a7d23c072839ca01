using System;
using OBDALIA.CCGEngine.Models;

namespace OBDALIA.CCGEngine.Runtime
{
    /// <summary>
    /// A card in play: the saved card instance and the side that holds it.
    /// </summary>
    [Serializable]
    public abstract class RCardInstance<TCardInstance, TCard, TSet, TRGamePlayer, TGamePlayer> : Entity
        where TCardInstance : CardInstance<TCard, TSet>
        where TCard : Card<TSet>
        where TSet : CardSet
        where TRGamePlayer : RGamePlayer<TGamePlayer>
        where TGamePlayer : GamePlayer
    {
        public TCardInstance Instance { get; set; }
        public TRGamePlayer Player { get; set; }

        public virtual void Load(TCardInstance cardInstance, TRGamePlayer player)
        {
            Instance = cardInstance;
            Player = player;
        }
    }
}
