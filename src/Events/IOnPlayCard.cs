using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events
{
    /// <summary>
    /// Fired whenever a card is played
    /// </summary>
    public interface IOnPlayCard : IGameEvent
    {
        /// <summary>
        /// Receives the state at the time of play, along with owner and target entities.
        /// </summary>
        void OnPlayCard(GameState gameState, Entity eventOwner, Entity eventTarget);
    }
}
