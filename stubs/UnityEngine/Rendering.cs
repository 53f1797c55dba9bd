// Engine stand-in: rendering and cameras, state only (nothing is drawn); WorldToScreenPoint is a plain perspective projection.
using System;
using System.Linq;
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time = 5f; }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        float aspectSet = -1f;
        public float aspect { get => aspectSet > 0f ? aspectSet : (float)Screen.width / Screen.height; set => aspectSet = value; }
        public static Camera main => World.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => !c.destroyed && c.enabled);
        public static Camera mainCamera => main;
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = Math.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
            float nx = v.x / (z * t * aspect), ny = v.y / (z * t);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, v.z);
        }
    }

    public static class RenderSettings { public static bool fog; }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 dest; bool hasDest;
        public float speed = 3.5f;
        public Vector3 destination { get => hasDest ? dest : transform.position; set { dest = value; hasDest = true; } }
        /// <summary>
        /// Each agent walks a straight line at constant speed toward its destination and snaps to
        /// face its flat heading at once, ignoring obstacles; Unity's agent follows a NavMesh path
        /// using acceleration and angularSpeed.
        /// </summary>
        internal static void StepAll(float dt)
        {
            foreach (var a in World.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<NavMeshAgent>()).ToList())
            {
                if (a.destroyed || !a.enabled || !a.hasDest) continue;
                Vector3 from = a.transform.position, to = Vector3.MoveTowards(from, a.dest, a.speed * dt);
                a.transform.position = to;
                Vector3 flat = new Vector3(to.x - from.x, 0f, to.z - from.z);
                if (flat.sqrMagnitude > 1e-8f) a.transform.rotation = Quaternion.LookRotation(flat);
            }
        }
    }
}
