/*
 * Classifies action cards as preparation or faceoff cards, or neither.
 */
namespace OBDALIA.DorraVio.Models
{
    public enum ActionCardType
    {
        NONE,
        PREP,
        FACEOFF
    }
}
