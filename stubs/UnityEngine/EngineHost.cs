// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game scripts build and run here; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Handle for a running coroutine; the scheduling state is kept here.
    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal string name;
        internal int resumeFrame;
        internal double resumeTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    // Drives the stand-in: scene loading, the frame loop, messages and coroutines.
    public static class EngineHost
    {
        static float FrameTime = 0.02f;
        public static Action<string> BuildScene;
        internal static string[] Scenes = { "Garage", "Loader", "Miami_Drag" };

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static double clock;

        internal static bool Building { get; private set; }

        static int FrameCount { get; set; }
        public static IEnumerable<GameObject> Objects => objects.ToArray();
        public static GameObject FindAny(string name) => objects.FirstOrDefault(go => go.name == name);

        internal static void Register(GameObject go) => objects.Add(go);
        internal static List<GameObject> Live() => objects;

        internal static void QueueDestroy(Object obj)
        {
            if (!obj.isDestroyed && !pendingDestroys.Contains(obj))
                pendingDestroys.Add(obj);
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
            }
            ClearAll();
            Application.pendingLevel = null;
            Application.loadedLevelName = name;
            Application.loadedLevel = Array.IndexOf(Scenes, name);

            Building = true;
            try
            {
                BuildScene?.Invoke(name);
            }
            finally
            {
                Building = false;
            }

            // Wake the built scene; anything already woken meanwhile is skipped.
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour behaviour in go.Behaviours())
                {
                    if (!go.activeInHierarchy)
                        break;
                    if (!behaviour.awoken && !behaviour.isDestroyed)
                        Wake(behaviour);
                }
            }
        }

        public static void Frame()
        {
            FrameCount++;
            // The decimal cast turns 0.02f into exactly 0.02 so the clock doesn't drift.
            clock += (double)(decimal)FrameTime;
            Time.time = (float)clock;
            // deltaTime here is always the fixed 0.02-second step, whereas Unity reports the
            // measured length of the last frame.
            Time.deltaTime = FrameTime;

            List<MonoBehaviour> behaviours = objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.Behaviours()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    CallMessage(behaviour, "Start");
                }
            }
            // Here FixedUpdate runs exactly once per frame, before Update; Unity runs it on its
            // own fixed timestep, so it may run zero or several times in one frame.
            CallEach(behaviours, "FixedUpdate");
            CallEach(behaviours, "Update");
            StepRoutines();
            CallEach(behaviours, "LateUpdate");
            ProcessDestroys();

            if (Application.pendingLevel != null)
                LoadScene(Application.pendingLevel);
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameTime);
            if (seconds > 0f && frames < 1)
                frames = 1;
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void Reset()
        {
            ClearAll();
            FrameCount = 0;
            clock = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Building = false;
            Application.pendingLevel = null;
            Application.lastOpenedURL = null;
            Application.loadedLevelName = "";
            Application.loadedLevel = -1;
            Input.Clear();
        }

        static void ClearAll()
        {
            objects.ForEach(go => go.isDestroyed = true);
            objects.Clear();
            pendingDestroys.Clear();
            routines.ForEach(c => c.done = true);
            routines.Clear();
        }

        static bool IsRunning(MonoBehaviour b)
        {
            GameObject go = b.gameObject;
            return b.enabled && b.awoken && !b.isDestroyed && go != null && go.activeInHierarchy;
        }

        static void CallEach(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && IsRunning(behaviour))
                    CallMessage(behaviour, message);
            }
        }

        // Awake if not yet woken, then OnEnable if enabled.
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                CallMessage(behaviour, "Awake");
            }
            if (IsRunning(behaviour))
                CallMessage(behaviour, "OnEnable");
        }

        // The messages of an object going inactive: coroutines stop, then OnDisable.
        internal static void Deactivate(GameObject go)
        {
            MonoBehaviour[] behaviours = go.Behaviours();
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.StopAllCoroutines();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.enabled && behaviour.awoken && !behaviour.isDestroyed)
                    CallMessage(behaviour, "OnDisable");
            }
        }

        static void ProcessDestroys()
        {
            // Index loop: OnDisable handlers may queue more destroys.
            for (int i = 0; i < pendingDestroys.Count; i++)
            {
                Object obj = pendingDestroys[i];
                if (obj.isDestroyed || obj is Transform)
                    continue;
                if (obj is GameObject go)
                {
                    go.SetActive(false);
                    objects.Remove(go);
                }
                else if (obj is MonoBehaviour behaviour)
                {
                    behaviour.StopAllCoroutines();
                    if (IsRunning(behaviour))
                        CallMessage(behaviour, "OnDisable");
                }
                obj.isDestroyed = true;
                if (obj is Component component)
                    component.gameObject?.Detach(component);
            }
            pendingDestroys.Clear();
        }

        // Instance methods of that name, from the script's class up to (not including) MonoBehaviour.
        static MethodInfo[] FindMethods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] cached))
                return cached;
            var found = new List<MethodInfo>();
            var seen = new HashSet<MethodInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(flags))
                {
                    // An override and the method it overrides count once (invoking dispatches virtually).
                    if (method.Name == name && !method.IsGenericMethodDefinition && seen.Add(method.GetBaseDefinition()))
                        found.Add(method);
                }
            }
            return methodCache[(type, name)] = found.ToArray();
        }

        internal static void CallMessage(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = FindMethods(behaviour.GetType(), message).FirstOrDefault(m => m.GetParameters().Length == 0);
            if (method != null)
                Invoke(behaviour, method, null);
        }

        internal static void Send(GameObject go, string message, bool hasValue, object value)
        {
            int received = 0;
            MonoBehaviour[] behaviours = go.activeInHierarchy ? go.Behaviours() : new MonoBehaviour[0];
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.isDestroyed))
            {
                foreach (MethodInfo method in FindMethods(behaviour.GetType(), message))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    object[] args = null;
                    if (parameters.Length > 1)
                        continue;
                    if (parameters.Length == 1)
                    {
                        Type type = parameters[0].ParameterType;
                        if (hasValue && value != null && !type.IsInstanceOfType(value))
                            continue;
                        object arg = hasValue ? value : null;
                        args = new[] { arg == null && type.IsValueType ? Activator.CreateInstance(type) : arg };
                    }
                    received++;
                    Invoke(behaviour, method, args);
                }
            }
            if (received == 0)
                throw new InvalidOperationException("SendMessage " + message + " has no receiver!");
        }

        static void Invoke(MonoBehaviour behaviour, MethodInfo method, object[] args)
        {
            object result = null;
            try
            {
                result = method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // Exceptions from script messages propagate out of Frame or the calling method
                // here; Unity logs them and goes on calling the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            if (result is IEnumerator routine)
                behaviour.StartCoroutine(routine);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new ArgumentNullException(nameof(routine));
            GameObject go = owner.gameObject;
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            routines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.owner == owner && match(c))
                    Finish(c);
            }
        }

        static void StepRoutines()
        {
            // A snapshot, so coroutines started during this step wait for the next frame.
            foreach (Coroutine c in routines.ToArray())
            {
                bool due = FrameCount >= c.resumeFrame && clock + 1e-5 >= c.resumeTime;
                if (!c.done && due)
                    Advance(c);
            }
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch
            {
                // An exception inside a coroutine ends it and is rethrown to the caller here;
                // Unity logs it and stops only that coroutine.
                Finish(c);
                throw;
            }
            if (c.done)
                return;
            if (!more)
            {
                Finish(c);
                return;
            }
            // WaitForSeconds waits for the clock; anything else for the next frame.
            object yielded = c.routine.Current;
            c.resumeFrame = FrameCount + 1;
            c.resumeTime = yielded is WaitForSeconds wait ? clock + wait.seconds : 0;
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            routines.Remove(c);
        }
    }
}
