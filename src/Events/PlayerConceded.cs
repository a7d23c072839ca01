/*
 * Player action for conceding; the overload sets the inherited game player id.
 */
namespace OBDALIA.DorraVio.Events {
    public class PlayerConceded : MELTANIAPlayerAction {
        public PlayerConceded() { }
        public PlayerConceded(string rGamePlayerId) => RGamePlayerId = rGamePlayerId;
    }
}
