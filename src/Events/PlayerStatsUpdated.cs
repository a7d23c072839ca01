/*
 * Event for a player card's stats changing, with a flag for whether a stat modifier was
 * introduced.
 */
namespace OBDALIA.DorraVio.Events {
    public class PlayerStatsUpdated : EventData {
        public PlayerStatsUpdated(string rPlayerCardInstanceId) => RPlayerCardInstanceId = rPlayerCardInstanceId;

        public string RPlayerCardInstanceId { get; set; }
        public bool StatModifierIntroduced { get; set; }
    }
}
