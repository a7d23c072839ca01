using System;

namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// This is the ability target, which is how it is specified when the card is played
    /// </summary>
    [Serializable]
    public enum AbilityTarget
    {
        /// <summary>
        /// SELF applies to the card the ability is attached to, as the three-point ability uses it.
        /// </summary>
        SELF,
        OPPONENT,
        LEFT,
        RIGHT,
        TEAM,
        OPPONENTS,
        TEAMMATES
    }
}
