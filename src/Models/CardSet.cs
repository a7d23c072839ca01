/*
 * Engine card set extended with a Year value for this game's sets.
 */
using System;
using OBDALIA.CCGEngine.Models;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Models
{
    [Serializable]
    public class CardSet : OBDALIA.CCGEngine.Models.CardSet
    {
        public CardSet() : base() { }

        public int Year { get; set; }
    }
}
