namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Represents the game phase.
    /// </summary>
    public enum GamePhase
    {
        /// <summary>
        /// Phases are listed in play order, from START through END.
        /// </summary>
        START,
	    JUMP_BALL,
        PREP_MATCHUP,
        PRE_FACEOFF,
	    FACEOFF_CARDS,
	    FACEOFF_DEFENSE,
        FACEOFF_OFFENSE,
	    END_FACEOFF,
	    END
    }
}
