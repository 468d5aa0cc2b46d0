// Stand-in for the Unity engine (UnityEngine), written for this project: the player loop that runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// What the engine's player does between frames: wakes objects, calls Start and Update, resumes
    /// coroutines and invokes, plays animators and tweens, moves bodies, sends trigger messages,
    /// destroys objects and loads scenes. The start (host/) drives it one frame at a time.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>Real seconds a frame lasts.</summary>
        public const float Step = 0.02f;

        /// <summary>While set, new GameObjects are assets (prefabs): outside every scene, never woken or updated.</summary>
        public static bool AssetMode;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Exceptions thrown by the game's callbacks; the engine logs them and goes on, as the engine does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static bool building;
        internal static double time;
        internal static long frame;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<(MonoBehaviour owner, string method, double due, long frame)> invokes = new List<(MonoBehaviour, string, double, long)>();
        private static readonly List<(Object target, double due)> pendingDestroys = new List<(Object, double)>();
        private static long nextOrder;
        private static int pendingScene = -1;

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public long resumeFrame;
            public bool done;
        }

        /// <summary>Every live scene object, in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects => objects.Where(o => !o.destroyed);

        internal static void Register(GameObject go)
        {
            go.order = nextOrder++;
            if (AssetMode) go.isAsset = true;
            else objects.Add(go);
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            mb.order = nextOrder++;
            behaviours.Add(mb);
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
        }

        private static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        private static void Call(MonoBehaviour mb, string message)
        {
            var m = MonoBehaviour.FindMethod(mb.GetType(), message);
            if (m != null) Guard(() => m.Invoke(mb, null));
        }

        #region 唤醒与激活
        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy) CallEnable(mb);
        }

        internal static void CallEnable(MonoBehaviour mb)
        {
            mb.enableCalled = true;
            Call(mb, "OnEnable");
        }

        internal static void CallDisable(MonoBehaviour mb)
        {
            if (!mb.enableCalled) return;
            mb.enableCalled = false;
            Call(mb, "OnDisable");
        }

        /// <summary>Wakes the components of one object that has just become active.</summary>
        private static void WakeObject(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy || go.destroyed) return;
                if (c is Animator a) a.Rebind();
                else if (c is MonoBehaviour mb) Wake(mb);
            }
        }

        internal static void Activate(GameObject root)
        {
            foreach (var go in root.transform.ActiveTree().ToList()) WakeObject(go);
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (var go in root.transform.ActiveTree().ToList())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb)
                    {
                        if (mb.enabled) CallDisable(mb);
                        StopCoroutines(mb);
                    }
        }
        #endregion

        #region 协程与延时调用
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        private static void Advance(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (!more || r.done)
            {
                r.done = true;
                return;
            }
            r.resumeFrame = frame + 1;
            // Any yielded value other than WaitForSeconds resumes the coroutine on the next frame.
            // This includes a nested IEnumerator, a Coroutine or another yield instruction. Unity
            // would instead run a yielded IEnumerator as a nested coroutine and wait for it to
            // finish.
            r.resumeAt = r.body.Current is WaitForSeconds w ? time + w.seconds : time;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var r in routines)
                if (r.owner == (object)owner) r.done = true;
        }

        private static void RunCoroutines()
        {
            foreach (var r in routines.ToArray())
            {
                if (r.done) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
                if (frame >= r.resumeFrame && time + 1e-6 >= r.resumeAt) Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, time + delay, frame + 1));

        internal static void CancelInvokes(MonoBehaviour owner) => invokes.RemoveAll(i => i.owner == (object)owner);

        private static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (frame < i.frame || time + 1e-6 < i.due) continue;
                invokes.Remove(i);
                if (!i.owner.destroyed) i.owner.SendMessageByName(i.method);
            }
        }
        #endregion

        #region 销毁
        internal static void Destroy(Object target, float delay)
        {
            if (target is null) return;
            pendingDestroys.Add((target, time + delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (target is null || target.destroyed) return;
            if (target is GameObject go)
            {
                // No OnDestroy message is ever sent here, for a whole object or for a single
                // component. Only OnDisable runs, whereas Unity also calls OnDestroy on behaviours
                // of objects that were active.
                if (go.activeInHierarchy) Deactivate(go);
                foreach (var g in go.transform.Tree().ToList())
                {
                    g.destroyed = true;
                    foreach (var c in g.components)
                    {
                        c.destroyed = true;
                        if (c is MonoBehaviour mb) { StopCoroutines(mb); CancelInvokes(mb); }
                    }
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (target is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    // Unity would follow this OnDisable with OnDestroy. Nothing in this stub calls
                    // OnDestroy.
                    CallDisable(mb);
                    StopCoroutines(mb);
                    CancelInvokes(mb);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else target.destroyed = true;
        }

        private static void RunDestroys()
        {
            foreach (var d in pendingDestroys.ToArray())
            {
                if (time + 1e-6 < d.due) continue;
                pendingDestroys.Remove(d);
                DestroyNow(d.target);
            }
        }
        #endregion

        #region 场景
        internal static void RequestScene(int buildIndex) => pendingScene = buildIndex;

        /// <summary>Loads a scene at once: destroys every object not kept by DontDestroyOnLoad and runs the scene's builder.</summary>
        public static void LoadSceneNow(int buildIndex)
        {
            pendingScene = -1;
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            pendingDestroys.RemoveAll(d => d.target.destroyed);
            SceneManager.activeIndex = buildIndex;
            long first = nextOrder;
            building = true;
            try { Guard(SceneManager.scenes[buildIndex].build); }
            finally { building = false; }
            foreach (var go in objects.ToArray())
                if (go.order >= first && !go.destroyed && go.activeInHierarchy) WakeObject(go);
            SceneManager.RaiseLoaded();
        }
        #endregion

        /// <summary>Runs one frame of Step real seconds.</summary>
        public static void Frame()
        {
            // Every frame counts as exactly Step seconds, scaled by timeScale. Unity measures the
            // real time the frame took.
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            frame++;

            if (Input.GetMouseButtonDown(0)) MouseDown();

            // Objects that a Start activates or creates start in the same pass.
            for (int pass = 0; pass < 10; pass++)
            {
                var starting = behaviours.Where(mb => !mb.destroyed && mb.awoken && !mb.started && mb.enabled && mb.gameObject.activeInHierarchy).ToArray();
                if (starting.Length == 0) break;
                foreach (var mb in starting)
                {
                    if (mb.destroyed || mb.started || !mb.gameObject.activeInHierarchy) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // FixedUpdate and LateUpdate are never called. Physics2D.Step below runs once per
            // frame after Update and coroutines, whereas Unity steps physics in fixed steps before
            // Update.
            var snapshot = behaviours.ToArray();
            foreach (var mb in snapshot)
                if (!mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                    Call(mb, "Update");

            RunCoroutines();
            RunInvokes();
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is Animator a) a.Tick(Time.deltaTime);
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            Physics2D.Step(Time.deltaTime);
            RunDestroys();
            Input.EndFrame();
            if (frame % 500 == 0)
            {
                objects.RemoveAll(o => o.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
            }
            if (pendingScene >= 0) LoadSceneNow(pendingScene);
        }

        /// <summary>Runs frames for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Step);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>The topmost collider under the mouse gets OnMouseDown.</summary>
        private static void MouseDown()
        {
            var cam = Camera.main;
            if (cam == null) return;
            Vector2 p = cam.ScreenToWorldPoint(Input.mousePosition);
            Collider2D best = null;
            foreach (var c in Physics2D.LiveColliders())
            {
                if (!c.OverlapPoint(p)) continue;
                if (!c.gameObject.components.OfType<MonoBehaviour>().Any(m => MonoBehaviour.FindMethod(m.GetType(), "OnMouseDown") != null)) continue;
                // When colliders overlap, the one on the most recently created object wins. Unity
                // picks the collider hit first by the ray from the camera.
                if (best == null || c.gameObject.order > best.gameObject.order) best = c;
            }
            if (best == null) return;
            foreach (var mb in best.gameObject.components.OfType<MonoBehaviour>().ToArray()) mb.SendMessageByName("OnMouseDown");
        }

        /// <summary>Forgets every object and timer; the tests start each case from here.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            Errors.Clear();
            pendingScene = -1;
            QuitRequested = false;
            Time.timeScale = 1;
            Input.Reset();
            Physics2D.Reset();
            DG.Tweening.DOTween.KillAll();
        }
    }
}
