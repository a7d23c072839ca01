/*
 * Event that pairs two player card instances, identified by their ids.
 */
namespace OBDALIA.DorraVio.Events {
    public class AssignMatchup : EventData {
        public AssignMatchup() { }
        
        public string RPlayerCardInstanceId1 { get; set; }
        public string RPlayerCardInstanceId2 { get; set; }
    }
}
