using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Events {
    /// <summary>
    /// Abstract base for card move events, recording the card id and the previous and new
    /// locations.
    /// </summary>
    public abstract class CardLocationChanged : EventData {
        protected CardLocationChanged() { }
        
        public string RCardInstanceId { get; set; }
        public CardLocation PreviousLocation { get; set; }
        public CardLocation NewLocation { get; set; }
    }

    public class ActionCardLocationChanged : CardLocationChanged {
        public ActionCardLocationChanged() { }
    }

    /// <summary>
    /// Player cards also record the slot index on each side of the move.
    /// </summary>
    public class PlayerCardLocationChanged : CardLocationChanged {
        public PlayerCardLocationChanged() { }
        
        public int PreviousSlotIndex { get; set; }
        public int NewSlotIndex { get; set; }
    }
}
