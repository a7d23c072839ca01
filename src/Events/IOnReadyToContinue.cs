using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events
{
    /// <summary>
    /// Fired whenever a player reports ready to continue
    /// </summary>
    public interface IOnReadyToContinue : IGameEvent
    {
        /// <summary>
        /// Called when a player signals readiness, with the owner and target entities.
        /// </summary>
        void OnReadyToContinue(GameState gameState, Entity eventOwner, Entity eventTarget);
    }
}
