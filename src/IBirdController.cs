/// <summary>
/// Exposes a bird controller's current speed and pitch as floats.
/// </summary>
public interface IBirdController
{
    float GetCurrentSpeed();

    float GetCurrentPitch();
}
