// The stand-in for the Unity player's frame loop: it keeps the scene's objects, calls their messages by reflection
// in Unity's order, runs coroutines and Invoke timers, destroys at the end of the frame and loads scenes from data.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class StandInPlayer
    {
        /// <summary>
        /// Each frame moves game time on by exactly this step, however long the frame takes in real
        /// time, where Unity measures the real time between frames.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        internal static bool loading;
        private static readonly List<GameObject> rootObjects = new List<GameObject>();
        private static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        private static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static float fixedAccumulator;
        private static int pendingScene = -1;
        private static int busy;

        /// <summary>True once Application.Quit was called.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>Runs an action on the game's frame loop at the start of the next frame (thread-safe).</summary>
        public static void Post(Action action) { posted.Enqueue(action); }

        /// <summary>A service stand-in marks work in flight, so the typed commands wait for its answer.</summary>
        public static void BeginWork() { System.Threading.Interlocked.Increment(ref busy); }
        public static void EndWork() { if (System.Threading.Interlocked.Decrement(ref busy) < 0) System.Threading.Interlocked.Exchange(ref busy, 0); }
        public static bool isBusy { get { return busy > 0 || !posted.IsEmpty || pendingScene >= 0; } }

        /// <summary>Forgets every object, the time and the scene: a fresh start of the player (tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in rootObjects.ToArray()) destroyTree(go);
            rootObjects.Clear();
            destroyQueue.Clear();
            while (posted.TryDequeue(out _)) { }
            Resources.clearCache();
            PlayerPrefs.reload();
            Time.reset();
            Input.reset();
            Random.InitState(Random.DefaultSeed);
            fixedAccumulator = 0f;
            pendingScene = -1;
            busy = 0;
            quitRequested = false;
            SceneManager.reset();
            resetStatics();
        }

        private static readonly string[] serviceNamespaces = { "PlayFab", "Facebook", "TapjoyUnity", "UnityEngine.Purchasing", "UnityEngine.Advertisements", "GameAnalyticsSDK" };

        /// <summary>The static fields of the game and of the service stand-ins' clients back to their first values, as in a new process.</summary>
        private static void resetStatics()
        {
            List<Type> types = new List<Type>(typeof(StandInPlayer).Assembly.GetTypes());
            types.RemoveAll(t => t.Namespace == null || !Array.Exists(serviceNamespaces, n => t.Namespace.StartsWith(n)));
            try { types.AddRange(Assembly.Load("Game").GetTypes()); } catch (Exception) { }
            foreach (Type t in types)
            {
                if (t.ContainsGenericParameters) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                try { rerunTypeInitializer(t); } catch (Exception) { }
            }
        }

        // A type initializer that has run once is not run again by ConstructorInfo.Invoke; a call to it is.
        private static void rerunTypeInitializer(Type t)
        {
            ConstructorInfo initializer = t.TypeInitializer;
            if (initializer == null) return;
            System.Reflection.Emit.DynamicMethod rerun = new System.Reflection.Emit.DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
            System.Reflection.Emit.ILGenerator il = rerun.GetILGenerator();
            il.Emit(System.Reflection.Emit.OpCodes.Call, initializer);
            il.Emit(System.Reflection.Emit.OpCodes.Ret);
            ((Action)rerun.CreateDelegate(typeof(Action)))();
        }

        /// <summary>Starts the player: loads the scene of build index 0 (or the one given).</summary>
        public static void Start(int scene = 0) { SceneManager.loadNow(scene); }

        public static void RunFrames(int count) { for (int i = 0; i < count && !quitRequested; i++) Frame(); }
        public static void RunFor(float seconds) { RunFrames(Mathf.CeilToInt(seconds / FrameTime)); }

        /// <summary>Runs at least a second, then on while a service answer or a scene load is pending (at most 20 s).</summary>
        public static void RunUntilIdle()
        {
            RunFor(1f);
            for (int i = 0; i < 1200 && isBusy && !quitRequested; i++) Frame();
            RunFrames(2);
        }

        public static void Frame()
        {
            // A service answer in flight takes no game time: the frame waits for it (up to 3 s), as the device's
            // frames would not run ahead of a fast network.
            for (int waited = 0; busy > 0 && posted.IsEmpty && waited < 3000; waited++) System.Threading.Thread.Sleep(1);
            while (posted.TryDequeue(out Action a)) guard(a);
            Time.advance(FrameTime);
            fixedAccumulator += Time.deltaTime;
            // As in Unity, a new script's Start comes before its first FixedUpdate.
            forEachBehaviour(b => b.isActiveAndEnabled && !b.started, b => { b.started = true; callMessage(b, "Start"); });
            int steps = 0;
            // At most ten fixed steps run in one frame, and any time left stays in the accumulator
            // for later frames; Unity instead limits catch-up by capping a frame's delta time at
            // Time.maximumDeltaTime.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f && steps++ < 10)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedStep();
                forEachBehaviour(b => b.isActiveAndEnabled && b.started, b => callMessage(b, "FixedUpdate"));
                Physics2D.step(Time.fixedDeltaTime);
                forEachBehaviour(b => b is MonoBehaviour m && m.coroutines.Count > 0, b => runCoroutines((MonoBehaviour)b, true));
            }
            forEachBehaviour(b => b.isActiveAndEnabled && !b.started, b => { b.started = true; callMessage(b, "Start"); });
            forEachBehaviour(b => b.isActiveAndEnabled && b.started, b => callMessage(b, "Update"));
            forEachBehaviour(b => b is MonoBehaviour m && m.invokes.Count > 0, b => runInvokes((MonoBehaviour)b));
            forEachBehaviour(b => b is MonoBehaviour m && m.coroutines.Count > 0, b => runCoroutines((MonoBehaviour)b, false));
            forEachBehaviour(b => b.isActiveAndEnabled && b.started, b => callMessage(b, "LateUpdate"));
            endOfFrame();
            Input.endFrame();
        }

        private static void runInvokes(MonoBehaviour m)
        {
            foreach (InvokeCall call in m.invokes.ToArray())
            {
                if (call.due > Time.time || !m.invokes.Contains(call)) continue;
                if (call.repeat > 0f) call.due += call.repeat; else m.invokes.Remove(call);
                if (m.gameObject.activeInHierarchy) callMessage(m, call.methodName);
            }
        }

        private static void runCoroutines(MonoBehaviour m, bool fixedStep)
        {
            foreach (Coroutine c in m.coroutines.ToArray())
            {
                if (m.destroyed) { c.stop(); continue; }
                if (!c.done && c.ready(fixedStep)) c.step();
            }
        }

        private static void endOfFrame()
        {
            AudioSource.endFrame();
            foreach (KeyValuePair<float, Object> d in destroyQueue.ToArray())
            {
                if (d.Key > Time.time) continue;
                destroyQueue.Remove(d);
                destroyNow(d.Value);
            }
            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                pendingScene = -1;
                SceneManager.loadNow(scene);
            }
        }

        internal static void requestScene(int buildIndex) { pendingScene = buildIndex; }

        internal static void unloadScene()
        {
            foreach (GameObject go in rootObjects.ToArray()) if (!go.kept) destroyNow(go);
            // Clearing the queue also drops delayed Destroy calls aimed at objects kept across the
            // load, which Unity would still carry out.
            destroyQueue.Clear();
        }

        private static void forEachBehaviour(Func<Behaviour, bool> when, Action<Behaviour> act)
        {
            foreach (GameObject root in rootObjects.ToArray())
            {
                if (root.destroyed) continue;
                List<GameObject> tree = new List<GameObject>();
                root.collect(tree);
                foreach (GameObject go in tree)
                {
                    if (go.destroyed) continue;
                    foreach (Component c in go.components.ToArray())
                        if (c is Behaviour b && !b.destroyed && when(b)) act(b);
                }
            }
        }

        internal static void register(GameObject go)
        {
            go.registered = true;
            if (!rootObjects.Contains(go)) rootObjects.Add(go);
        }
        internal static void unregisterRoot(GameObject go) { rootObjects.Remove(go); }
        internal static IEnumerable<GameObject> roots() { return rootObjects.ToArray(); }
        internal static IEnumerable<GameObject> allObjects()
        {
            foreach (GameObject root in rootObjects.ToArray())
            {
                List<GameObject> tree = new List<GameObject>();
                root.collect(tree);
                foreach (GameObject go in tree) yield return go;
            }
        }

        internal static IEnumerable<Object> findAll(Type type)
        {
            if (type == typeof(GameObject) || type.IsSubclassOf(typeof(GameObject)))
            {
                foreach (GameObject go in allObjects()) if (go.activeInHierarchy) yield return go;
                yield break;
            }
            foreach (GameObject go in allObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void scheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + Math.Max(0f, delay), obj));
        }

        internal static void destroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                destroyTree(go);
                rootObjects.Remove(go);
            }
            else if (obj is Component c)
            {
                destroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void destroyTree(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            go.collect(tree);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray()) destroyComponent(c);
                g.destroyed = true;
            }
        }

        private static void destroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (b.onEnableCalled) { b.onEnableCalled = false; callMessage(b, "OnDisable"); }
                if (b.awoken) callMessage(b, "OnDestroy");
                if (b is MonoBehaviour m) { m.StopAllCoroutines(); m.CancelInvoke(); }
            }
            c.destroyed = true;
        }

        internal static MethodInfo findMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message on a component, as Unity does; false when it has no such method.</summary>
        public static bool callMessage(Behaviour b, string name, object arg = null)
        {
            MethodInfo m = findMethod(b.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0] : new[] { arg };
            try
            {
                object result = m.Invoke(b, args);
                // Any message that returns an enumerator, Update or LateUpdate included, is
                // started as a coroutine here; Unity runs Start that way but not the per-frame
                // updates.
                if (result is System.Collections.IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { logException(e.InnerException); }
            catch (ArgumentException e) { logException(e); }
            return true;
        }

        internal static void guard(Action a)
        {
            try { a(); } catch (Exception e) { logException(e); }
        }

        internal static void logException(Exception e)
        {
            string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + where);
        }
    }

    public static partial class Physics2D
    {
        static partial void simulate(float dt);
        internal static void step(float dt) { simulate(dt); }
    }
}
