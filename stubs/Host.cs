// Stand-in for the game engine, not the engine: the frame loop that runs the scripts, with time,
// input, log, save folder and JSON. One frame is 0.02 s of unscaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static double time, unscaledTime;
        private static int frame;
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Routine> invokes = new List<Routine>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public double at;
            public int frame;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            unscaledTime += 0.02;
            time += Time.deltaTime;
            GameObject[] all = objects.Where(o => o.activeInHierarchy).ToArray();
            foreach (Component c in all.SelectMany(o => o.components.ToArray()).Where(c => !c.awoken))
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            foreach (MonoBehaviour s in Scripts(all, false).Where(s => !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            // Here FixedUpdate and the physics step run exactly once per frame whenever timeScale
            // is above 0; Unity runs them zero or more times per frame, depending on the elapsed
            // time.
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour s in Scripts(all, true))
                    Call(s, "FixedUpdate");
                Physics2D.Step();
            }
            foreach (MonoBehaviour s in Scripts(all, true))
                Call(s, "Update");
            RunRoutines();
            foreach (Animator a in Running<Animator>(all))
                a.Tick();
            foreach (PlayableDirector d in Running<PlayableDirector>(all))
                d.Tick();
            SceneManager.Apply();
            Input.Release();
            Debug.NextFrame();
        }

        private static IEnumerable<MonoBehaviour> Scripts(GameObject[] all, bool started) =>
            Running<MonoBehaviour>(all).Where(s => s.started || !started);

        private static IEnumerable<T> Running<T>(GameObject[] all) where T : Behaviour =>
            all.SelectMany(o => o.GetComponents<T>()).Where(b => b.enabled && b.gameObject.activeInHierarchy);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r))
                routines.Add(r);
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        internal static void Invoke(MonoBehaviour owner, string method, float delay) =>
            invokes.Add(new Routine { owner = owner, method = method, at = time + delay });

        private static bool Step(Routine r)
        {
            bool more = false;
            Safe(() => more = r.body.MoveNext());
            r.frame = frame;
            r.at = more && r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
            return more;
        }

        private static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r))
                    continue; // stopped earlier in this pass
                if (!r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (frame > r.frame && time >= r.at - 1e-4 && !Step(r))
                    routines.Remove(r);
            }
            foreach (Routine i in invokes.ToArray().Where(i => time >= i.at - 1e-4))
            {
                invokes.Remove(i);
                Call(i.owner, i.method);
            }
        }

        internal static void Unload()
        {
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            Physics2D.touching.Clear();
        }

        /// <summary>
        /// Calls the method of that name and parameter count, any visibility; false when there is none.
        /// </summary>
        internal static bool Call(object target, string method, params object[] args)
        {
            (Type, string, int) key = (target.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m != null)
                Safe(() => m.Invoke(target, args));
            return m != null;
        }

        /// <summary>
        /// An exception is logged as an error and the game goes on.
        /// </summary>
        internal static void Safe(Action action)
        {
            try
            {
                action?.Invoke();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// This stub uses a fixed 0.02 s scaled by timeScale; Unity measures the real time each
        /// frame took.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float fixedDeltaTime => 0.02f;
        public static float time => (float)Host.time;
    }

    /// <summary>
    /// Only five keys exist in this stub, while Unity's KeyCode has many more, so other key names
    /// fail the press command.
    /// </summary>
    public enum KeyCode { Space, E, F, Escape, Mouse0 }

    public static class Input
    {
        public static float horizontal;
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static void Press(KeyCode key) => pressed.Add(key);

        /// <summary>
        /// This stub returns the held value at once; Unity's GetAxis smooths keyboard input toward
        /// it, and only GetAxisRaw gives it unchanged.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Horizontal" ? horizontal : 0f;

        public static float GetAxisRaw(string axis) => GetAxis(axis);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed.Contains(KeyCode.Mouse0);

        internal static void Release() => pressed.Clear();
    }

    /// <summary>
    /// Prints "[seconds] text"; a message also logged in the frame before is not printed again.
    /// </summary>
    public static class Debug
    {
        private static HashSet<string> before = new HashSet<string>(), now = new HashSet<string>();

        public static void Log(object message) => Print(message?.ToString());

        public static void LogError(object message) => Print("error: " + message);

        private static void Print(string text)
        {
            if (!before.Contains(text))
                Console.WriteLine("[" + Host.unscaledTime.ToString("0.00", CultureInfo.InvariantCulture) + "] " + text);
            now.Add(text);
        }

        internal static void NextFrame()
        {
            before = now;
            now = new HashSet<string>();
        }
    }

    public static class Application
    {
        public static string persistentDataPath = Directory.CreateDirectory(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game")).FullName;

        public static event Action quitting;

        /// <summary>
        /// This stub only raises quitting; a Unity player also exits.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>
    /// Editor drawing; there is no editor here.
    /// </summary>
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
