namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Represents a location a card can exist in
    /// </summary>
    public enum CardLocation
    {
	/// <summary>
	/// NONE is the first member and so the default value.
	/// </summary>
	NONE,
	HAND,
	DECK,
    COURT,
	DISCARD
    }
}
