/*
 * Names what a buff changes: offense, defense, score, or one of the meter's defense, offense and
 * speed values.
 */
using System;

namespace OBDALIA.DorraVio.Models
{
    [Serializable]
    public enum BuffType
    {
        OFFENSE,
        DEFENSE,
        SCORE,
        METER_DEFENSE_NORMAL,
        METER_DEFENSE_BONUS,
        METER_OFFENSE_NORMAL,
        METER_OFFENSE_BONUS,
        METER_SPEED
    }
}
