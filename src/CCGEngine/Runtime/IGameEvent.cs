namespace OBDALIA.CCGEngine.Runtime
{
    /// <summary>
    /// Marks what takes part in game events.
    /// </summary>
    public interface IGameEvent
    {
    }
}
