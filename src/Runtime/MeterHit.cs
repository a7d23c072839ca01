/*
 * Possible meter results: none, a miss, a normal hit or a bonus hit.
 */
namespace OBDALIA.DorraVio.Runtime
{
    public enum MeterHit
    {
        NONE,
        MISS,
        NORMAL,
        BONUS
    }
}
