// Stand-in for the Unity engine: the player loop, scenes, messages and coroutines, and the static
// services the scripts call (Time, Input, Screen, Application, PlayerPrefs, Debug).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the host drives: scene registration and loading, and the frame loop.
    /// </summary>
    public static class Engine
    {
        public const float frameTime = 1 / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static long made;
        internal static int frame;
        internal static double realtime;
        internal static double time;
        static double fixedTime;
        internal static int pendingLoad = -1;

        public static GameObject[] Objects
        {
            get { return objects.ToArray(); }
        }

        public static void AddScene(int index, string name, Action build)
        {
            scenes[index] = (name, build);
        }

        /// <summary>
        /// Runs a builder with Awake held back until it has set every field, as a scene is
        /// deserialised before its scripts wake.
        /// </summary>
        public static void Build(Action build)
        {
            HashSet<GameObject> before = new HashSet<GameObject>(objects);
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!before.Contains(go) && go.transform.parent == null && go.activeInHierarchy)
                {
                    Activate(go);
                }
            }
        }

        /// <summary>
        /// Destroys every root object not kept by DontDestroyOnLoad, then builds the scene.
        /// </summary>
        public static void LoadScene(int index)
        {
            pendingLoad = -1;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keep)
                {
                    DestroyNow(go);
                }
            }
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes.TryGetValue(index, out var scene) ? scene.name : "";
            Console.WriteLine("scene " + index + " " + Application.loadedLevelName);
            Build(scene.build ?? (() => { }));
        }

        /// <summary>
        /// Destroys everything and sets the clocks, input, time scale and random numbers back, for a
        /// fresh start.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            destroyQueue.Clear();
            coroutines.Clear();
            Physics2D.Clear();
            Random.Clear();
            pendingLoad = -1;
            Time.timeScale = 1;
            Input.Set(Vector3.zero, false);
            Input.SetTouches();
            Input.BeginFrame();
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: pending Starts, fixed steps with physics, Update, coroutines, LateUpdate,
        /// destroys and a pending scene load.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Input.BeginFrame();
            // Every frame is exactly 1/60 s, scaled by timeScale, whereas Unity measures the real
            // length of each frame.
            float scaled = frameTime * Time.timeScale;
            realtime += frameTime;
            time += scaled;
            Time.deltaTime = scaled;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (Runs(b))
                {
                    StartOnce(b);
                }
            }
            while (fixedTime + Physics2D.step <= time + 1e-6)
            {
                fixedTime += Physics2D.step;
                Time.deltaTime = Physics2D.step;
                Call("FixedUpdate");
                Physics2D.Step();
            }
            Time.deltaTime = scaled;
            Call("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (coroutines.Contains(c) && c.resumeFrame <= frame && c.resumeTime <= time + 1e-6)
                {
                    Advance(c);
                }
            }
            Call("LateUpdate");
            foreach (Object o in destroyQueue.ToArray())
            {
                DestroyNow(o);
            }
            destroyQueue.Clear();
            if (pendingLoad >= 0)
            {
                LoadScene(pendingLoad);
            }
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void StartOnce(MonoBehaviour b)
        {
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (Runs(b) && FindMethod(b.GetType(), message) != null)
                {
                    StartOnce(b);
                    if (Runs(b))
                    {
                        Send(b, message);
                    }
                }
            }
        }

        internal static void Added(Component c)
        {
            if (c is Collider2D collider)
            {
                collider.order = made++;
                colliders.Add(collider);
            }
            if (c is Rigidbody2D body)
            {
                bodies.Add(body);
            }
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (building == 0 && c.gameObject.activeInHierarchy)
                {
                    Wake(b);
                }
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                Send(b, "OnEnable");
            }
        }

        /// <summary>
        /// Awake (the first time) and OnEnable for the behaviours of an object that has become
        /// active, and of its active children.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            if (building > 0)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed && go.activeInHierarchy)
                {
                    Wake(b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent to the behaviours removed here, unlike Unity, which
        /// calls them when an object or component is destroyed.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components)
                {
                    Forget(c);
                }
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b)
            {
                behaviours.Remove(b);
                coroutines.RemoveAll(r => r.owner == b);
            }
            colliders.Remove(c as Collider2D);
            bodies.Remove(c as Rigidbody2D);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name);
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>
        /// Calls a message method whatever its access, also when declared in a base class. An
        /// exception is printed and the game goes on, as in the engine.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message, object argument = null)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void SendAll(GameObject go, string message, object argument)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed && go.activeInHierarchy)
                {
                    Send(b, message, argument);
                }
            }
        }

        static void Report(Exception e)
        {
            Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            coroutines.RemoveAll(c => c.routine == routine);
        }

        internal static void StopDeactivated()
        {
            coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.resumeFrame = frame + 1;
            // Any yielded value other than WaitForSeconds resumes on the next frame, a yielded
            // coroutine included. Unity instead waits for a yielded coroutine to finish.
            c.resumeTime = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }

        /// <summary>
        /// A simulated clock that runs on at timeScale 0.
        /// </summary>
        public static float realtimeSinceStartup
        {
            // It advances only by 1/60 s for each frame that runs, not with the wall clock as in
            // Unity.
            get { return (float)Engine.realtime; }
        }
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>
    /// The host sets the pointer; the frame works out its presses and releases.
    /// </summary>
    public static class Input
    {
        static Vector3 nextPosition;
        static bool nextHeld, held, down, up;
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 is tracked, so any other button always reads false here, unlike Unity.
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static void Set(Vector3 position, bool pressed)
        {
            nextPosition = position;
            nextHeld = pressed;
        }

        public static void SetTouches(params Touch[] now)
        {
            touches = now;
        }

        internal static void BeginFrame()
        {
            mousePosition = nextPosition;
            down = nextHeld && !held;
            up = !nextHeld && held;
            held = nextHeld;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed, whereas Unity reports the real window size. Camera's screen-to-world
        /// conversions use these numbers.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Application
    {
        /// <summary>
        /// Not read anywhere: frames advance by Engine.frameTime whatever value this holds.
        /// </summary>
        public static int targetFrameRate = 60;

        public static int loadedLevel { get; internal set; }

        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// The scene is loaded at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Engine.pendingLoad = index;
        }
    }

    /// <summary>
    /// Kept in a file in the working folder, so values survive a restart as on a device.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly SortedDictionary<string, int> values = Load();

        static SortedDictionary<string, int> Load()
        {
            SortedDictionary<string, int> read = new SortedDictionary<string, int>(StringComparer.Ordinal);
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int at = line.LastIndexOf('=');
                    if (at > 0 && int.TryParse(line.Substring(at + 1), out int value))
                    {
                        read[line.Substring(0, at)] = value;
                    }
                }
            }
            return read;
        }

        static void Save()
        {
            File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
        }

        public static IEnumerable<KeyValuePair<string, int>> All
        {
            get { return values; }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Every change is written to the file at once, whereas Unity writes its prefs to disk
            // on Save or on quit.
            Save();
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }
}
