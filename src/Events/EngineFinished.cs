/*
 * Event that carries the id of the action it refers to.
 */
namespace OBDALIA.DorraVio.Events {
    public class EngineFinished : EventData {
        public EngineFinished() { }

        public string ActionId { get; set; }
    }
}
