/*
 * Abstract base for meter-hit player actions; the hit result travels in Meter.
 */
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events
{
    public abstract class PlayerHitMeter : MELTANIAPlayerAction
    {
        protected PlayerHitMeter() : base() { }
        public MeterHit Meter { get; set; }
    }
}
