// Engine stand-in: particles, state only (legacy ParticleEmitter and Particle, ParticleSystem).
namespace UnityEngine
{
    public struct Particle
    {
        public Vector3 position;
        public float energy, size;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float maxEnergy = 3f;
        public Vector3 localVelocity;
        public Particle[] particles = new Particle[0];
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
