/*
 * Event carrying the game phase just entered.
 */
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Events {
    public class PhaseAdvanced : EventData {
        public PhaseAdvanced() { }
        
        public GamePhase Phase { get; set; }
    }
}
