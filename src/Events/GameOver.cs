/*
 * End-of-game event naming the winner and the loser and saying whether the loser conceded.
 */
namespace OBDALIA.DorraVio.Events {
    public class GameOver : EventData {
        public string WinnerRGamePlayerId { get; set; }
        public string LoserRGamePlayerId { get; set; }
        public bool LoserConceded { get; set; }
    }
}
