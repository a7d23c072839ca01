using System;
using OBDALIA.CCGEngine.Models;

namespace OBDALIA.CCGEngine.Runtime
{
    /// <summary>
    /// One side of a match, built from the player's saved profile.
    /// </summary>
    [Serializable]
    public abstract class RGamePlayer<TGamePlayer> : Entity where TGamePlayer : GamePlayer
    {
        public TGamePlayer GamePlayer { get; set; }

        public virtual void Load(TGamePlayer gamePlayer)
        {
            GamePlayer = gamePlayer;
        }
    }
}
