// Stand-in for the Unity player loop and its static services (Time, Input, Screen, Application,
// Debug, SystemInfo, QualitySettings). Engine is the small host-facing side: load a scene, run
// frames, press a key, pause, quit, and one output line for what a person would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every line a person would see or hear outside the drawn screen.</summary>
        public static event Action<string> Output;
        public static void Report(string line) { Output?.Invoke(line); }

        public static bool quitRequested { get; internal set; }
        /// <summary>Raised when a scene quits, so plug-ins drop what a new process would not have.</summary>
        public static event Action Quitting;

        /// <summary>Builds a scene with nothing awake, then wakes it whole, as loading a scene does.</summary>
        public static void LoadScene(Action build)
        {
            Time.Reset();
            quitRequested = false;
            keysUp.Clear();
            PlayerPrefs.Reload();
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in roots.ToList()) Wake(go);
        }

        public static IEnumerable<GameObject> SceneObjects() { return roots.ToList().SelectMany(r => r.Hierarchy()); }

        /// <summary>
        /// Each frame sends only Start and Update and then resumes coroutines; FixedUpdate,
        /// LateUpdate and the other per-frame messages Unity sends are never called here.
        /// </summary>
        public static void RunFrame()
        {
            Time.Advance();
            List<MonoBehaviour> behaviours = Behaviours().ToList();
            foreach (MonoBehaviour mb in behaviours)
                if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && mb.isActiveAndEnabled) Send(mb, "Update");
            RunCoroutines(false);
            RunCoroutines(true);
            coroutines.RemoveAll(c => c.finished);
            keysUp.Clear();
        }
        public static void RunSeconds(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !quitRequested; i++) RunFrame();
        }

        public static void PressKey(KeyCode key) { keysUp.Add(key); }
        internal static bool KeyUp(KeyCode key) { return keysUp.Contains(key); }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours().ToList()) if (mb.awoken && mb.isActiveAndEnabled) Send(mb, "OnApplicationPause", paused);
        }

        /// <summary>Ends the scene as quitting the app does: OnApplicationQuit, prefs saved, everything destroyed.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in roots.ToList().SelectMany(r => r.AllComponents()).OfType<MonoBehaviour>().ToList())
                if (mb.awoken) Send(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            PlayerPrefs.Reload();
            Quitting?.Invoke();
            foreach (GameObject go in roots.ToList()) go.DestroyHierarchy();
            roots.Clear();
            coroutines.Clear();
            Resources.Clear();
            Time.timeScale = 1f;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) yield return mb;
        }

        internal static void Wake(GameObject root)
        {
            if (!root.activeInHierarchy) return;
            foreach (GameObject go in root.Hierarchy().ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) WakeComponent(c);
        }
        internal static void WakeComponent(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.isActiveAndEnabled) Send(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (building) return;
            bool now = go.activeInHierarchy;
            if (was == now) return;
            if (!now) { Deactivate(go); return; }
            foreach (GameObject g in go.Hierarchy().ToList())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb)
                        {
                            if (!mb.awoken) WakeComponent(mb);
                            else if (mb.isActiveAndEnabled) Send(mb, "OnEnable");
                        }
        }
        /// <summary>OnDisable and the end of coroutines for everything under go that was active.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in ActiveBelow(go).ToList())
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Send(mb, "OnDisable");
                    StopCoroutines(c);
                }
        }
        static IEnumerable<GameObject> ActiveBelow(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    foreach (GameObject g in ActiveBelow(child.gameObject)) yield return g;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message by name, private ones too; an exception is logged, as the engine does.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null || mb.destroyed) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }
        internal static void LogException(Exception e)
        {
            Report("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(Component owner, string methodName = null)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner && (methodName == null || co.methodName == methodName)) co.finished = true;
        }

        static void Step(Coroutine co)
        {
            while (!co.finished)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); co.finished = true; return; }
                if (co.finished) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.finished = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = current;
                co.waitFrame = Time.frameCount;
                if (current is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                return;
            }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.finished || co.owner.destroyed) continue;
                if ((co.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
                bool ready = co.waitFor switch
                {
                    WaitForSeconds _ => Time.time >= co.waitUntil - 1e-5f,
                    Coroutine other => other.finished,
                    WWW www => www.isDone,
                    WaitForEndOfFrame _ => true,
                    _ => Time.frameCount > co.waitFrame,
                };
                if (ready) Step(co);
            }
        }
    }

    public static class Time
    {
        static double scaledTime, realTime;
        public static float timeScale { get; set; } = 1f;
        public static float time { get { return (float)scaledTime; } }
        /// <summary>
        /// Every frame lasts exactly FrameTime, so deltaTime is a fixed 1/60 s times timeScale,
        /// unlike Unity, which measures the real frame; smoothDeltaTime and unscaledDeltaTime are
        /// fixed the same way.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float realtimeSinceStartup { get { return (float)realTime; } }
        public static int frameCount { get; private set; }
        /// <summary>
        /// LoadScene calls this, so time, realtimeSinceStartup, frameCount and timeScale all
        /// restart with each scene, while Unity carries them across a scene load.
        /// </summary>
        internal static void Reset() { scaledTime = realTime = 0; frameCount = 0; timeScale = 1f; }
        internal static void Advance() { frameCount++; scaledTime += deltaTime; realTime += Engine.FrameTime; }
    }

    public static class Input
    {
        /// <summary>
        /// True only during the RunFrame that follows Engine.PressKey for that key; no real
        /// keyboard is read.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return Engine.KeyUp(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here with a fixed 720 by 1280 default; in Unity width and height are read-only
        /// and come from the display.
        /// </summary>
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static int sleepTimeout { get; set; }
    }

    public static class Application
    {
        static string dataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner-game");
        /// <summary>Like the device's, it always exists.</summary>
        public static string persistentDataPath
        {
            // Settable here, unlike Unity's, which is read-only.
            get { System.IO.Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }
        public static int targetFrameRate { get; set; }
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only Korean and Japanese are told apart; every other UI language gives English,
                // where Unity reports many more.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    default: return SystemLanguage.English;
                }
            }
        }
        /// <summary>
        /// Reports the address as an output line instead of opening it.
        /// </summary>
        public static void OpenURL(string url) { Engine.Report("url: " + url); }
        /// <summary>
        /// Only sets the flag that stops RunSeconds and reports it; the scene stays up until the
        /// host calls Engine.Quit, whereas Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.quitRequested = true; Engine.Report("quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Report("log: " + message); }
        public static void LogError(object message) { Engine.Report("error: " + message); }
    }

    /// <summary>This machine: its processor count, a device id from a setting, no graphics card known.</summary>
    public static class SystemInfo
    {
        public static int processorCount { get; set; } = Environment.ProcessorCount;
        public static int graphicsShaderLevel { get { return 0; } }
        public static int graphicsPixelFillrate { get { return -1; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static string deviceModel { get { return Environment.OSVersion.Platform + " host"; } }
        public static string deviceUniqueIdentifier { get; set; } = Environment.MachineName;
    }

    public static class QualitySettings
    {
        /// <summary>The six default levels.</summary>
        public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
    }

    public enum KeyCode { None, Escape = 27 }
    public enum SystemLanguage { Japanese = 22, Korean = 23, English = 10 }
    public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
}
