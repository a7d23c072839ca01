/*
 * Player action naming the strategy the defense chose.
 */
namespace OBDALIA.DorraVio.Events {
    public class DefenseChoseStrategy : MELTANIAPlayerAction {
        public string StrategyId { get; set; }
    }
}
