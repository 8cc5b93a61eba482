// Stand-in for the Unity engine (UnityEngine), not the engine itself: the frame loop, the
// lifecycle calls, scene loading, and what the host needs to drive them (scenes, frames, input).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const double Epsilon = 1e-6;
        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        internal static double time;
        internal static int frameCount, loadedLevel = -1;
        static bool building;
        static string pendingLoad;
        static AsyncOperation pendingOperation;
        static readonly List<string> errors = new List<string>();

        /// <summary>Set by Application.Quit; the host ends the program when it sees it.</summary>
        public static bool quitRequested { get; private set; }
        public static string loadedLevelName { get; private set; }
        public static IEnumerable<GameObject> liveObjects { get { return objects.Where(o => o); } }

        /// <summary>Forgets every object, scene and pending call, as a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) MarkDestroyed(o);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); scenes.Clear(); pendingDestroy.Clear(); errors.Clear();
            time = 0; frameCount = 0; loadedLevel = -1; loadedLevelName = null;
            pendingLoad = null; quitRequested = false;
            Input.Clear();
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(string name, int buildIndex, Action builder)
        {
            scenes[name] = new KeyValuePair<int, Action>(buildIndex, builder);
        }

        internal static AsyncOperation LoadLevel(string name)
        {
            pendingLoad = name;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }
        internal static void Quit() { quitRequested = true; }

        public static void PressKey(KeyCode key) { Input.keys.Add(key); }
        public static void Click(Vector3 screenPoint) { Input.mouseUp = true; Input.mousePosition = screenPoint; }

        /// <summary>Runs as many frames as the given game time takes.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !quitRequested; i--) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            time += Time.deltaTime;
            if (pendingLoad != null) LoadNow();
            List<GameObject> snapshot = objects.ToList();
            foreach (GameObject o in snapshot)
                foreach (MonoBehaviour b in Behaviours(o))
                    if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            // Update runs from the newest object back to the oldest in this stub, while Unity
            // fixes no order among objects.
            for (int i = snapshot.Count - 1; i >= 0; i--)
                foreach (MonoBehaviour b in Behaviours(snapshot[i]))
                    if (b.started && Runs(b)) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.stopped && c.yieldFrame < frameCount && c.wakeTime <= time + Epsilon && (c.operation == null || c.operation.isDone))
                    Step(c);
            coroutines.RemoveAll(c => c.stopped);
            foreach (Invocation call in invokes.Where(i => i.time <= time + Epsilon).ToList())
            {
                invokes.Remove(call);
                if (call.owner) Call(call.owner, call.methodName);
            }
            foreach (GameObject o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject o) { return o.components.OfType<MonoBehaviour>().ToList(); }
        static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.lifecycleActive && !b.gameObject.pendingDestroy; }

        static void LoadNow()
        {
            string name = pendingLoad;
            pendingLoad = null;
            foreach (GameObject o in objects.ToList())
                if (o && !o.keepOnLoad && ReferenceEquals(o.transform.parent, null)) DestroyNow(o);
            loadedLevel = scenes[name].Key;
            loadedLevelName = name;
            int first = objects.Count;
            building = true;
            scenes[name].Value();
            building = false;
            foreach (GameObject o in objects.Skip(first).ToList())
                if (o && o.activeInHierarchy && !o.lifecycleActive) SetLifecycle(o, true);
            pendingOperation.isDone = true;
        }

        internal static void Register(GameObject o)
        {
            objects.Add(o);
        }

        /// <summary>Brings the object and its children in line with activeInHierarchy: Awake and
        /// OnEnable when they become active, OnDisable (and their coroutines stop) when not.</summary>
        internal static void Refresh(GameObject o)
        {
            if (building || !o) return;
            bool active = o.activeInHierarchy;
            if (active != o.lifecycleActive) SetLifecycle(o, active);
            foreach (Transform child in o.transform.children.ToList()) Refresh(child.gameObject);
        }

        static void SetLifecycle(GameObject o, bool active)
        {
            o.lifecycleActive = active;
            foreach (MonoBehaviour b in Behaviours(o))
            {
                if (active) Activate(b);
                else
                {
                    b.StopAllCoroutines();
                    Call(b, "OnDisable");
                }
            }
        }

        internal static void Activate(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || building) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b.gameObject.lifecycleActive) Call(b, "OnEnable");
        }

        internal static MethodInfo Method(Type type, string name)
        {
            return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>The error lines logged since the last call, or null. As on the engine, a
        /// script's exception is logged and the frame goes on; a coroutine that threw ends.</summary>
        public static string TakeErrors()
        {
            string text = errors.Count == 0 ? null : string.Join(Environment.NewLine, errors);
            errors.Clear();
            return text;
        }

        static void LogError(Exception e, MonoBehaviour b, string method)
        {
            errors.Add("error: " + e.GetType().Name + ": " + e.Message + " (" + b.GetType().Name + "." + method + ")");
        }

        internal static bool Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { LogError(e, b, name); }
            return true;
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                string iterator = c.routine.GetType().Name; // "<Method>d__N"
                LogError(e, c.owner, iterator.Substring(1, iterator.IndexOf('>') - 1));
                more = false;
            }
            if (!more || c.stopped) { c.stopped = true; return; }
            object current = c.routine.Current;
            c.yieldFrame = frameCount;
            // Only WaitForSeconds and AsyncOperation delay a coroutine here. Any other yielded
            // value, a nested Coroutine among them, resumes it on the next frame, whereas Unity
            // waits for a yielded Coroutine to finish.
            c.wakeTime = current is WaitForSeconds w ? time + w.seconds : 0;
            c.operation = current as AsyncOperation;
        }

        internal static void Destroy(GameObject o)
        {
            if (o && !o.pendingDestroy) { o.pendingDestroy = true; pendingDestroy.Add(o); }
        }

        static void DestroyNow(GameObject o)
        {
            if (!o) return;
            if (o.lifecycleActive) SetLifecycle(o, false);
            foreach (Transform child in o.transform.children.ToList()) DestroyNow(child.gameObject);
            o.transform.SetParent(null);
            MarkDestroyed(o);
            objects.Remove(o);
        }

        static void MarkDestroyed(GameObject o)
        {
            o.destroyed = true;
            foreach (Component c in o.components) c.destroyed = true;
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever the machine, unlike Unity, which reports the
        /// platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevel(name); }
        public static void Quit() { Engine.Quit(); }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second in this stub, unlike Unity, where it is the measured
        /// length of the last frame. Engine.Run turns seconds into frames with it, so wait 1 runs
        /// 60 frames.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseUp;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Only button 0 is ever reported released in this stub, whereas Unity reports each mouse
        /// button.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        internal static void Clear() { keys.Clear(); mouseUp = false; }
    }

    /// <summary>Kept in a file beside the program, written on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(file))
                        foreach (string line in File.ReadAllLines(file))
                            values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return values;
            }
        }
        static void Save() { File.WriteAllLines(file, Values.Select(v => v.Key + "=" + v.Value)); }
        internal static void Reload() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { string v; return Values.TryGetValue(key, out v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : 0; }
        public static float GetFloat(string key) { string v; return Values.TryGetValue(key, out v) && v.StartsWith("f:") ? float.Parse(v.Substring(2), System.Globalization.CultureInfo.InvariantCulture) : 0; }
        public static void SetInt(string key, int value) { Values[key] = "i:" + value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    /// <summary>Finds the files under Resources/ beside the program.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Path.GetFileName(path);
            // Only checks that a file of that name exists and returns an empty named Sprite or
            // Texture. Any other type gives null, while Unity loads the asset itself for any asset
            // type.
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, file + ".*").Length == 0) return null;
            if (type == typeof(Sprite)) return new Sprite { name = file };
            if (type == typeof(Texture)) return new Texture { name = file };
            return null;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log: " + message); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }
}
