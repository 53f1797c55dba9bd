using UnityEngine;

/// <summary>
/// Base of the cameras that follow the player's dino (ThirdPersonCamera_DC, FlyingDinoCamera).
/// </summary>
public class AvatarMainCamera : MonoBehaviour {
}
