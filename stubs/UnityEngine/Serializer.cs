// Engine stand-in: what the serializer gives objects (fill of [Serializable] fields) and Instantiate's clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace UnityEngine
{
    internal static partial class World
    {
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        internal static bool IsPlain(Type t) =>
            t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
            && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        static Type ElementOf(Type t) =>
            t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        static IEnumerable<FieldInfo> FieldsOf(Type type, Type stop)
        {
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Inst)) yield return f;
        }
        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        internal static void Fill(object o) => Fill(o, 0);
        static void Fill(object o, int depth)
        {
            // Filling stops once nesting passes depth 7, whereas Unity's serializer goes down to a
            // depth limit of 10.
            if (o == null || depth > 7 || o.GetType().Assembly == engine) return;
            foreach (var f in FieldsOf(o.GetType(), typeof(MonoBehaviour)).Where(IsSerialized))
            {
                Type ft = f.FieldType, et = ElementOf(ft);
                object v = f.GetValue(o);
                if (IsPlain(ft)) { if (v == null) f.SetValue(o, v = New(ft)); Fill(v, depth + 1); }
                else if (et != null && IsPlain(et) && v is IList list)
                    for (int i = 0; i < list.Count; i++) { if (list[i] == null) list[i] = New(et); Fill(list[i], depth + 1); }
            }
        }

        // Field copy for Instantiate: engine types copy all their state, game types their serialized fields.
        internal static void CopyFields(object src, object dst, Func<object, object> map, bool all)
        {
            foreach (var f in FieldsOf(dst.GetType(), typeof(Component)))
            {
                if (f.DeclaringType == typeof(MonoBehaviour) || f.IsStatic || f.IsLiteral) continue;
                if (all || f.DeclaringType.Assembly == engine) { f.SetValue(dst, map(f.GetValue(src))); continue; }
                if (IsSerialized(f) && Serializable(f.FieldType)) f.SetValue(dst, map(f.GetValue(src)));
            }
        }
        static bool Serializable(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsPlain(t)) return true;
            var et = ElementOf(t); return et != null && ElementOf(et) == null && Serializable(et);
        }

        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                // MemberwiseClone makes a shallow copy, so reference fields such as lists stay
                // shared with the original, whereas Unity's Instantiate gives the copy its own
                // serialized data.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.id = Object.NewId(); copy.name = original.name + "(Clone)"; return copy;
            }
            var clones = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            GameObject CloneGo(GameObject s, Transform parent)
            {
                var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, activeFlag = s.activeFlag };
                clones[s] = g; clones[s.transform] = g.transform; pairs.Add((s.transform, g.transform));
                if (parent != null) g.transform.SetParentRaw(parent);
                foreach (var c in s.components.Where(c => !(c is Transform) && !c.destroyed))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    Join(g, n); clones[c] = n; pairs.Add((c, n));
                }
                foreach (Transform ch in s.transform.children.ToList()) if (!ch.destroyed) CloneGo(ch.gameObject, g.transform);
                return g;
            }
            bool wasBuilding = building; building = true;   // no messages until the whole tree is copied
            GameObject root;
            try { root = CloneGo(srcRoot, null); } finally { building = wasBuilding; }
            var made = pairs.Select(p => p.dst).ToList();
            pending.RemoveAll(made.Contains); pendingSet.ExceptWith(made);
            int depth = 0;
            object Map(object v)
            {
                switch (v)
                {
                    case null: return null;
                    case Object o: return clones.TryGetValue(o, out var m) ? m : o;
                    case string _: return v;
                }
                Type t = v.GetType();
                if (t.IsValueType) return v;
                if (v is Array a)
                {
                    var na = Array.CreateInstance(t.GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i)), i);
                    return na;
                }
                if (ElementOf(t) != null) { var nl = (IList)New(t); foreach (var x in (IList)v) nl.Add(Map(x)); return nl; }
                if (IsPlain(t) && depth < 7)
                {
                    var n = New(t); depth++;
                    try { CopyFields(v, n, Map, false); } finally { depth--; }
                    return n;
                }
                return v;
            }
            foreach (var (s, d) in pairs)
            {
                d.CopyFrom(s, Map);
                if (s is Behaviour sb) ((Behaviour)d).enabledFlag = sb.enabledFlag;
            }
            root.name = srcRoot.name + "(Clone)";
            root.transform.localPosition = pos ?? srcRoot.transform.position;
            root.transform.localRotation = rot ?? srcRoot.transform.rotation;
            foreach (var c in made) Fill(c);
            if (building) foreach (var c in made) Defer(c);
            else foreach (var c in made) Awaken(c);
            return (Object)clones[original];
        }
    }
}
