// Image effects stand-in: Standard Assets grayscale image effect; state only, draws nothing.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
