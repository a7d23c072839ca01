/*
 * One court position: its Index and the player card standing there, null when empty.
 */
using System;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public class CourtSlot : Entity
    {
        public int Index;
        public RPlayerCardInstance PlayerCard { get; set; }
    }
}
