/*
 * Binds the engine's generic card instance collection to this game's CardSet and adds no members
 * of its own.
 */
using CCG=OBDALIA.CCGEngine.Models;

namespace OBDALIA.DorraVio.Models
{
    [System.Serializable]
	public class CardInstanceCollection<TCardInstance, TCard> : CCG.CardInstanceCollection<TCardInstance, TCard, CardSet>
		where TCardInstance : OBDALIA.DorraVio.Models.CardInstance<TCard> 
		where TCard : OBDALIA.DorraVio.Models.Card, new() {
		
    }
}
