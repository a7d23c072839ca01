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
        /// courtSlotIndex is accepted but never stored; only the card id is kept.
        /// </summary>
        public CardMovement(string rCardInstanceId, int courtSlotIndex) : this()
        {
            RCardInstanceId = rCardInstanceId;
        }
        public string RCardInstanceId { get; set; }
    }
}
