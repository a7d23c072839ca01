/*
 * Meter hit events name the game player and the meter value that was hit. Defense hits add nothing
 * more, while offense hits also flag a three-point result.
 */
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events {
    public abstract class MeterWasHit : EventData {
        protected MeterWasHit() { }
        
        public string RGamePlayerId { get; set; }
        public MeterHit Meter { get; set; }
    }

    public class DefenseMeterHit : MeterWasHit {
        public DefenseMeterHit() { }
    }

    public class OffenseMeterHit : MeterWasHit {
        public OffenseMeterHit() { }
        
        public bool Is3Points { get; set; }
    }
}
