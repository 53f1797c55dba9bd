// Image effects stand-in: Standard Assets sepia tone image effect; state only, draws nothing.
using UnityEngine;

public class SepiaToneEffect : MonoBehaviour
{
}
