// Engine stand-in: the live world (objects, lifecycle messages, destroy queue, type lookup).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
    internal static partial class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool building;
        internal static readonly List<Component> pending = new List<Component>();
        static readonly HashSet<Component> pendingSet = new HashSet<Component>();
        static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && !g.IsAsset).ToList();

        internal static void Clear()
        {
            // Marks every object and component destroyed without sending OnDisable or OnDestroy,
            // unlike Unity unloading a scene, which sends both.
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); pending.Clear(); pendingSet.Clear(); destroyQueue.Clear();
            Coroutine.running.Clear(); building = false;
        }

        internal static Component Attach(GameObject go, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException("AddComponent: " + type + " is not a component type");
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (t != null && !t.IsAbstract && go.GetComponent(t) == null) Attach(go, t);
            var c = (Component)Activator.CreateInstance(type, true);
            Join(go, c);
            if (building || go.IsAsset) { if (building) Defer(c); else Fill(c); return c; }
            Fill(c); Awaken(c);
            return c;
        }
        internal static void Join(GameObject go, Component c)
        {
            c.go = go; go.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
        }
        internal static void Defer(Component c) { pending.Add(c); pendingSet.Add(c); }

        // End of a scene build: fill, then Awake and OnEnable in creation order.
        internal static void FinishBuild()
        {
            building = false;
            var list = pending.ToList(); pending.Clear();
            foreach (var c in list) Fill(c);
            pendingSet.Clear();
            foreach (var c in list) if (!c.destroyed && !c.go.IsAsset) Awaken(c);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || pendingSet.Contains(c) || mb.destroyed || !mb.go.activeInHierarchy || mb.go.IsAsset) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ChangeActivity(GameObject go, Action change)
        {
            var tree = go.GetComponentsInChildren<MonoBehaviour>(true).Where(m => !pendingSet.Contains(m)).ToList();
            var before = tree.Select(m => m.isActiveAndEnabled).ToList();
            bool wasAsset = go.IsAsset;
            change();
            if (wasAsset || go.IsAsset) return;
            for (int i = 0; i < tree.Count; i++)
            {
                var m = tree[i]; if (m.destroyed) continue;
                if (!m.awoken) { Awaken(m); continue; }
                bool now = m.isActiveAndEnabled;
                if (now && !before[i]) Call(m, "OnEnable");
                else if (!now && before[i]) Call(m, "OnDisable");
            }
        }
        internal static void ChangeEnabled(Behaviour b, bool value, Action set)
        {
            bool was = b.isActiveAndEnabled;
            set();
            if (b is MonoBehaviour m && m.awoken && !pendingSet.Contains(m) && !m.destroyed && !m.go.IsAsset && was != m.isActiveAndEnabled)
                Call(m, value ? "OnEnable" : "OnDisable");
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null || obj.destroyed) return;
            destroyQueue.Add((obj, Time.time + delay));
        }
        internal static void RunDestroyQueue()
        {
            var due = destroyQueue.Where(d => d.due <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.due <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform ch in go.transform.children.ToList()) DestroyNow(ch.gameObject);
                foreach (var c in go.components.ToList()) TearDown(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true; objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                TearDown(c); c.go?.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void TearDown(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && mb.isActiveAndEnabled) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                Coroutine.StopWhere(r => r.owner == mb);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var found)) return found;
            MethodInfo best = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && best == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == args) { best = m; break; }
                    if (n == 0 && best == null) best = m;
                }
            return methods[(type, name, args)] = best;
        }
        // Invokes a message; an exception it throws is reported and swallowed, as the engine does.
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            var m = FindMethod(mb.GetType(), name, hasArg ? 1 : 0);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
                // Any message that returns IEnumerator is started as a coroutine here, Awake
                // included, while Unity runs Start that way but reports an error for a coroutine
                // Awake.
                if (r is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (Exception e) { Report(e); }
            return true;
        }
        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Host.Exceptions.Add(e); Debug.LogException(e);
        }

        internal static Type TypeByName(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            var asms = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : a == typeof(World).Assembly ? 1 : 2);
            foreach (var a in asms)
            {
                Type[] all; try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                t = all.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && (x.Namespace == null || x.Namespace == "UnityEngine"));
                if (t != null) break;
            }
            return types[name] = t;
        }
    }
}
