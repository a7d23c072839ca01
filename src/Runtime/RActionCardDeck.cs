/*
 * Closes the generic runtime deck over action cards and their runtime instances, adding nothing.
 */
using System;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public class RActionCardDeck : RCardDeck<ActionCardDeck, ActionCardInstance, ActionCard, RActionCardInstance>
	{
		
    }
}
