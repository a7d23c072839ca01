/*
 * Event for a meter update; the reason must be given at construction.
 */
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events {
    public class MetersUpdated : EventData {
        public MetersUpdated(MeterUpdate reason) => Reason = reason;

        public MeterUpdate Reason { get; set; }
    }
}
