/*
 * Shot result event with block flag, base score, multiplier and final score.
 */
namespace OBDALIA.DorraVio.Events {
    public class ShotResolved : EventData {
        public bool PlayBlocked { get; set; }
        public int BaseScore { get; set; }
        public float ScoreMultiplier { get; set; }
        public int Score { get; set; }
    }
}
