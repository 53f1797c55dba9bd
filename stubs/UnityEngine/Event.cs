// Engine stand-in: IMGUI Event and EventType (Event.current is set by GuiHost for each OnGUI pass).
namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8, Used = 12 }

    public class Event
    {
        public EventType type = EventType.Layout;
        public Vector2 mousePosition;
        public int button;
        public KeyCode keyCode;
        public char character;
        internal string typed;
        public static Event current { get; internal set; } = new Event();
        public void Use() { type = EventType.Used; }
    }
}
