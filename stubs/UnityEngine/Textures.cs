// Engine stand-in: art assets as plain state (Texture, Texture2D, RenderTexture, Font, Shader, Material, Mesh, ScaleMode).
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class RenderTexture : Texture { }
    public class Font : Object { }
    public class Shader : Object { }
    public class Mesh : Object { }
    public class Material : Object
    {
        /// <summary>
        /// The shader and every Set value are discarded; Unity's Material keeps them.
        /// </summary>
        public Material(Shader shader) { }
        public void SetFloat(string name, float value) { }
        public void SetVector(string name, Vector4 value) { }
        public void SetColor(string name, Color value) { }
        public void SetMatrix(string name, Matrix4x4 value) { }
    }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
}
