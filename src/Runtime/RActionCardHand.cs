/*
 * Hand of action cards built on the shared generic hand base.
 */
using System;
using System.Collections.Generic;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Cards;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public class RActionCardHand : RCardHand<ActionCardInstance, ActionCard, RActionCardInstance>
    {
        /// <summary>
        /// Size caps by card type: 3 faceoff and 8 prep cards. The static dictionary is a single
        /// writable instance shared by every hand.
        /// </summary>
        public static Dictionary<ActionCardType, int> MAX_HAND_SIZES = new Dictionary<ActionCardType, int>()
        {
            {ActionCardType.FACEOFF, 3},
            {ActionCardType.PREP, 8}
        };
        public RActionCardHand() { }
    }
}
