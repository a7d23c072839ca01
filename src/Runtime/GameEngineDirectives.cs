/*
 * Holds the serializable settings that configure a game: directives for each player, who plays
 * first, quarters and overtime, meter tuning, shot count scale, AI difficulty and deck shuffling.
 * Most defaults are set in the constructor, while Quarters and every MeterSettings value use field
 * initializers.
 */
using System;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public class GameEngineDirectives
    {
        /// <summary>
        /// Tuning values for the meter, with per-point percentages for defense and offense, a
        /// position advantage coefficient, range bounds and stat bounds.
        /// </summary>
        [Serializable]
        public class MeterSettings
        {
            public float PercentPerDefense = 0.00375f;
            public float PercentPerOffense = 0.00375f;

            public float PositionAdvantageCoeff = 1.15f;

            public float MinOffenseBonusRange = 0f;
            public float MaxOffenseBonusRange = 1f;
            public float MinDefenseNormalRange = 0f;
            public float MaxDefenseNormalRange = 1f;

            public int MinDefense = 0;
            /// <summary>
            /// The int.MaxValue maximums leave the defense and offense stats without a practical
            /// upper limit by default.
            /// </summary>
            public int MaxDefense = int.MaxValue;

            public int MinOffense = 0;
            public int MaxOffense = int.MaxValue;
        }

        /// <summary>
        /// RANDOM is the default winner of the jump ball.
        /// </summary>
        public enum JumpballWinner
        {
            RANDOM,
            PLAYER_ONE,
            PLAYER_TWO,
        };

        // Player 1
        public GameEnginePlayerDirectives Player1Directives;
        // Player 2
        public GameEnginePlayerDirectives Player2Directives;       

        public JumpballWinner FirstToPlay;

        /// <summary>
        /// This is the only game-length default set by a field initializer rather than in the
        /// constructor.
        /// </summary>
        public int Quarters = 2;

        public bool AllowOvertime;

        public MeterSettings MeterDetails;

        public float ShotCountScale;

        public int AiDifficulty;

        public bool ShuffleDecks;

        /// <summary>
        /// Creates fresh per-player directives and meter settings, so a new instance never shares
        /// them with another.
        /// </summary>
        public GameEngineDirectives()
        {
            Player1Directives = new GameEnginePlayerDirectives();
            Player2Directives = new GameEnginePlayerDirectives();
            FirstToPlay = JumpballWinner.RANDOM;
            AllowOvertime = true;
            MeterDetails = new MeterSettings();
            ShotCountScale = 1f;
            AiDifficulty = 1;
            ShuffleDecks = true;
        }
    }
}
