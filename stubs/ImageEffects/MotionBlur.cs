// Image effects stand-in: Standard Assets motion blur image effect; state only, draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
    public float blurAmount;
}
