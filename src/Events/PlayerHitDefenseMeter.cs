/*
 * Meter-hit action for the defense side; the hit itself travels in Meter.
 */
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events
{
    public class PlayerHitDefenseMeter : PlayerHitMeter
    {
        public PlayerHitDefenseMeter() : base() { }
    }
}
