// Engine stand-in: legacy Animation (any clip name gives a one-second state), AnimationCurve, Keyframe.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationState
    {
        internal Animation owner;
        internal bool enabled;
        public float time, speed = 1f;
        public int layer;
        public WrapMode wrapMode;
        /// <summary>
        /// Every state lasts one second here; Unity takes the length from the clip's own duration.
        /// </summary>
        public float length => 1f;
        internal void Advance(float dt)
        {
            if (!enabled) return;
            time += dt * speed;
            switch (wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode)
            {
                case WrapMode.Loop: case WrapMode.PingPong: if (time >= length) time %= length; break;
                case WrapMode.ClampForever: if (time > length) time = length; break;
                default: if (time >= length) { enabled = false; time = 0f; } break;
            }
        }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;
        /// <summary>
        /// Any name, known or not, gets a fresh state here; Unity gives null for a name that has no
        /// clip.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                if (name == null) return null;
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { owner = this };
                return s;
            }
        }
        public bool IsPlaying(string name) => states.TryGetValue(name ?? "", out var s) && s.enabled;
        public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
        {
            var s = this[name]; if (s == null) return false;
            foreach (var o in states.Values) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0f; }
            s.enabled = true; return true;
        }
        /// <summary>
        /// The fade length is ignored and the clip switches at once, where Unity fades over
        /// fadeLength.
        /// </summary>
        public void CrossFade(string name, float fadeLength = 0.3f) => Play(name);
        public void Blend(string name, float targetWeight = 1f, float fadeLength = 0.3f)
        {
            var s = this[name]; if (s != null && targetWeight > 0f) s.enabled = true;
        }
        public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0f; } }
        public void Rewind(string name) { if (states.TryGetValue(name ?? "", out var s)) s.time = 0f; }
        public void SyncLayer(int layer) { }

        internal static void AdvanceAll(float dt)
        {
            foreach (var a in World.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animation>()).ToList())
                if (a.enabled && !a.destroyed) foreach (var s in a.states.Values.ToList()) s.Advance(dt);
        }
        internal override void CopyFrom(Component src, Func<object, object> map)
        {
            var a = (Animation)src; wrapMode = a.wrapMode; enabledFlag = a.enabledFlag;
            states = a.states.ToDictionary(kv => kv.Key, kv => new AnimationState { owner = this, enabled = kv.Value.enabled, time = kv.Value.time, speed = kv.Value.speed, layer = kv.Value.layer, wrapMode = kv.Value.wrapMode });
        }
    }

    public class AnimationClip : Object { }

    [Serializable]
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] keyframes;
        public AnimationCurve() : this(new Keyframe[0]) { }
        public AnimationCurve(params Keyframe[] keys) { keyframes = (keys ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
        public int length => keyframes.Length;
        public Keyframe this[int index] => keyframes[index];
        /// <summary>
        /// Interpolation between keys is straight-line here; Unity evaluates a curve shaped by each
        /// key's tangents.
        /// </summary>
        public float Evaluate(float t)
        {
            if (keyframes.Length == 0) return 0f;
            if (t <= keyframes[0].time) return keyframes[0].value;
            for (int i = 1; i < keyframes.Length; i++)
                if (t <= keyframes[i].time)
                {
                    Keyframe a = keyframes[i - 1], b = keyframes[i];
                    float span = b.time - a.time; return span <= 0f ? b.value : a.value + (b.value - a.value) * (t - a.time) / span;
                }
            return keyframes[keyframes.Length - 1].value;
        }
    }
}
