// Engine stand-in: MonoBehaviour and coroutines (yield null, WaitForSeconds, WWW, Coroutine, nested IEnumerator).
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        /// <summary>
        /// Starts and steps the routine even when the object is inactive; Unity refuses to start a
        /// coroutine on an inactive object and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal MonoBehaviour owner; IEnumerator routine;
        internal bool done; int steppedFrame; float resumeAt; Coroutine waitingFor;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (routine == null) { c.done = true; return c; }
            running.Add(c); c.Step(); return c;
        }
        internal static void StopWhere(Predicate<Coroutine> p) { foreach (var c in running.ToArray()) if (p(c)) { c.done = true; running.Remove(c); } }

        void Step()
        {
            steppedFrame = Time.frameCount; waitingFor = null; resumeAt = 0f;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { World.Report(e); more = false; }
            if (!more)
            {
                done = true; running.Remove(this);
                foreach (var w in running.ToArray()) if (w.waitingFor == this && w.steppedFrame < Time.frameCount) w.Step();
                return;
            }
            switch (routine.Current)
            {
                case WaitForSeconds w: resumeAt = Time.time + w.seconds; break;
                case Coroutine c: waitingFor = c; break;
                case IEnumerator e: waitingFor = Start(owner, e); break;
            }
        }

        internal static void ResumeAll()
        {
            foreach (var c in running.ToArray())
            {
                if (c.done || !running.Contains(c)) continue;
                if (c.owner.destroyed || c.owner.go == null || !c.owner.go.activeInHierarchy) { c.done = true; running.Remove(c); continue; }
                if (c.steppedFrame >= Time.frameCount || Time.time < c.resumeAt || (c.waitingFor != null && !c.waitingFor.done)) continue;
                c.Step();
            }
        }
    }
}
