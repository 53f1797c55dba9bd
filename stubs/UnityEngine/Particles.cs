// Engine stand-in: particles. Legacy ParticleEmitter: emits world-space points (maxEmission a second, or one
// burst when oneShot) that fly with localVelocity for maxEnergy seconds; with a WorldParticleCollider a point
// that enters a collider outside its own object tree dies there and, when sendCollisionMessage, the collider's
// object gets OnParticleCollision(emitter object) and the emitter's object OnParticleCollision(hit object).
// ParticleAnimator.autodestruct removes the object once its emitted points are all gone. ParticleSystem: state only.
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public struct Particle
    {
        public Vector3 position;
        public float energy, size;
        internal Vector3 velocity;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true, oneShot;
        public float maxEnergy = 3f, maxEmission = 10f, maxSize = 1f;
        public Vector3 localVelocity;
        List<Particle> live = new List<Particle>();
        float owed; bool burst, emitted;
        // A copy, as the engine gives; setting it replaces the live points.
        public Particle[] particles { get => live.ToArray(); set => live = new List<Particle>(value ?? new Particle[0]); }

        internal static void StepAll(float dt)
        {
            var all = World.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<ParticleEmitter>()).ToList();
            if (all.Count == 0) return;
            var colliders = World.SceneObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).Select(c => (c, b: c.bounds)).ToList();
            foreach (var e in all) if (!e.destroyed && e.go.activeInHierarchy) e.Step(dt, colliders);
        }

        void Step(float dt, List<(Collider c, Bounds b)> colliders)
        {
            int n = 0;
            if (emit && (!oneShot || !burst)) { owed += oneShot ? maxEmission : maxEmission * dt; n = (int)owed; owed -= n; burst = true; }
            for (int i = 0; i < n; i++)
                live.Add(new Particle { position = transform.position, velocity = transform.rotation * localVelocity, energy = maxEnergy, size = maxSize });
            emitted |= n > 0;
            var wpc = go.GetComponent<WorldParticleCollider>();
            var hits = new List<GameObject>();
            for (int i = live.Count - 1; i >= 0; i--)
            {
                Particle p = live[i];
                p.position += p.velocity * dt; p.energy -= dt;
                if (p.energy <= 0f) { live.RemoveAt(i); continue; }
                live[i] = p;
                if (wpc == null) continue;
                foreach (var (c, b) in colliders)
                {
                    if (!c.Live || c.transform.root == transform.root || !new Bounds(p.position, Vector3.zero).Intersects(b)) continue;
                    live.RemoveAt(i);
                    if (wpc.sendCollisionMessage && !hits.Contains(c.gameObject)) hits.Add(c.gameObject);
                    break;
                }
            }
            foreach (var hit in hits)
            {
                Send(hit, go);
                Send(go, hit);
            }
            var anim = go.GetComponent<ParticleAnimator>();
            if (anim != null && anim.autodestruct && emitted && live.Count == 0 && (oneShot || !emit)) World.Destroy(go, 0f);
        }
        static void Send(GameObject to, GameObject arg)
        {
            if (to.destroyed || !to.activeInHierarchy) return;
            foreach (var m in to.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed && m.awoken) World.Call(m, "OnParticleCollision", arg, true);
        }
    }

    public class WorldParticleCollider : Component
    {
        public bool sendCollisionMessage;
    }

    public class ParticleAnimator : Component
    {
        public bool autodestruct;
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public float startLifetime = 5f;
        public bool isPlaying => playing;
        public void Play(bool withChildren = true) { foreach (var p in Tree(withChildren)) p.playing = true; }
        public void Stop(bool withChildren = true) { foreach (var p in Tree(withChildren)) p.playing = false; }
        ParticleSystem[] Tree(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}
