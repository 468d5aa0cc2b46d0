// Stand-in for the Unity engine (UnityEngine), written for this project: Instantiate, cloning a hierarchy with its serialised fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Cloner
    {
        private readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        private readonly List<(Component source, Component clone)> pairs = new List<(Component, Component)>();
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceRoot = original as GameObject ?? ((Component)(Object)original).gameObject;
            var cloner = new Cloner();
            GameObject root = cloner.CloneTree(sourceRoot);
            foreach (var (source, clone) in cloner.pairs)
            {
                clone.CopyFrom(source, cloner);
                if (clone is MonoBehaviour) cloner.CopySerialized(source, clone, typeof(MonoBehaviour));
            }
            root.name = sourceRoot.name + "(Clone)";
            root.transform.position = position ?? sourceRoot.transform.position;
            root.transform.rotation = rotation ?? sourceRoot.transform.rotation;
            // With a parent but no position, the clone keeps the source's world position here.
            // Unity's Instantiate(original, parent) instead keeps its local position under the new
            // parent unless instantiateInWorldSpace is true.
            if (parent != null) root.transform.SetParent(parent, true);
            if (!root.isAsset && !PlayerLoop.building && root.activeInHierarchy) PlayerLoop.Activate(root);
            return (T)cloner.map[original];
        }

        private GameObject CloneTree(GameObject source)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            go.active = source.active;
            if (source.transform is RectTransform) go.AddComponent(typeof(RectTransform));
            map[source] = go;
            map[source.transform] = go.transform;
            pairs.Add((source.transform, go.transform));
            for (int i = 1; i < source.components.Count; i++)
            {
                var sc = source.components[i];
                if (sc.destroyed) continue;
                var c = (Component)Activator.CreateInstance(sc.GetType(), true);
                c.go = go;
                go.components.Add(c);
                if (c is MonoBehaviour mb && !go.isAsset) PlayerLoop.RegisterBehaviour(mb);
                map[sc] = c;
                pairs.Add((sc, c));
            }
            foreach (var child in source.transform.children)
            {
                var cc = CloneTree(child.gameObject);
                cc.transform.LinkParent(go.transform);
            }
            return go;
        }

        internal Object Remap(Object o) => o is null ? null : map.TryGetValue(o, out var m) ? m : o;

        internal void CopySerialized(object source, object target, Type stopAt)
        {
            foreach (var f in SerializedFields(source.GetType(), stopAt))
                f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType));
        }

        private static FieldInfo[] SerializedFields(Type type, Type stopAt)
        {
            if (fieldCache.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    // SerializeReference gets no handling here, unlike Unity, which copies such
                    // fields, interface-typed ones included.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        private static bool IsPlainSerializableClass(Type t) =>
            t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
            && (t.Namespace == null || !t.Namespace.StartsWith("System"));

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var e = t.GetGenericArguments()[0];
                return !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(e);
            }
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            return IsPlainSerializableClass(t);
        }

        private object CopyValue(object value, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type)) return Remap(value as Object);
            if (type == typeof(string)) return value ?? "";
            if (type.IsValueType) return value;
            if (type.IsArray)
            {
                var e = type.GetElementType();
                var src = value as Array;
                var arr = Array.CreateInstance(e, src?.Length ?? 0);
                for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(src.GetValue(i), e), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var e = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                if (value is IList src) foreach (var item in src) list.Add(CopyValue(item, e));
                return list;
            }
            if (typeof(Events.UnityEventBase).IsAssignableFrom(type))
            {
                var ev = (Events.UnityEventBase)Activator.CreateInstance(value?.GetType() ?? type, true);
                if (value != null) ev.CopyPersistentFrom((Events.UnityEventBase)value, this);
                return ev;
            }
            // Nested plain classes are copied to any depth here, while Unity stops serializing
            // them after ten levels.
            var copy = Activator.CreateInstance(value?.GetType() ?? type, true);
            if (value != null) CopySerialized(value, copy, typeof(object));
            return copy;
        }
    }
}
