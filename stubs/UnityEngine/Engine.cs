// Stand-in for the Unity engine: the runtime that the host drives. It keeps the scenes, sends
// the lifecycle messages found by name, runs the frame loop and the coroutines, and destroys
// objects at the end of the frame. Engine is not a Unity type: it is the host's handle on the
// stand-in.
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
        internal static Scene.Data CreationScene;
        internal static readonly List<Scene.Data> scenes = new List<Scene.Data>();
        internal static readonly Dictionary<string, Action> registeredScenes = new Dictionary<string, Action>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        private static bool endOfFramePhase;

        /// <summary>Receives every log line; the default writes it to standard output.</summary>
        public static Action<LogType, string> LogHandler = (type, text) => Console.WriteLine(text);

        public static int Frame { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static bool InTick { get; private set; }

        /// <summary>Forgets every scene and object and starts the clock again; the data folder
        /// holds the player prefs and the saves.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (var s in scenes.ToArray())
                foreach (var root in s.roots.ToArray())
                    if (!root.destroyed) DestroyGameObject(root);
            scenes.Clear();
            registeredScenes.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingLoads.Clear();
            CreationScene = null;
            QuitRequested = false;
            Frame = 0;
            Time.Reset();
            Random.InitState(0);
            Input.Reset();
            Physics2D.Reset();
            Resources.registry.Clear();
            Social.Clear();
            UnityEngine.Analytics.Analytics.events.Clear();
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Reload();
            Screen.Load();
        }

        /// <summary>A prefab: an object outside every scene, which gets no messages.</summary>
        public static GameObject Prefab(string name)
        {
            var previous = CreationScene;
            CreationScene = null;
            var go = new GameObject(name);
            CreationScene = previous;
            return go;
        }

        /// <summary>Gives every serialized field of the hierarchy that is still null the value that
        /// a loaded scene or prefab gives it, as the host builds them in code.</summary>
        public static GameObject Loaded(GameObject go)
        {
            foreach (var obj in Walk(go))
                foreach (var c in obj.components)
                    if (c is MonoBehaviour) Cloner.FillNulls(c, 0);
            return go;
        }

        /// <summary>Builds the first scene, makes it the active one and wakes its objects.</summary>
        public static void LoadMainScene(string name, Action build)
        {
            var scene = BuildScene(name, build);
            SceneManager.active = scene;
            Activate(scene);
        }

        /// <summary>Registers a scene that SceneManager.LoadSceneAsync can load by name.</summary>
        public static void RegisterScene(string name, Action build) => registeredScenes[name] = build;

        internal static Scene.Data BuildScene(string name, Action build)
        {
            var scene = new Scene.Data { name = name };
            scenes.Add(scene);
            var previous = CreationScene;
            CreationScene = scene;
            try { build(); }
            finally { CreationScene = previous ?? scene; }
            return scene;
        }

        internal static void Activate(Scene.Data scene)
        {
            scene.live = true;
            scene.loaded = true;
            foreach (var root in scene.roots.ToArray()) Refresh(root);
        }

        internal static bool IsLive(GameObject go)
        {
            var s = go.RootScene;
            return s != null && s.live;
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (var s in scenes.ToArray())
            {
                if (!s.live) continue;
                foreach (var root in s.roots.ToArray())
                    foreach (var go in Walk(root)) yield return go;
            }
        }

        internal static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var d in Walk(child.gameObject)) yield return d;
        }

        /// <summary>Brings the behaviours of a hierarchy in line with its active and enabled state:
        /// Awake once, then OnEnable or OnDisable as the state changes.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed || !IsLive(go)) return;
            foreach (var obj in Walk(go).ToArray())
            {
                bool active = obj.activeInHierarchy;
                foreach (var mb in obj.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.destroyed) continue;
                    if (active && !mb.awoken)
                    {
                        mb.awoken = true;
                        Messages.Send(mb, "Awake");
                    }
                    bool shouldRun = obj.activeInHierarchy && mb.enabled && mb.awoken && !mb.destroyed;
                    if (shouldRun && !mb.enabledNow)
                    {
                        mb.enabledNow = true;
                        behaviours.Add(mb);
                        Messages.Send(mb, "OnEnable");
                    }
                    else if (!shouldRun && mb.enabledNow)
                    {
                        mb.enabledNow = false;
                        behaviours.Remove(mb);
                        if (!obj.activeInHierarchy) mb.StopAllCoroutines();
                        Messages.Send(mb, "OnDisable");
                    }
                }
            }
        }

        /// <summary>Runs one frame of <paramref name="deltaTime"/> seconds of real time.</summary>
        public static void Tick(float deltaTime)
        {
            InTick = true;
            Frame++;
            Time.Advance(deltaTime);
            try
            {
                // Every load started before this Tick finishes here, before any Start, where Unity
                // spreads a scene load over as many frames as it needs.
                foreach (var op in pendingLoads.ToArray()) op.Complete();
                // Physics2D.Step runs once per Tick whatever deltaTime is, ahead of Start, and no
                // FixedUpdate message is ever sent; Unity sends FixedUpdate on a fixed time step,
                // zero or more times a frame, and after Start.
                Physics2D.Step();

                var running = behaviours.ToArray();
                foreach (var mb in running)
                {
                    if (mb.enabledNow && !mb.started)
                    {
                        mb.started = true;
                        Messages.Send(mb, "Start");
                    }
                }
                foreach (var mb in running)
                    if (mb.enabledNow && mb.started) Messages.Send(mb, "Update");

                foreach (var c in coroutines.ToArray()) if (c.Ready(false)) Step(c);

                foreach (var mb in behaviours.ToArray())
                    if (mb.enabledNow && mb.started) Messages.Send(mb, "LateUpdate");

                endOfFramePhase = true;
                foreach (var c in coroutines.ToArray()) if (c.Ready(true)) Step(c);
                endOfFramePhase = false;

                ProcessDestroys();
            }
            finally
            {
                InTick = false;
                Input.EndFrame();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            owner.coroutines.Add(c);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            c.owner.coroutines.Remove(c);
            coroutines.Remove(c);
            // This also stops a Coroutine that the outer routine yielded after starting it with
            // StartCoroutine; in Unity that inner coroutine goes on when the outer one is stopped,
            // and only an IEnumerator yielded directly stops with it.
            if (c.child != null) StopCoroutine(c.child);
        }

        private static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (c.done) return;
            if (!more)
            {
                StopCoroutine(c);
                return;
            }

            var yielded = c.routine.Current;
            c.wait = yielded;
            c.resumeFrame = Frame + 1;
            c.atEndOfFrame = false;
            c.child = null;
            switch (yielded)
            {
                case WaitForEndOfFrame _:
                    c.atEndOfFrame = true;
                    if (InTick && !endOfFramePhase) c.resumeFrame = Frame;
                    break;
                case Coroutine nested:
                    c.child = nested;
                    break;
                case CustomYieldInstruction _:
                case AsyncOperation _:
                    break;
                case IEnumerator inner:
                    c.child = StartCoroutine(c.owner, inner);
                    break;
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        private static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject go) DestroyGameObject(go);
                else if (obj is Component c) DestroyComponent(c);
                else obj.destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            foreach (var obj in Walk(go).ToArray())
                foreach (var c in obj.components.ToArray())
                    if (!(c is Transform)) DestroyComponent(c);
            MarkDestroyed(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            var t = go.transform;
            if (t.parent != null) t.parent.children.Remove(t);
            else go.RootScene?.roots.Remove(go);
            foreach (var obj in Walk(go).ToArray())
            {
                foreach (var c in obj.components) ForgetComponent(c);
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.enabledNow)
                {
                    mb.enabledNow = false;
                    behaviours.Remove(mb);
                    Messages.Send(mb, "OnDisable");
                }
                if (mb.awoken) Messages.Send(mb, "OnDestroy");
            }
            ForgetComponent(c);
            c.gameObject.components.Remove(c);
        }

        private static void ForgetComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                mb.enabledNow = false;
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        /// <summary>OnApplicationQuit to every awake behaviour, then every scene is torn down.</summary>
        public static void Shutdown()
        {
            foreach (var go in LiveObjects().ToArray())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.awoken && !mb.destroyed) Messages.Send(mb, "OnApplicationQuit");
            foreach (var s in scenes.ToArray())
                foreach (var root in s.roots.ToArray())
                    if (!root.destroyed) DestroyGameObject(root);
            PlayerPrefs.Save();
        }

        internal static void Log(LogType type, string text) => LogHandler?.Invoke(type, text);
    }

    /// <summary>Finds the engine messages by name, most derived declaration first, at any
    /// visibility, and calls them; an exception in a message is logged, as the engine does.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        public static void Send(object target, string message, params object[] args)
        {
            var method = Find(target.GetType(), message, args.Length);
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Sends a message to every awake behaviour of the object.</summary>
        public static void Send(GameObject go, string message, params object[] args)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (mb.awoken && !mb.destroyed) Send(mb, message, args);
        }

        private static MethodInfo Find(Type type, string message, int argCount)
        {
            if (cache.TryGetValue((type, message + argCount), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.GetTypeInfo().BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && (m.GetParameters().Length == 0 || m.GetParameters().Length == argCount) && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            cache[(type, message + argCount)] = found;
            return found;
        }
    }
}
