/*
 * Event that lists the game players who can currently act.
 */
namespace OBDALIA.DorraVio.Events {
    public class ActionablePlayersChanged : EventData {
        public string[] ActionableRGamePlayerIds { get; set; }
    }
}
