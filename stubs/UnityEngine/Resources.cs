// Engine stand-in: Resources.Load reading Resources/<name>.xml or .txt beside the game assembly, and TextAsset.
using System;
using System.IO;
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            // Types unable to hold a TextAsset give null here; Unity also loads prefabs and
            // textures.
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (var ext in new[] { ".xml", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }
    }
}
