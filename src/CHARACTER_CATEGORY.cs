/// <summary>
/// Groups characters into avatar, friend, enemy and boss categories; COUNT equals 4.
/// </summary>
public enum CHARACTER_CATEGORY
{
    AVATAR = 0,
    FRIEND,
    ENEMY,
    ENEMY_BOSS,
    COUNT,
};
