// Engine stand-in: GuiHost, runs the OnGUI passes of a frame and records what the Repaint pass draws.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public class GuiDraw
    {
        public string Kind; public Rect Rect; public string Text; public string Style;
        public string Font, Image; public float Alpha = 1; // the style's font and background, GUI.color's alpha
        public override string ToString() => Kind + " " + Rect + " \"" + Text + "\" " + Style;
    }

    public static class GuiHost
    {
        public static List<GuiDraw> Drawn = new List<GuiDraw>();
        internal static int fieldIndex, focusedField = -1; // text fields by their order in a pass
        internal static float layoutY;

        public static void Reset()
        {
            Drawn = new List<GuiDraw>(); focusedField = -1;
            GUI.builtinSkin = new GUISkin(); Screen.HostReset();
            Pass(new Event(), null);
        }

        public static void RunPasses(Action invokeAllOnGUI)
        {
            foreach (Event e in Input.events.ToArray()) Pass(e, invokeAllOnGUI);
            Drawn = new List<GuiDraw>();
            Vector3 m = Input.mousePosition;
            Pass(new Event { type = EventType.Repaint, mousePosition = new Vector2(m.x, Screen.height - m.y) }, invokeAllOnGUI);
        }

        static void Pass(Event e, Action invoke)
        {
            Event.current = e; fieldIndex = 0; layoutY = 0;
            GUI.skin = null; GUI.color = Color.white; GUI.contentColor = Color.white;
            invoke?.Invoke();
        }

        internal static void Record(string kind, Rect r, string text, GUIStyle style)
        {
            if (Event.current.type == EventType.Repaint) Drawn.Add(new GuiDraw { Kind = kind, Rect = r, Text = text ?? "", Style = style == null ? "" : style.name,
                Font = style?.font?.name, Image = style?.normal.background?.name, Alpha = GUI.color.a });
        }

        internal static bool Clicked(Rect r)
        {
            Event e = Event.current;
            if (e.type != EventType.MouseDown || !r.Contains(e.mousePosition)) return false;
            e.Use();
            return true;
        }
    }
}
