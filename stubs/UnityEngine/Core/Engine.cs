// Stand-in for Unity's player loop; Engine is the host's handle on it (scenes, boot, frames), not a Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class SceneEntry { public int index; public string name; public Action build; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> built = new List<GameObject>();
        static readonly List<Component> alive = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly Dictionary<int, SceneEntry> scenes = new Dictionary<int, SceneEntry>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static long yieldSeq;
        internal static bool Building;
        internal static Scene activeScene;

        /// <summary>True once the game called Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Silences Debug.Log (warnings and errors still go to standard error).</summary>
        public static bool Quiet { get; set; }
        /// <summary>Exceptions thrown by game code inside engine callbacks (logged, then the frame goes on, as in Unity).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void AddScene(int buildIndex, string name, Action build) =>
            scenes[buildIndex] = new SceneEntry { index = buildIndex, name = name, build = build };

        public static IEnumerable<GameObject> LiveRootObjects() =>
            objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList();

        public static void Boot()
        {
            activeScene = new Scene(0, scenes.TryGetValue(0, out var s) ? s.name : "");
            var entry = Assembly.GetEntryAssembly();
            foreach (var name in entry?.GetReferencedAssemblies() ?? new AssemblyName[0])
                if (!IsSystem(name.Name)) Assembly.Load(name);
            var inits = AppDomain.CurrentDomain.GetAssemblies().Where(a => !IsSystem(a.GetName().Name))
                .SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>())).Where(x => x.a != null).ToList();
            foreach (var (m, a) in inits) if (a.loadType == RuntimeInitializeLoadType.BeforeSceneLoad) Invoke(m, null, null);
            LoadSceneNow(0);
            foreach (var (m, a) in inits) if (a.loadType == RuntimeInitializeLoadType.AfterSceneLoad) Invoke(m, null, null);
        }

        static bool IsSystem(string n) => n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n == "mscorlib";

        public static void Frame(float step)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = step;
            // The step is used as given, unlike Unity, which caps deltaTime at
            // Time.maximumDeltaTime.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += step;
            var snapshot = alive.ToArray();
            foreach (var c in snapshot) if (Running(c) && !c.started) DoStart(c);
            foreach (var c in snapshot)
            {
                if (Running(c) && !c.started) DoStart(c);
                if (Running(c)) Call(c, "Update");
            }
            RunCoroutines(false);
            // Triggers are checked here, after Update and the coroutines it resumed, whereas Unity
            // steps physics and sends trigger messages before Update.
            Physics.SimulateTriggers();
            foreach (var c in snapshot) if (Running(c) && c.started) Call(c, "LateUpdate");
            GUI.Labels.Clear();
            // OnGUI runs once per frame here; Unity calls it once per GUI event, often several
            // times a frame.
            foreach (var c in snapshot) if (Running(c) && c.started) Call(c, "OnGUI");
            RunCoroutines(true);
            for (int i = 0; i < 100; i++)
            {
                var due = destroys.Where(d => d.time <= Time.time).ToList();
                if (due.Count == 0) break;
                destroys.RemoveAll(d => d.time <= Time.time);
                foreach (var d in due) if (d.obj) DestroyNow(d.obj);
            }
            foreach (var op in operations.ToArray())
                if (op.startFrame < Time.frameCount) { operations.Remove(op); op.Complete(); }
            alive.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.finished);
        }

        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) if (g) DestroyNow(g);
            objects.Clear(); built.Clear(); alive.Clear(); coroutines.Clear(); destroys.Clear(); operations.Clear(); scenes.Clear();
            Resources.cache.Clear();
            Animator.ClipEvents.Clear();
            Exceptions.Clear();
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
            QuitRequested = false;
            activeScene = default;
        }

        internal static IEnumerable<GameObject> AllGameObjects() => objects.Where(g => !g.destroyed).ToList();

        internal static void Register(GameObject go) => objects.Add(go);
        internal static void MarkBuilt(GameObject go) => built.Add(go);

        // ---- scenes ----


        // LoadScene applies at the end of this frame, LoadSceneAsync at the end of the next one.
        internal static AsyncOperation RequestLoad(int index, bool async)
        {
            if (!scenes.ContainsKey(index)) { Debug.LogError($"Scene {index} couldn't be loaded because it is not in the build settings"); return null; }
            var op = new AsyncOperation { progress = 0.9f, onComplete = () => LoadSceneNow(index) };
            Track(op);
            if (!async) op.startFrame--;
            return op;
        }

        internal static void Track(AsyncOperation op) { op.startFrame = Time.frameCount; operations.Add(op); }

        static void LoadSceneNow(int index)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad && !g.asset).ToList())
                if (g) DestroyNow(g);
            objects.RemoveAll(g => g.destroyed);
            if (!scenes.TryGetValue(index, out var entry)) return;
            activeScene = new Scene(index, entry.name);
            Build(entry.build);
            SceneManager.OnLoaded(activeScene);
        }

        static void Build(Action build)
        {
            built.Clear();
            Building = true;
            try { build(); }
            finally { Building = false; }
            var list = built.ToList();
            built.Clear();
            foreach (var g in list) foreach (var c in g.components.ToArray()) Cloner.Fill(c, 0);
            foreach (var g in list) g.dormant = false;
            foreach (var g in list) if (g.transform.parent == null || !list.Contains(g.transform.parent.gameObject)) Refresh(g);
        }

        // ---- life cycle ----

        static bool Running(Component c) => c.enabledCalled && !c.destroyed;

        static void DoStart(Component c)
        {
            c.started = true;
            Call(c, "Start", null, false, true);
        }

        // Brings the components of go's hierarchy (or only `only`) in line with their active state:
        // Awake once, OnEnable / OnDisable on each change.
        internal static void Refresh(GameObject go, Component only = null)
        {
            foreach (var g in only != null ? new[] { go } : go.Hierarchy().ToArray())
                foreach (var c in only != null ? new[] { only } : g.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (!c.awoken && g.activeInHierarchy)
                    {
                        c.awoken = true;
                        alive.Add(c);
                        Call(c, "Awake");
                    }
                    bool on = g.activeInHierarchy && !c.destroyed && c.awoken && (!(c is Behaviour b) || b.enabled);
                    if (on && !c.enabledCalled) { c.enabledCalled = true; Call(c, "OnEnable"); }
                    else if (!on && c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
                    if (!g.activeInHierarchy) StopCoroutines(c, null);
                }
        }

        internal static void ScheduleDestroy(Object obj, float time) => destroys.Add((obj, time));

        internal static bool Leaving(GameObject go) =>
            destroys.Any(d => d.time <= Time.time && d.obj is GameObject doomed && Within(go.transform, doomed.transform));

        static bool Within(Transform t, Transform root) => t != null && (t == root || Within(t.parent, root));

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.dying) return;
                var all = go.Hierarchy().ToList();
                foreach (var g in all) g.dying = true;
                go.activeSelfFlag = false;
                Refresh(go);
                foreach (var g in all) foreach (var c in g.components.ToArray()) if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
                go.transform.parent?.children.Remove(go.transform);
                foreach (var g in all) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                bool wasOn = c.enabledCalled;
                c.enabledCalled = false;
                StopCoroutines(c, null);
                if (wasOn) Call(c, "OnDisable");
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(Object) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
            return methods[(type, name)] = m;
        }

        internal static void Call(Component c, string name, object arg = null, bool withArg = false, bool coroutine = false)
        {
            var m = Find(c.GetType(), name);
            if (m == null || (!withArg && m.GetParameters().Length == 1)) return;
            var result = Invoke(m, c, m.GetParameters().Length == 1 ? new[] { arg } : null);
            if (coroutine && result is IEnumerator e && c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e);
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Component owner, IEnumerator routine)
        {
            foreach (var co in coroutines) if (co.owner == (object)owner && (routine == null || co.root == routine)) co.stopped = true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            long pass = yieldSeq;
            foreach (var co in coroutines.ToArray())
                if (!co.finished && co.seq <= pass && Ready(co, endOfFrame)) Step(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || co.waitFrame >= Time.frameCount) return false;
            switch (co.wait)
            {
                case WaitForSeconds w: return Time.time >= co.waitUntil;
                case Coroutine other: return other.finished;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Step(Coroutine co)
        {
            while (true)
            {
                if (co.stopped || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.stopped = true; return; }
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.stopped = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        foreach (var waiting in coroutines.ToArray()) if (waiting.wait == co && !waiting.finished) Step(waiting);
                        return;
                    }
                    continue;
                }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = top.Current;
                co.waitFrame = Time.frameCount;
                co.seq = ++yieldSeq;
                if (co.wait is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                return;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal float waitUntil;
        internal long seq;
        internal bool done, stopped;
        internal bool finished => done || stopped;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Unlike Unity's AsyncOperation, this one has no completed event, allowSceneActivation or
    /// priority.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int startFrame;
        internal Action onComplete;
        public bool isDone { get; private set; }
        public float progress { get; internal set; }

        internal virtual void Complete()
        {
            onComplete?.Invoke();
            progress = 1f;
            isDone = true;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Func<Object> load;
        public Object asset { get; private set; }
        internal override void Complete() { asset = load(); base.Complete(); }
    }

    /// <summary>
    /// Only these members of Unity's Time exist here, with no fixedDeltaTime or
    /// realtimeSinceStartup.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }
}
