/*
 * Event that names the game player who won the jump ball.
 */
namespace OBDALIA.DorraVio.Events {
    public class JumpBall : EventData {
        public JumpBall() { }
        
        public string WinnerRGamePlayerId { get; set; }
    }
}
