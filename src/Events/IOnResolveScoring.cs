using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events
{
    /// <summary>
    /// Fired whenever a scoring event occurs
    /// </summary>
	public interface IOnResolveScoring : IGameEvent
	{
		/// <summary>
		/// Called when scoring resolves, with the game state and the entities involved.
		/// </summary>
		void OnResolveScoring(GameState gameState, Entity eventOwner, Entity eventTarget);
	}
}
