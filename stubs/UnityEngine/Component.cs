// Engine stand-in: Component, Behaviour and the Unity 4 component shortcuts.
using System;
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(string type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string method) => go.SendMessage(method);

        public Rigidbody rigidbody => go.rigidbody;
        public Collider collider => go.collider;
        public Renderer renderer => go.renderer;
        public Camera camera => go.camera;
        public Animation animation => go.animation;
        public AudioSource audio => go.audio;
        public ParticleEmitter particleEmitter => go.particleEmitter;

        // Engine components copy their whole state on Instantiate; game scripts copy their serialized fields.
        internal virtual void CopyFrom(Component src, Func<object, object> map) => World.CopyFields(src, this, map, GetType().Assembly == typeof(Component).Assembly);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled { get => enabledFlag; set { if (enabledFlag != value) World.ChangeEnabled(this, value, () => enabledFlag = value); } }
        internal bool isActiveAndEnabled => enabledFlag && go != null && go.activeInHierarchy;
    }
}
