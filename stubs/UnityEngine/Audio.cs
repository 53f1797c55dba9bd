// Engine stand-in: audio state only (AudioSource, AudioClip, AudioListener); a clip of unknown art lasts one second.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing; float startedAt;
        public bool isPlaying => playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length);
        public void Play() { if (clip == null) return; playing = true; startedAt = Time.realtimeSinceStartup; }
        public void Stop() => playing = false;
        /// <summary>
        /// Nothing is played or created here; Unity spawns a temporary object that plays the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
        internal static void Reset() { volume = 1f; pause = false; }
    }
}
