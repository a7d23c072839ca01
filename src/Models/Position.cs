namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Represents the player position
    /// </summary>
    public enum Position
    {
        /// <summary>
        /// Only two positions exist, so FORWARD is the default.
        /// </summary>
        FORWARD,
	GUARD
    }
}
