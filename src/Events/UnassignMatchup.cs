/*
 * Event that undoes the pairing of two player card instances, identified by their ids.
 */
namespace OBDALIA.DorraVio.Events {
    public class UnassignMatchup : EventData {
        public UnassignMatchup() { }
        
        public string RPlayerCardInstanceId1 { get; set; }
        public string RPlayerCardInstanceId2 { get; set; }
    }
}
