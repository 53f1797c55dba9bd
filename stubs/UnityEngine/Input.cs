// Engine stand-in: Input, set by the host for the next frame (keys, mouse clicks, axes, typed text, swipes).
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>(); // frames left, this one included
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Vector2> clicks = new List<Vector2>();
        static readonly List<(KeyCode key, int frames)> keys = new List<(KeyCode, int)>();
        static readonly List<Touch> swipes = new List<Touch>();
        static string typed = "";
        static bool reset;
        internal static readonly List<Event> events = new List<Event>(); // this frame's GUI input passes

        /// <summary>
        /// Changes only when a click is fed in, and keeps that point afterward; Unity's
        /// mousePosition follows the pointer every frame.
        /// </summary>
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Always zero here, unlike Unity, which reports the device accelerometer.
        /// </summary>
        public static Vector3 acceleration => Vector3.zero;
        public static Touch[] touches { get; private set; } = new Touch[0];

        public static void HostReset()
        {
            held.Clear(); down.Clear(); up.Clear(); axes.Clear(); clicks.Clear(); keys.Clear(); events.Clear(); swipes.Clear();
            touches = new Touch[0]; typed = ""; reset = false; mousePosition = Vector3.zero;
        }
        public static void HostClick(float x, float y) => clicks.Add(new Vector2(x, y));
        public static void HostKey(KeyCode k, int frames = 1) => keys.Add((k, Math.Max(frames, 1)));
        public static void HostAxis(string name, float value) => axes[name] = value;
        public static void HostType(string text) => typed += text;
        // One moving touch for the next frame.
        public static void HostSwipe(float dx, float dy) => swipes.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(dx, dy) });

        public static void HostBeginFrame()
        {
            down.Clear(); up.Clear(); events.Clear(); reset = false;
            foreach (KeyCode k in held.Where(p => p.Value <= 0).Select(p => p.Key).ToList()) { held.Remove(k); up.Add(k); }
            foreach (Vector2 c in clicks)
            {
                Press(KeyCode.Mouse0, 1);
                mousePosition = new Vector3(c.x, Screen.height - c.y, 0f);
                events.Add(new Event { type = EventType.MouseDown, mousePosition = c });
            }
            foreach (var k in keys) { Press(k.key, k.frames); events.Add(new Event { type = EventType.KeyDown, keyCode = k.key }); }
            if (typed.Length > 0) events.Add(new Event { type = EventType.KeyDown, character = typed[0], typed = typed });
            touches = swipes.ToArray();
            clicks.Clear(); keys.Clear(); swipes.Clear(); typed = "";
        }
        public static void HostEndFrame() { foreach (KeyCode k in held.Keys.ToList()) held[k]--; }
        static void Press(KeyCode k, int frames) { down.Add(k); held[k] = Math.Max(frames, held.TryGetValue(k, out int n) ? n : 0); }

        // ResetInputAxes: axes and keyboard keys read as released for the rest of this frame (mouse buttons stay).
        public static void ResetInputAxes() { reset = true; }
        static bool Off(KeyCode k) => reset && k < KeyCode.Mouse0;

        public static bool GetKey(KeyCode k) => !Off(k) && held.ContainsKey(k);
        public static bool GetKeyDown(KeyCode k) => !Off(k) && down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => !Off(k) && up.Contains(k);
        public static bool GetKey(string name) => GetKey(KeyOf(name));
        public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonDown(int b) => GetKeyDown(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonUp(int b) => GetKeyUp(KeyCode.Mouse0 + b);
        public static bool anyKeyDown => down.Any(k => !Off(k));

        /// <summary>
        /// No smoothing: the raw value comes back, unlike Unity's GetAxis, which eases keyboard
        /// axes toward their target by the axis's sensitivity and gravity.
        /// </summary>
        public static float GetAxis(string name) => GetAxisRaw(name);
        public static float GetAxisRaw(string name)
        {
            if (reset) return 0f;
            if (axes.TryGetValue(name, out float v) && v != 0f) return v;
            switch (name)
            {
                case "Horizontal": return Pair(KeyCode.RightArrow, KeyCode.D) - Pair(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Pair(KeyCode.UpArrow, KeyCode.W) - Pair(KeyCode.DownArrow, KeyCode.S);
                // An axis name not listed gives 0 in this stub, where Unity throws
                // ArgumentException for an axis that is not set up.
                default: return 0f;
            }
        }
        static float Pair(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1f : 0f;
        public static bool GetButton(string name)
        {
            switch (name)
            {
                case "Fire1": return GetKey(KeyCode.LeftControl) || GetMouseButton(0);
                case "Fire2": return GetKey(KeyCode.LeftAlt) || GetMouseButton(1);
                case "Jump": return GetKey(KeyCode.Space);
                // An unknown button name falls back to the axis of that name and so reads false,
                // where Unity throws ArgumentException.
                default: return GetAxisRaw(name) != 0f;
            }
        }

        static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>
        {
            ["backspace"] = KeyCode.Backspace, ["tab"] = KeyCode.Tab, ["return"] = KeyCode.Return, ["escape"] = KeyCode.Escape,
            ["space"] = KeyCode.Space, ["delete"] = KeyCode.Delete, ["enter"] = KeyCode.KeypadEnter,
            ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow, ["right"] = KeyCode.RightArrow, ["left"] = KeyCode.LeftArrow,
            ["insert"] = KeyCode.Insert, ["home"] = KeyCode.Home, ["end"] = KeyCode.End, ["page up"] = KeyCode.PageUp, ["page down"] = KeyCode.PageDown,
            ["right shift"] = KeyCode.RightShift, ["left shift"] = KeyCode.LeftShift, ["right ctrl"] = KeyCode.RightControl,
            ["left ctrl"] = KeyCode.LeftControl, ["right alt"] = KeyCode.RightAlt, ["left alt"] = KeyCode.LeftAlt,
            ["mouse 0"] = KeyCode.Mouse0, ["mouse 1"] = KeyCode.Mouse1, ["mouse 2"] = KeyCode.Mouse2,
        };
        static KeyCode KeyOf(string name)
        {
            if (names.TryGetValue(name, out KeyCode k)) return k;
            if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return KeyCode.A + (name[0] - 'a');
            if (name.Length == 1 && name[0] >= '0' && name[0] <= '9') return KeyCode.Alpha0 + (name[0] - '0');
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
