// Image effects stand-in: Standard Assets screen overlay image effect; state only, draws nothing.
using UnityEngine;

public class ScreenOverlay : MonoBehaviour
{
    public Texture2D texture;
}
