// Engine stand-in: GUI, GUILayout and GUIUtility (immediate-mode controls: a click in the input pass, a record in Repaint).
using System;
using System.Globalization;
namespace UnityEngine
{
    public static class GUI
    {
        internal static GUISkin builtinSkin = new GUISkin();
        static GUISkin current;
        public static GUISkin skin { get => current ?? builtinSkin; set => current = value; }
        public static Color color = Color.white, contentColor = Color.white;

        public static void Label(Rect r, string text) => Label(r, text, skin.label);
        public static void Label(Rect r, string text, GUIStyle style) => GuiHost.Record("Label", r, text, style);
        public static void Label(Rect r, GUIContent content) => Label(r, content.text, skin.label);
        public static void Box(Rect r, string text) => Box(r, text, skin.box);
        public static void Box(Rect r, string text, GUIStyle style) => GuiHost.Record("Box", r, text, style);
        public static bool Button(Rect r, string text) => Button(r, text, skin.button);
        public static bool Button(Rect r, string text, GUIStyle style)
        {
            GuiHost.Record("Button", r, text, style);
            return GuiHost.Clicked(r);
        }

        public static void DrawTexture(Rect r, Texture image) => DrawTexture(r, image, ScaleMode.StretchToFill, true);
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
            if (image != null) GuiHost.Record("DrawTexture", r, image.name, null);
        }
        /// <summary>
        /// The texture coordinates are dropped and the whole image is recorded, where Unity draws
        /// only that part.
        /// </summary>
        public static void DrawTextureWithTexCoords(Rect r, Texture image, Rect texCoords, bool alphaBlend) => DrawTexture(r, image);

        public static string TextField(Rect r, string text, int maxLength) => Field("TextField", r, text, maxLength, null);
        public static string PasswordField(Rect r, string password, char maskChar, int maxLength) => Field("PasswordField", r, password, maxLength, maskChar);
        // Focus: the last text field clicked, else the first one drawn; typed text reaches it in the input pass.
        static string Field(string kind, Rect r, string text, int maxLength, char? mask)
        {
            int i = GuiHost.fieldIndex++;
            Event e = Event.current;
            if (GuiHost.Clicked(r)) GuiHost.focusedField = i;
            else if (e.type == EventType.KeyDown && e.typed != null && i == Math.Max(GuiHost.focusedField, 0))
            {
                foreach (char c in e.typed)
                    if (c == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
                    else if (text.Length < maxLength) text += c;
                e.Use();
            }
            GuiHost.Record(kind, r, mask == null ? text : new string(mask.Value, text.Length), skin.textField);
            return text;
        }

        public static float HorizontalSlider(Rect r, float value, float leftValue, float rightValue) => Slider(r, value, leftValue, rightValue, true);
        public static float VerticalSlider(Rect r, float value, float topValue, float bottomValue) => Slider(r, value, topValue, bottomValue, false);
        static float Slider(Rect r, float value, float start, float end, bool horizontal)
        {
            Vector2 p = Event.current.mousePosition;
            if (GuiHost.Clicked(r))
                value = start + (end - start) * (horizontal ? (p.x - r.x) / r.width : (p.y - r.y) / r.height);
            GuiHost.Record("Slider", r, value.ToString("0.###", CultureInfo.InvariantCulture), horizontal ? skin.horizontalSlider : skin.verticalSlider);
            return value;
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text)
        {
            // Each button gets a fixed 100 by 20 rectangle stacked downward, while Unity sizes it
            // from its text and style.
            Rect r = new Rect(0, GuiHost.layoutY, 100, 20);
            GuiHost.layoutY += 20;
            return GUI.Button(r, text);
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// The GUI matrix is left unrotated here; Unity rotates the controls drawn after it.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }
}
