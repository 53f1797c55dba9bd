// Engine stand-in: Host, the frame loop and scene loading that the player program drives.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public static class Host
    {
        public const float FrameStep = 1f / 30f;
        public static List<Exception> Exceptions = new List<Exception>();
        public static string PrefsPath = Environment.GetEnvironmentVariable("UNITY_PREFS_PATH") ?? "PlayerPrefs.txt";
        public static System.IO.TextWriter Out = Console.Out;
        public static bool QuitRequested { get; internal set; }
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int pendingLevel = -1;

        public static void Reset()
        {
            World.Clear(); Physics.Reset(); Time.Reset(); Random.Reset(); PlayerPrefs.Reset(); AudioListener.Reset();
            scenes.Clear(); pendingLevel = -1; QuitRequested = false; Exceptions.Clear();
            Application.loadedLevel = -1; Application.loadedLevelName = "";
            Input.HostReset(); GuiHost.Reset();
        }
        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        public static void LoadFirstScene() => LoadNow(0);
        public static GameObject NewPrefab(string name) => new GameObject(name) { isPrefab = true };
        public static void Fill(object o) => World.Fill(o);
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        static List<MonoBehaviour> Running(bool startedOnly = true) =>
            World.behaviours.Where(m => (m.started || !startedOnly) && Live(m)).ToList();
        static bool Live(MonoBehaviour m) => !m.destroyed && m.awoken && m.isActiveAndEnabled && !m.go.IsAsset;
        static void Send(string message, bool startedOnly = true) { foreach (var m in Running(startedOnly)) if (Live(m)) World.Call(m, message); }

        public static void Frame()
        {
            Time.BeginFrame();
            Input.HostBeginFrame();
            foreach (var m in Running(false)) if (!m.started && Live(m)) { m.started = true; World.Call(m, "Start"); }
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.BeginFixed();
                try { Send("FixedUpdate"); Physics.Step(Time.fixedDeltaTime); }
                finally { Time.EndFixed(); }
            }
            Send("Update");
            NavMeshAgent.StepAll(Time.deltaTime);
            ParticleEmitter.StepAll(Time.deltaTime);
            Coroutine.ResumeAll();
            Send("LateUpdate");
            Animation.AdvanceAll(Time.deltaTime);
            GuiHost.RunPasses(() => Send("OnGUI"));
            World.RunDestroyQueue();
            if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; LoadNow(l); }
            Input.HostEndFrame();
        }

        internal static void LoadNow(int index)
        {
            foreach (var g in World.SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad)) World.DestroyNow(g);
            Application.loadedLevel = index; Application.loadedLevelName = scenes[index].name;
            World.building = true;
            try { scenes[index].build(); }
            catch (Exception e) { World.Report(e); }
            finally { World.FinishBuild(); }
        }
    }
}
