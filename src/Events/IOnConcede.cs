using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events
{
    /// <summary>
    /// Fired whenever a player concedes
    /// </summary>
    public interface IOnConcede : IGameEvent
    {
        /// <summary>
        /// The eventOwner and eventTarget entities are passed through as the engine supplies them.
        /// </summary>
        void OnConcede(GameState gameState, Entity eventOwner, Entity eventTarget);
    }
}
