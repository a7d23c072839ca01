/*
 * Player action asking to move the game on to its next phase; the string constructor records the
 * acting player's id.
 */
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events
{
    public class AdvanceToNextPhase : MELTANIAPlayerAction
    {
        public AdvanceToNextPhase() : base() { }
        public AdvanceToNextPhase(string rGamePlayerId) : this() { RGamePlayerId = rGamePlayerId; }
    }
}
