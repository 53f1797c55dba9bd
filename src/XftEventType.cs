/// <summary>
/// Lists global event kinds; CameraShake is 0 and Sound 1, unlike Xft.XftEventType, which shares
/// this name.
/// </summary>
public enum XftEventType
{
    CameraShake,
    Sound,
    Light,
    CameraRadialBlur,
    CameraGlow
}
