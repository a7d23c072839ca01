using System;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Cards
{
    [Serializable]
    public abstract class CardMovement : MELTANIAPlayerAction
    {
        public CardMovement() { }
        /// <summary>
        /// Keeps the card id and the court slot index it is played to.
        /// </summary>
        public CardMovement(string rCardInstanceId, int courtSlotIndex) : this()
        {
            RCardInstanceId = rCardInstanceId;
            CourtSlotIndex = courtSlotIndex;
        }
        public string RCardInstanceId { get; set; }
        public int CourtSlotIndex { get; set; }
    }
}
