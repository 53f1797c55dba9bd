/*
 * Binds the BEAT_FRIENDS type to the base tracker, overriding nothing.
 */
using UnityEngine;
public class Achievement_BEAT_FRIEND : AchievementTracker
{
    public Achievement_BEAT_FRIEND()
        : base(ACHIEVEMENT_TYPES.BEAT_FRIENDS)
    {
		
    }
}
