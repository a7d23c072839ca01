/*
 * Closes the generic runtime deck over player cards and their runtime instances.
 */
using System;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public class RPlayerCardDeck : RCardDeck<PlayerCardDeck, PlayerCardInstance, PlayerCard, RPlayerCardInstance>
	{
		
    }
}
