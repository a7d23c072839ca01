using System;
using System.Collections.Generic;
using OBDALIA.CCGEngine.Models;

namespace OBDALIA.CCGEngine.Runtime
{
    /// <summary>
    /// The state of one match; its Id is the match id.
    /// </summary>
    [Serializable]
    public abstract class GameState<TRGamePlayer, TGamePlayer> : Entity
        where TRGamePlayer : RGamePlayer<TGamePlayer>
        where TGamePlayer : GamePlayer
    {
        public List<TRGamePlayer> Players { get; set; }
        public List<TRGamePlayer> ActionablePlayers { get; set; }

        public virtual void Load(string matchId, TRGamePlayer playerOne, TRGamePlayer playerTwo)
        {
            Id = matchId;
            Players = new List<TRGamePlayer>() { playerOne, playerTwo };
        }

        /// <summary>
        /// A seed that is the same for the same key in every process and on every machine, so
        /// replays and clients draw the same numbers (string.GetHashCode changes per process).
        /// </summary>
        public int GetSeed(string key)
        {
            // 32-bit FNV-1a over the key's characters.
            uint hash = 2166136261;
            foreach (char c in key)
            {
                hash = unchecked((hash ^ c) * 16777619);
            }
            return unchecked((int)hash);
        }
    }
}
