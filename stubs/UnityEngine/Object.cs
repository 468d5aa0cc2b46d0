// Stand-in for the Unity engine (UnityEngine), written for this project: objects, components and their life cycle.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => Cloner.Instantiate(original, null, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Cloner.Instantiate(original, null, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Cloner.Instantiate(original, parent, position, rotation);

        public static void Destroy(Object obj) => PlayerLoop.Destroy(obj, 0);

        public static void Destroy(Object obj, float t) => PlayerLoop.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The root of the hierarchy is marked, so a call on a child keeps its whole root tree;
            // Unity only honours this on root objects and warns otherwise.
            if (go != null) go.transform.root.gameObject.persistent = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;
        internal bool persistent;
        internal long order;

        public int layer;
        public string tag = "Untagged";

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            PlayerLoop.Register(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                // A RectTransform takes the place of the plain Transform, as in the engine.
                var rect = new RectTransform();
                rect.go = this;
                rect.TakeOver(transform);
                components[0] = rect;
                transform = rect;
                return rect;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !isAsset)
            {
                PlayerLoop.RegisterBehaviour(mb);
                if (!PlayerLoop.building && activeInHierarchy) PlayerLoop.Wake(mb);
            }
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy && !isAsset) return default;
            foreach (var go in transform.ActiveTree())
            {
                var t = go.GetComponent<T>();
                if (t != null) return t;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            if (!activeInHierarchy && !isAsset) return list.ToArray();
            foreach (var go in transform.ActiveTree())
                foreach (var c in go.components)
                    if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // Parents are searched whether they are active or not, whereas Unity's default form
            // skips components on inactive objects.
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (was == now || isAsset || PlayerLoop.building) return;
            if (now) PlayerLoop.Activate(this);
            else PlayerLoop.Deactivate(this);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();

        /// <summary>Copies the engine state of a component of the same kind when a hierarchy is cloned.</summary>
        internal virtual void CopyFrom(Component source, Cloner cloner) { }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                OnEnabledChanged();
            }
        }

        internal virtual void OnEnabledChanged() { }

        internal override void CopyFrom(Component source, Cloner cloner) => isEnabled = ((Behaviour)source).isEnabled;
    }

    public class Transform : Component
    {
        private Vector3 localPos;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 localScl = Vector3.one;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        /// <summary>
        /// Scales multiply axis by axis and ignore rotation, so under a rotated parent the result
        /// differs from Unity's lossyScale.
        /// </summary>
        public Vector3 lossyScale => parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 TransformPoint(Vector3 local) => position + rotation * Vector3.Scale(lossyScale, local);

        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (world - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(ps.x == 0 ? 0 : worldScale.x / ps.x, ps.y == 0 ? 0 : worldScale.y / ps.y, ps.z == 0 ? 0 : worldScale.z / ps.z);
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive && !gameObject.isAsset && !PlayerLoop.building)
            {
                if (nowActive) PlayerLoop.Activate(gameObject);
                else PlayerLoop.Deactivate(gameObject);
            }
        }

        /// <summary>This object and its descendants whose own active flag is set, parents first.</summary>
        internal IEnumerable<GameObject> ActiveTree()
        {
            yield return gameObject;
            foreach (var child in children.ToArray())
                if (child.gameObject.active)
                    foreach (var go in child.ActiveTree()) yield return go;
        }

        /// <summary>This object and all its descendants, parents first.</summary>
        internal IEnumerable<GameObject> Tree()
        {
            yield return gameObject;
            foreach (var child in children.ToArray())
                foreach (var go in child.Tree()) yield return go;
        }

        /// <summary>Links a freshly cloned child under its cloned parent, before anything wakes.</summary>
        internal void LinkParent(Transform p)
        {
            parentTransform = p;
            p.children.Add(this);
        }

        internal void TakeOver(Transform old)
        {
            localPos = old.localPos;
            localRot = old.localRot;
            localScl = old.localScl;
            parentTransform = old.parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (var c in children) c.parentTransform = this;
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            var s = (Transform)source;
            localPos = s.localPos;
            localRot = s.localRot;
            localScl = s.localScl;
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Reads and writes the local position directly; Unity measures anchoredPosition from the
        /// anchors' reference point instead.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableCalled;
        internal long order;

        private static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Finds a method by name on the class or its bases, private ones included.</summary>
        internal static MethodInfo FindMethod(Type type, string methodName, int parameterCount = 0)
        {
            var key = (type, methodName + "/" + parameterCount);
            if (methodCache.TryGetValue(key, out var cached)) return cached;
            MethodInfo found = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == methodName && m.GetParameters().Length == parameterCount) { found = m; break; }
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Sends a message by name, as the engine does for its callbacks and animation events.</summary>
        internal bool SendMessageByName(string methodName, params object[] args)
        {
            var m = FindMethod(GetType(), methodName, args.Length);
            if (m == null) return false;
            PlayerLoop.Guard(() => m.Invoke(this, args.Length == 0 ? null : args));
            return true;
        }

        internal override void OnEnabledChanged()
        {
            if (!awoken || !gameObject.activeInHierarchy) return;
            if (enabled) PlayerLoop.CallEnable(this);
            else PlayerLoop.CallDisable(this);
        }

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);

        public void StopAllCoroutines() => PlayerLoop.StopCoroutines(this);

        public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time);

        public void CancelInvoke() => PlayerLoop.CancelInvokes(this);

        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs here; Unity's CreateInstance also calls Awake and OnEnable on
        /// the new object.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public sealed class Coroutine
    {
        internal Coroutine() { }
    }
}
