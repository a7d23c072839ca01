/*
 * Plays an action card with no extra data beyond the card id and court slot index it inherits.
 */
using System;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Cards
{
    [Serializable]
    public class PlayActionCard : CardMovement
    {
        public PlayActionCard() { }
        public PlayActionCard(string rCardInstanceId, int courtSlotIndex) : base(rCardInstanceId, courtSlotIndex) { }
    }
}
