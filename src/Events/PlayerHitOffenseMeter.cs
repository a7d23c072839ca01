/*
 * Meter-hit action for the offense side; the hit itself travels in Meter.
 */
using OBDALIA.DorraVio.Runtime;
namespace OBDALIA.DorraVio.Events
{
    public class PlayerHitOffenseMeter : PlayerHitMeter
    {
        public PlayerHitOffenseMeter() : base() { }
    }
}
