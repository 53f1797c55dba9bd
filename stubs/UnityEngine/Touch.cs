// Engine stand-in: Touch and TouchPhase (the host gives one moving touch for a swipe).
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }
}
