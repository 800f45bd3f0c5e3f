// Stand-in for Unity's core services: Time, Input, Application, Screen, Debug, PlayerPrefs,
// Resources (text assets and prefabs in plain form), scenes, attributes and small value types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal const float frameDelta = 0.02f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = frameDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; internal set; }
        /// <summary>
        /// Equals the simulated game time here, so it advances a fixed 0.02 per frame. In Unity it
        /// is real wall-clock seconds since startup and ignores the time scale.
        /// </summary>
        public static float realtimeSinceStartup => time;
        public static int frameCount { get; internal set; }
        internal static void Reset() { time = 0; fixedTime = 0; frameCount = 0; deltaTime = frameDelta; }
    }

    public enum KeyCode
    {
        Return, Space,
        A, C, D, E, F, G, J, K, L, Q, S, W,
        KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift,
        Mouse0, Mouse1
    }

    /// <summary>Input state is set by the host (keys, axes, mouse) and read by the game.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }
        public static bool anyKey => held.Count > 0;
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetMouseButton(int b) => held.Contains(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonDown(int b) => down.Contains(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonUp(int b) => up.Contains(KeyCode.Mouse0 + b);
        /// <summary>
        /// An axis the host never set reads 0 in this stub. Unity throws an ArgumentException for
        /// an axis not set up in the input manager, and smooths keyboard axes.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;

        /// <summary>Host: presses or releases a key or mouse button (Mouse0 + its number).</summary>
        public static void SetKey(KeyCode k, bool pressed)
        {
            if (pressed && held.Add(k)) down.Add(k);
            if (!pressed && held.Remove(k)) up.Add(k);
        }
        /// <summary>Host: sets an axis ("Horizontal", "Mouse X", ...).</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string dataPath { get; internal set; } = "";
        public static string streamingAssetsPath { get; internal set; } = "";
        public static string persistentDataPath { get; internal set; } = "";
        /// <summary>
        /// Fixed at WindowsPlayer whatever the host runs on; Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Only logs and raises Engine.QuitRequested here, whereas Unity closes the player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Debug
    {
        /// <summary>Where log lines go (the console; tests may read it).</summary>
        public static Action<string> Sink = Console.WriteLine;
        public static void Log(object message) => Sink(message?.ToString() ?? "Null");
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        /// <summary>
        /// Unity marks the entry as an error instead of adding an "Error: " prefix; here the prefix
        /// is the only mark.
        /// </summary>
        public static void LogError(object message) => Sink("Error: " + (message?.ToString() ?? "Null"));
        /// <summary>
        /// Both draw methods do nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string def) => values.TryGetValue(key, out var v) ? v as string ?? def : def;
        public static void DeleteAll() => values.Clear();
        /// <summary>
        /// Nothing is written to disk in this stub, so values last only for the run; Unity's Save
        /// persists them.
        /// </summary>
        public static void Save() { }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; } = "";
    }

    /// <summary>Loads from every Resources folder of the parts (Engine.ResourceFolders): a TextAsset from a
    /// text file of any extension, a GameObject from a prefab in plain form (see README), and any other
    /// asset as a blank placeholder when a file of that name is there.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (cache.TryGetValue((path, type), out var hit)) return hit;
            Object result = null;
            foreach (var folder in Engine.ResourceFolders)
            {
                string dir = Path.GetDirectoryName(Path.Combine(folder, path)), name = Path.GetFileName(path);
                if (!Directory.Exists(dir)) continue;
                var files = Directory.GetFiles(dir, name + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")).ToArray();
                var prefab = files.FirstOrDefault(f => f.EndsWith(".prefab"));
                if (prefab != null && (type == typeof(GameObject) || type == typeof(Object))) result = Prefab.Load(prefab);
                else if (files.Length > 0 && type == typeof(TextAsset)) result = new TextAsset(File.ReadAllText(files[0]));
                else if (files.Length > 0 && type != typeof(GameObject) && type != typeof(Object)) result = (Object)Activator.CreateInstance(type, true);
                if (result != null) { result.name = name; break; }
            }
            if (result != null) cache[(path, type)] = result;
            return result;
        }
    }

    /// <summary>Reads prefabs in plain form: one line per object, its path below the root ('.' is the root,
    /// a leading '-' marks an inactive object), then its component names; "quotes" hold names with spaces.</summary>
    public static class Prefab
    {
        public static GameObject Load(string file)
        {
            var root = new GameObject(Path.GetFileNameWithoutExtension(file), true);
            foreach (var raw in File.ReadAllLines(file))
            {
                var tokens = Tokens(raw);
                if (tokens.Count == 0 || tokens[0].StartsWith("#")) continue;
                string path = tokens[0];
                bool inactive = path.StartsWith("-");
                if (inactive) path = path.Substring(1);
                var t = root.transform;
                if (path != ".")
                    foreach (var part in path.Split('/'))
                    {
                        var next = t.Find(part);
                        if (next == null)
                        {
                            next = new GameObject(part, true).transform;
                            next.SetParent(t, false);
                        }
                        t = next;
                    }
                foreach (var c in tokens.Skip(1))
                {
                    var type = Engine.ComponentType(c);
                    if (type == null) Debug.LogError($"{Path.GetFileName(file)}: no component {c}");
                    else t.gameObject.AddComponent(type);
                }
                if (inactive) t.gameObject.activeSelfFlag = false;
            }
            return root;
        }

        /// <summary>Splits a line on spaces, keeping "quoted parts" together.</summary>
        public static List<string> Tokens(string line)
        {
            var list = new List<string>();
            var cur = new System.Text.StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line)
            {
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(ch) && !quoted) { if (any) list.Add(cur.ToString()); cur.Clear(); any = false; }
                else { cur.Append(ch); any = true; }
            }
            if (any) list.Add(cur.ToString());
            return list;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }

    public enum CursorMode { Auto }
    public static class Cursor
    {
        public static Texture2D texture { get; private set; }
        public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode) { texture = tex; }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string name)
        {
            int i = names.IndexOf(name);
            // Unity returns -1 for a name with no layer; this stub adds an unknown non-empty name
            // as a new layer and returns its index.
            if (i < 0 && !string.IsNullOrEmpty(name)) { names.Add(name); i = names.Count - 1; }
            return i;
        }
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Count ? names[layer] : "";
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    /// <summary>Rays hit only the collider of the object the host says is under the pointer (Engine.Pointed).</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, Mathf.Infinity, ~0);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, ~0);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            var go = Engine.Pointed;
            if (!Engine.TakesMouse(go) || (layerMask & 1 << go.layer) == 0) return false;
            var c = go.GetComponent<Collider>();
            // Ray direction and maxDistance are ignored, and point is the object's position, not
            // the surface point Unity reports.
            hit = new RaycastHit { collider = c, point = go.transform.position, distance = Vector3.Distance(ray.origin, go.transform.position) };
            return true;
        }
        public static bool Linecast(Vector3 start, Vector3 end) => Raycast(new Ray(start, end - start), out _);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>A load destroys the scene's objects but DontDestroyOnLoad ones at the start of the next
    /// frame and sets the active scene's name; scene content itself is not here. Index 0 is "Login".</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene.name, buildIndex = Engine.activeScene.buildIndex };
        public static void LoadScene(string name) => Engine.RequestLoad(name);
        /// <summary>
        /// Unity loads the scene at that build index under its own name; here any index but 0 gives
        /// a scene named by the number's text.
        /// </summary>
        public static void LoadScene(int index) => Engine.RequestLoad(index == 0 ? "Login" : index.ToString());
        public static AsyncOperation LoadSceneAsync(string name) => Engine.RequestLoad(name);
    }
}

// Only imported by the game; a namespace needs a type to exist in the assembly.
namespace UnityEngine.PlayerLoop { public struct Initialization { } }
