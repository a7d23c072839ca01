/*
 * Per-player switches for shuffling the player and action decks and for allowing action and
 * strategy cards, all true by default.
 */
using System;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public class GameEnginePlayerDirectives
    {
        public bool ShufflePlayerDeck = true;
        public bool ShuffleActionDeck = true;

        public bool AllowActionCards = true;
        public bool AllowStrategyCards = true;
    }
}
