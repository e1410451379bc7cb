// Stand-in for the Unity engine's player loop: the host (start/) registers which root component
// each scene holds, loads a scene and runs frames. Life-cycle calls (Awake, OnEnable, Start,
// FixedUpdate (once a frame), Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke and deferred Destroy run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> timedDestroys = new List<(Object, float)>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly Dictionary<string, Type> sceneRoots = new Dictionary<string, Type>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;

        /// <summary>Seconds of game time that one frame advances.</summary>
        public static float FrameTime = 1f / 30f;
        public static int FrameCount { get; private set; }

        /// <summary>The host names the root component of a scene (scenes themselves are not written).</summary>
        public static void RegisterScene(string sceneName, Type rootComponent) => sceneRoots[sceneName] = rootComponent;
        public static bool HasScene(string sceneName) => sceneRoots.ContainsKey(sceneName);
        public static string ActiveScene { get; private set; } = "";
        public static event Action<string> SceneLoaded;

        internal static void RequestScene(string sceneName)
        {
            if (!sceneRoots.ContainsKey(sceneName)) throw new ArgumentException($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
            pendingScene = sceneName;
        }

        /// <summary>Loads a scene now: every object not kept with DontDestroyOnLoad goes, then the scene's root is made.</summary>
        public static void LoadScene(string sceneName)
        {
            RequestScene(sceneName);
            ApplyPendingScene();
        }

        static void ApplyPendingScene()
        {
            string sceneName = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.isAsset && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            FlushDestroys();
            ActiveScene = sceneName;
            var root = new GameObject(sceneName);
            root.AddComponent(sceneRoots[sceneName]);
            SceneLoaded?.Invoke(sceneName);
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time.Advance(FrameTime);
            foreach (MonoBehaviour mb in Behaviours().Where(b => !b.started))
                if (Live(mb) && mb.isActiveAndEnabled && !mb.started) { mb.started = true; Call(mb, "Start"); }
            // Unity instead runs FixedUpdate zero or several times in a frame, on its own fixed
            // timestep, so code that counts FixedUpdate calls against frames sees one for one here
            // only.
            foreach (MonoBehaviour mb in With("FixedUpdate"))
                if (Live(mb) && mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in With("Update"))
                if (Live(mb) && mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (MonoBehaviour mb in Behaviours())
            {
                // Invokes wait here while the behaviour is disabled or its object inactive,
                // whereas Unity keeps running Invoke and InvokeRepeating on a script that has been
                // disabled.
                if (mb.invokes.Count == 0 || !Live(mb) || !mb.isActiveAndEnabled) continue;
                foreach (Invocation inv in mb.invokes.ToArray())
                    if (inv.at <= Time.time && Live(mb))
                    {
                        if (inv.repeat > 0) inv.at += inv.repeat; else mb.invokes.Remove(inv);
                        Call(mb, inv.method);
                    }
            }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.coroutines.Count > 0 && Live(mb) && mb.gameObject.activeInHierarchy)
                    foreach (Coroutine co in mb.coroutines.ToArray()) co.Resume();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.isAsset && go.activeInHierarchy && go.components.Exists(c => c is Animator))
                    foreach (Animator a in go.components.OfType<Animator>().ToArray()) if (a.enabled) a.Tick(Time.deltaTime);
            foreach (MonoBehaviour mb in With("LateUpdate"))
                if (Live(mb) && mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            foreach (var td in timedDestroys.ToArray())
                if (td.at <= Time.time) { timedDestroys.Remove(td); DestroyNow(td.obj); }
            FlushDestroys();
            if (pendingScene != null) ApplyPendingScene();
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        /// <summary>Tests: back to the start, no scene, no object (kept ones too), no queued destroy, default settings.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.isAsset && go.transform.parent == null) DestroyNow(go);
            FlushDestroys();
            timedDestroys.Clear();
            sceneRoots.Clear();
            pendingScene = null;
            ActiveScene = "";
            ThrowExceptions = false;
            Placeholders.ArrayLength = Placeholders.DefaultArrayLength;
        }

        /// <summary>Every live object of the loaded scenes (prefab assets left out).</summary>
        public static IEnumerable<GameObject> AllGameObjects() => objects.Where(g => !g.destroyed && !g.isAsset).ToArray();
        public static IEnumerable<GameObject> Roots() => AllGameObjects().Where(g => g.transform.parent == null);

        // The behaviours of the live objects, in the objects' order; made again after an object or component comes or goes (never changed once made).
        static List<MonoBehaviour> behaviours;
        internal static void ObjectsChanged() { behaviours = null; callers.Clear(); }
        // Of those, the ones whose class has the life-cycle method (made again with them).
        static readonly Dictionary<string, MonoBehaviour[]> callers = new Dictionary<string, MonoBehaviour[]>();
        static MonoBehaviour[] With(string method)
        {
            if (!callers.TryGetValue(method, out MonoBehaviour[] list))
                callers[method] = list = Behaviours().Where(mb => Callable(mb.GetType(), method) != null).ToArray();
            return list;
        }
        static IEnumerable<MonoBehaviour> Behaviours()
        {
            if (behaviours == null)
            {
                behaviours = new List<MonoBehaviour>();
                foreach (GameObject go in objects)
                    if (!go.destroyed && !go.isAsset)
                        foreach (Component c in go.components)
                            if (c is MonoBehaviour mb && !mb.destroyed) behaviours.Add(mb);
            }
            return behaviours;
        }
        /// <summary>Bumped whenever an object's activity, parent, asset mark or life changes: a kept activeInHierarchy older than it is read again.</summary>
        internal static int HierarchyVersion;
        static bool Live(Object o) => !o.destroyed;

        internal static void Register(GameObject go) { objects.Add(go); ObjectsChanged(); }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type x = t; x != null && m == null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition);
            methods[(t, name)] = m;
            return m;
        }

        // The method that Call invokes: FindMethod's, when it takes no parameters (else null).
        static readonly Dictionary<(Type, string), MethodInfo> callable = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Callable(Type t, string name)
        {
            if (!callable.TryGetValue((t, name), out MethodInfo m))
            {
                m = FindMethod(t, name);
                callable[(t, name)] = m = m?.GetParameters().Length == 0 ? m : null;
            }
            return m;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Callable(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, null);
                if (r is IEnumerator e && name == "Start") mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
                if (ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw();
            }
        }

        /// <summary>When true (tests), an exception in a life-cycle call is thrown on; the engine itself logs it and goes on.</summary>
        public static bool ThrowExceptions = false;

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy && !c.gameObject.isAsset) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (Live(mb) && mb.enabled && !mb.enabledCalled && mb.gameObject.activeInHierarchy) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
        }

        static void Sleep(MonoBehaviour mb)
        {
            mb.StopAllCoroutines();
            if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void CloneCreated(GameObject copy)
        {
            if (!copy.activeInHierarchy) return;
            foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>(false)) if (Live(mb) && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.isAsset) return;
            foreach (MonoBehaviour mb in Subtree(go).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (!Live(mb)) continue;
                if (active && mb.gameObject.activeInHierarchy) Wake(mb);
                else if (!active) Sleep(mb);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled) Wake(mb);
            else if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.children.ToArray())
                foreach (GameObject g in Subtree(c.gameObject)) yield return g;
        }

        internal static void DestroyLater(Object obj, float t) => timedDestroys.Add((obj, Time.time + t));

        // Like the engine, destruction happens at the end of the frame (or at once outside a frame).
        internal static void DestroyNow(Object obj)
        {
            if (!pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
        }

        /// <summary>Carries out the destroys asked for so far.</summary>
        public static void FlushDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object obj = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject go) DestroyTree(go, true);
                else if (obj is Transform tr) DestroyTree(tr.gameObject, true);
                else if (obj is Component c) DestroyComponent(c);
                else obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go, bool detach)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject, false);
            foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
            if (detach) go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            go.transform.destroyed = true;
            HierarchyVersion++;
            objects.Remove(go);
            ObjectsChanged();
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && !c.gameObject.isAsset)
            {
                if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                mb.StopAllCoroutines();
                mb.invokes.Clear();
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject?.components.Remove(c);
            ObjectsChanged();
        }

        internal class Invocation
        {
            public readonly string method; public float at; public readonly float repeat;
            public Invocation(string method, float at, float repeat) { this.method = method; this.at = at; this.repeat = repeat; }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        public float progress => isDone ? 1f : 0f;
        /// <summary>
        /// allowSceneActivation and priority are only stored and change nothing here; in Unity a
        /// scene load held by allowSceneActivation = false stays undone with progress stopping at
        /// 0.9.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        /// <summary>
        /// Adding a handler calls it at once, whatever isDone holds, and removing one does nothing;
        /// Unity raises completed when the operation finishes.
        /// </summary>
        public event Action<AsyncOperation> completed { add { value(this); } remove { } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator root;
        internal string methodName;
        object waitFor;
        float waitUntil;
        public bool done { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }

        internal void Stop() { done = true; owner.coroutines.Remove(this); }

        internal void Resume()
        {
            if (done) return;
            if (waitFor is Coroutine other && !other.done) return;
            if (waitFor is AsyncOperation op && !op.isDone) return;
            if (waitFor is WaitForSeconds && Time.time < waitUntil) return;
            Step();
        }

        internal void Step()
        {
            waitFor = null;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex)
                {
                    Stop();
                    Debug.LogException(ex);
                    if (Engine.ThrowExceptions) throw;
                    return;
                }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object yielded = top.Current;
                if (yielded is IEnumerator inner) { stack.Push(inner); if (inner is CustomYieldInstruction) { waitFor = inner; return; } continue; }
                if (yielded is WaitForSeconds w) { waitFor = w; waitUntil = Time.time + w.seconds; return; }
                // Every other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included, is
                // resumed at the next frame's coroutine pass just like yield null, since Resume
                // waits only on coroutines, AsyncOperation and WaitForSeconds; Unity resumes
                // WaitForEndOfFrame at the end of the current frame and WaitForFixedUpdate after
                // the next FixedUpdate.
                waitFor = yielded;
                return;
            }
            if (!done) Stop();
        }
    }
}
