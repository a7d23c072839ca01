/*
 * Marks whether a card is played on offense, defense, neutral, or none.
 */
namespace OBDALIA.DorraVio.Models
{
    public enum PlayType
    {
        NONE,
        OFFENSE,
        DEFENSE,
        NEUTRAL
    }
}
