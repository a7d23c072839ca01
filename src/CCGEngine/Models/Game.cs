namespace OBDALIA.CCGEngine.Models
{
    /// <summary>
    /// A game played by players of the given profile type.
    /// </summary>
    public class Game<TGamePlayer> where TGamePlayer : GamePlayer
    {
    }
}
