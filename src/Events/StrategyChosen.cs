/*
 * Event carrying the id of the strategy that was chosen.
 */
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events {
    public class StrategyChosen : EventData {
        public string StrategyId { get; set; }
    }
}
