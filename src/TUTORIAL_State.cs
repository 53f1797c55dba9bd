/// <summary>
/// Lists tutorial checkpoints from NONE at 0 to UNLOCKED_NEW_RACE_TRACK at 16; COUNT is 17.
/// </summary>
public enum TUTORIAL_State
{
    NONE=0,
    FIRST_LAUNCH,
    /// <summary>
    /// Three values divide the step before the first race; they are numbered 2 to 4.
    /// </summary>
    BEFORE_1ST_RACE_ONE,
    BEFORE_1ST_RACE_TWO,
    BEFORE_1ST_RACE_THREE,
    AFTER_1ST_RACE,
    
    AFTER_2ND_RACE,
    /// <summary>
    /// The star milestones, AFTER_1ST_STAR through AFTER_5TH_STAR, take the values 7 to 11.
    /// </summary>
    AFTER_1ST_STAR,
    AFTER_2ND_STAR,
    AFTER_3RD_STAR,
    AFTER_4TH_STAR,
    AFTER_5TH_STAR,

    /// <summary>
    /// The race-count milestones take the values 12 to 14.
    /// </summary>
    AFTER_5TH_RACE_FINISH,
    AFTER_10TH_RACE_FINISH,
    AFTER_15TH_RACE_FINISH,
    CONGRATS_BEATEN_OWN_RECORD,
    UNLOCKED_NEW_RACE_TRACK,
    COUNT

}
