/*
 * Event carrying the updated shot count, which must be given at construction.
 */
namespace OBDALIA.DorraVio.Events {
    public class ShotCountUpdated : EventData {
        public ShotCountUpdated(int shotCount) => ShotCount = shotCount;

        public int ShotCount { get; set; }
    }
}
