/*
 * Narrows the engine's generic hand to this game's CardSet, RGamePlayer and GamePlayer and leaves
 * the card, instance and runtime instance types to subclasses. The card and runtime instance types
 * need parameterless constructors.
 */
using System;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Cards;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public abstract class RCardHand<TCardInstance, TCard, TRuntimeCardInstance> : OBDALIA.CCGEngine.Runtime.RCardHand<TCardInstance, TCard, CardSet, Runtime.RGamePlayer, GamePlayer, TRuntimeCardInstance>
        where TCardInstance : CardInstance<TCard>
        where TCard : Card, new()
        where TRuntimeCardInstance : RCardInstance<TCardInstance, TCard>, new()
    {
        protected RCardHand() { }
    }
}
