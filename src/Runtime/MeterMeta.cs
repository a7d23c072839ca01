/*
 * Holds per-meter range breakdowns, each split into base range, position bonus, clamped value and
 * action-card parts. It also holds offense and defense meter speed multipliers. The constructor
 * allocates all three range objects, so none starts null, and sets both multipliers to 1 while
 * range fields start at 0.
 */
using System;

namespace OBDALIA.DorraVio.Runtime
{
    public class MeterMeta
    {
        public class RangeComponents
        {
            public float Range = 0;
            public float BaseRange = 0;
            public float PositionBonus = 0;

            public float Clamped = 0;
            public float ActionCards = 0;
        }

        public RangeComponents DefenseNormalRange;

        public RangeComponents OffenseBonusRange;
        public RangeComponents OffenseNormalRange;
        public float OffenseMeterSpeedMultiplier;
        public float DefenseMeterSpeedMultiplier;

        public MeterMeta()
        {
            DefenseNormalRange = new RangeComponents();
            OffenseBonusRange = new RangeComponents();
            OffenseNormalRange = new RangeComponents();
            OffenseMeterSpeedMultiplier = DefenseMeterSpeedMultiplier = 1;
        }
    }
}
