/*
 * Contract for receivers of engine events, which also report how many milliseconds to sleep.
 */
using OBDALIA.DorraVio.Events;

namespace OBDALIA.DorraVio.Runtime
{
    public interface IEngineEventReceivable
    {
        void OnEngineEvent(EventData evtData);
        int GetMillisecondsToSleep();
    }
}
