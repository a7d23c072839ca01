/*
 * Abstract root of every event type in this namespace.
 */
namespace OBDALIA.DorraVio.Events {
    public abstract class EventData {
        protected EventData() { }
    }
}
