/*
 * Base record for a queued player action, holding its quarter, phase, faceoff index, queue time,
 * acting player and user action index. Each new instance gets a fresh GUID string as Id, and
 * FaceoffIndex starts at -1.
 */
using System;
using System.Linq;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events
{
    [Serializable]
    public class MELTANIAPlayerAction
    {
        public MELTANIAPlayerAction()
        {
            Id = System.Guid.NewGuid().ToString();
            FaceoffIndex = -1;
        }

        public string Id { get; set; } // just so it can be uniquely identified. for multiplayer to make sure I don't mix up any actions
        public int Quarter { get; set; }
        public GamePhase Phase { get; set; }
        public int FaceoffIndex { get; set; }
        public DateTime QueuedOn { get; set; }
        public string RGamePlayerId { get; set; }
        public int UserActionIndex { get; set; }

        public override string ToString()
        {
            // Ids are cut to 8 characters and null ones print as NULL, and the concrete class name
            // leads the text.
            var myId = Id != null ? Id.Substring(0, Math.Min(Id.Length, 8)) : "NULL";
            var playerId = RGamePlayerId != null ? RGamePlayerId.Substring(0, Math.Min(RGamePlayerId.Length, 8)) : "NULL";
            return string.Format("[{6}: Id={0}, Quarter={1}, FaceoffIndex={2} Phase={3}, QueuedOn={4}, RGamePlayerId={5}]", myId, Quarter, FaceoffIndex, Phase, QueuedOn, playerId, this.GetType().Name);
        }
    }
}
