/*
 * Hand of player cards; HAND_SIZE is a const of 5, so its value is compiled into any code that
 * reads it.
 */
using System;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Cards;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public class RPlayerCardHand : RCardHand<PlayerCardInstance, PlayerCard, RPlayerCardInstance>
    {
        public RPlayerCardHand() { }
        public const int HAND_SIZE = 5;
    }
}
