/*
 * Narrows the engine's generic runtime deck to this game's card set and player types, and
 * constrains the deck, instance and card type arguments so that concrete decks only supply types.
 */
using System;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public abstract class RCardDeck<TCardDeck, TCardInstance, TCard, TRuntimeCardInstance> 
		: CCGEngine.Runtime.RCardDeck<TCardDeck, TCardInstance, TCard, OBDALIA.DorraVio.Models.CardSet, RGamePlayer, OBDALIA.DorraVio.Models.GamePlayer, TRuntimeCardInstance>
		where TCardDeck : OBDALIA.DorraVio.Models.CardDeck<TCardInstance, TCard>
		where TCardInstance : OBDALIA.DorraVio.Models.CardInstance<TCard>
		where TCard : Card, new()
		where TRuntimeCardInstance : RCardInstance<TCardInstance, TCard>, new() {
	}
}
