// Engine stand-in: GUISkin, the built-in styles plus customStyles looked up by name.
using System;
namespace UnityEngine
{
    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle box = Named("box"), button = Named("button"), label = Named("label"), textField = Named("textfield"),
            horizontalSlider = Named("horizontalslider"), verticalSlider = Named("verticalslider");
        public GUIStyle[] customStyles = new GUIStyle[0];
        static GUIStyle Named(string n) => new GUIStyle { name = n };

        public GUIStyle FindStyle(string styleName)
        {
            foreach (GUIStyle s in new[] { box, button, label, textField, horizontalSlider, verticalSlider })
                if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            if (customStyles != null)
                foreach (GUIStyle s in customStyles)
                    if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            return null;
        }
        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle s = FindStyle(styleName);
            if (s == null) Debug.Log("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return s ?? GUIStyle.none;
        }
    }
}
