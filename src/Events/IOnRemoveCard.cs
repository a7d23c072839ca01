using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events
{
    /// <summary>
    /// Fired whenever a card is removed from a location
    /// </summary>
	public interface IOnRemoveCard : IGameEvent
	{
		/// <summary>
		/// Called after a card leaves a location, with owner and target entities.
		/// </summary>
		void OnRemoveCard(GameState gameState, Entity eventOwner, Entity eventTarget);
	}
}
