/*
 * Discard pile for action cards, built on the same generic hand base and card types as the action
 * card hand.
 */
using System;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Cards;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public class RActionDiscardPile : RCardHand<ActionCardInstance, ActionCard, RActionCardInstance>
    {
        public RActionDiscardPile() { }
    }
}
