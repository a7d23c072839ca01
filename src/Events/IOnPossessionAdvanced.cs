using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events
{
    /// <summary>
    /// Fired whenever the possession for the matchup has advanced
    /// </summary>
	public interface IOnPossessionAdvanced : IGameEvent
	{
		/// <summary>
		/// Receives the game state, the entity that owns the event and its target after possession
		/// moves.
		/// </summary>
		void OnPossessionAdvanced(GameState gameState, Entity eventOwner, Entity eventTarget);
	}
}
