using OBDALIA.CCGEngine.Models;

namespace OBDALIA.CCGEngine.Runtime
{
    /// <summary>
    /// Runs a match on a game state.
    /// </summary>
    public abstract class GameEngine<TGameState, TRGamePlayer, TGamePlayer>
        where TGameState : GameState<TRGamePlayer, TGamePlayer>
        where TRGamePlayer : RGamePlayer<TGamePlayer>
        where TGamePlayer : GamePlayer
    {
    }
}
