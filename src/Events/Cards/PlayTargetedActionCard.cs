/*
 * Plays an action card aimed at one player card, whose instance id goes in RPlayerCardInstanceId
 * beside the inherited card and slot.
 */
using System;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Events.Cards
{
    [Serializable]
    public class PlayTargetedActionCard : PlayActionCard
    {
        public PlayTargetedActionCard() { }
        public string RPlayerCardInstanceId { get; set; } // player card we're targetting
    }
}
