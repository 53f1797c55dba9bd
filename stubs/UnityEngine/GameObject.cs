// Engine stand-in: GameObject (components, activity, tags, finding, messages).
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true, keepOnLoad, isPrefab;
        Transform tf;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { this.name = name; World.objects.Add(this); tf = (Transform)World.Attach(this, typeof(Transform)); }

        public Transform transform => tf;
        public GameObject gameObject => this;
        internal bool IsAsset { get { for (Transform t = tf; t != null; t = t.parent) if (t.gameObject.isPrefab) return true; return false; } }
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && (tf.parent == null || tf.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value) { if (activeFlag != value) World.ChangeActivity(this, () => activeFlag = value); }

        public Component AddComponent(Type type) => World.Attach(this, type);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(string className) => AddComponent(World.TypeByName(className) ?? throw new ArgumentException("AddComponent: no type " + className));

        IEnumerable<Component> Live => components.Where(c => !c.destroyed);
        public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type) { var t = World.TypeByName(type); return t == null ? null : GetComponent(t); }
        public T[] GetComponents<T>() => Typed<T>(typeof(T), Live.Where(typeof(T).IsInstanceOfType));
        public Component GetComponentInChildren(Type type) => InChildren(type, false).FirstOrDefault();
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Typed<T>(typeof(T), InChildren(typeof(T), includeInactive));
        IEnumerable<Component> InChildren(Type type, bool inactive)
        {
            if (!inactive && !activeInHierarchy) yield break;
            foreach (var c in Live) if (type.IsInstanceOfType(c)) yield return c;
            foreach (Transform ch in tf.children.ToList())
                foreach (var c in ch.gameObject.InChildren(type, inactive)) yield return c;
        }
        static T[] Typed<T>(Type type, IEnumerable<Component> items)
        {
            var list = items.ToList(); var arr = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
            return (T[])(object)arr;
        }

        public void SendMessage(string method)
        {
            bool any = false;
            if (activeInHierarchy) foreach (var c in Live.ToList()) if (c is MonoBehaviour mb) any |= World.Call(mb, method);
            if (!any) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                bool rooted = name.StartsWith("/"); string[] parts = name.Trim('/').Split('/');
                foreach (var go in World.SceneObjects())
                    if (go.tf.parent == null && go.name == parts[0] && go.activeInHierarchy)
                    {
                        var t = parts.Length == 1 ? go.tf : go.tf.Find(string.Join("/", parts.Skip(1)));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                if (rooted) return null;
                foreach (var go in World.SceneObjects())
                    if (go.name == parts[0] && go.activeInHierarchy)
                    {
                        var t = go.tf.Find(string.Join("/", parts.Skip(1)));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return World.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// A tag that was never defined just gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => World.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
    }
}
