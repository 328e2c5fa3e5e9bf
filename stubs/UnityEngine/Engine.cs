// Stand-in for the Unity engine: time, input, application, screen, PlayerPrefs, Resources, Debug,
// immediate-mode GUI, Social, WWW, yield instructions and attributes, as the game's scripts use
// them. Values come from the host (Host), which steps the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // No cap applies here: a long dt passes into deltaTime whole, whereas Unity limits
            // deltaTime to Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            time += deltaTime;
            // This is only the sum of the stepped dt values, so it follows simulated frames rather
            // than the wall clock as in Unity; like Unity, it ignores timeScale.
            realtimeSinceStartup += dt;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    /// <summary>
    /// Only None and Escape exist here, while Unity's KeyCode lists every key.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal class State
        {
            public readonly List<Touch> touches = new List<Touch>();
            public readonly List<KeyCode> keysDown = new List<KeyCode>();
            public Vector2? guiClick;
        }
        internal static State current = new State(), next = new State();

        public static int touchCount { get { return current.touches.Count; } }
        public static Touch GetTouch(int index) { return current.touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return current.keysDown.Contains(key); }
        /// <summary>A touch counts as mouse button 0, as Unity simulates by default.</summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && current.touches.Any(t => t.phase == TouchPhase.Began); }
        public static bool GetMouseButton(int button)
        {
            return button == 0 && current.touches.Any(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, Android = 11 }

    public static class Application
    {
        /// <summary>
        /// This always reports Android and never the editor, whatever machine runs the program;
        /// Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// The value is stored but never read: pacing comes only from the dt given to each host
        /// step, while Unity aims to render at this rate.
        /// </summary>
        public static int targetFrameRate { get; set; }
        public static string persistentDataPath { get; internal set; }
        public static void OpenURL(string url) { Host.OpenUrl(url); }
        public static void Quit() { Host.Quit(); }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadAsync(name); }

        /// <summary>The screen is blank: writes a blank PNG of the screen size under persistentDataPath.
        /// It returns at once and the file is written at the end of the frame, as on Android, where it
        /// comes later.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Host.AtEndOfFrame(() =>
            {
                var shot = new Texture2D(Screen.width, Screen.height);
                shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
                File.WriteAllBytes(Path.Combine(persistentDataPath, filename), shot.EncodeToPNG());
            });
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
    }

    /// <summary>Kept in a file under persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store = new Store();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        internal static void Load()
        {
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }
        static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(store)); }
        static void Remove(string key) { store.ints.Remove(key); store.floats.Remove(key); store.strings.Remove(key); }

        public static bool HasKey(string key) { return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key); }
        public static void SetInt(string key, int value) { Remove(key); store.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); store.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); store.strings[key] = value; Save(); }
        public static int GetInt(string key, int defaultValue = 0) { return store.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return store.floats.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return store.strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void DeleteAll() { store = new Store(); Save(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Assets that the host registered, and text files shipped under Resources beside the program.</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            var asset = Host.assets.FirstOrDefault(a => a.path == path && type.IsInstanceOfType(a.asset)).asset;
            if (asset != null || !type.IsAssignableFrom(typeof(TextAsset))) return asset;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Host.assets.Where(a => a.path.StartsWith(path + "/") && a.asset is T).Select(a => (T)a.asset).ToArray();
        }
        /// <summary>
        /// This does nothing and returns nothing here; Unity frees assets that are no longer
        /// referenced and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    /// <summary>Immediate-mode GUI: records what is drawn; a button is true when the host's click of the frame falls in it.</summary>
    public static class GUI
    {
        internal static readonly List<string> drawn = new List<string>();
        static Vector2? click;
        internal static void Begin(Vector2? frameClick) { drawn.Clear(); click = frameClick; }

        public static bool Button(Rect position, string text)
        {
            drawn.Add("Button: " + text);
            if (click.HasValue && position.Contains(click.Value)) { click = null; return true; }
            return false;
        }
        public static void Label(Rect position, string text) { drawn.Add("Label: " + text); }
        public static void DrawTexture(Rect position, Texture image) { drawn.Add("Texture: " + (image ? image.name : "none")); }
    }

    /// <summary>The leaderboard keeps the best score reported per board (Host.ReportedScores).</summary>
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!Host.ReportedScores.TryGetValue(board, out var best) || score > best) Host.ReportedScores[board] = score;
            // The callback runs at once, always with true, and nothing is contacted; in Unity the
            // outcome depends on the active social platform.
            callback?.Invoke(true);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal string name;
        internal object wait;
        internal int frame;
        internal float until;
        internal bool stopped, done;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        internal bool done;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get { return done; } }
    }

    /// <summary>A real HTTP GET through HttpClient, so the usual http_proxy setting applies.</summary>
    public class WWW
    {
        readonly Task<string> request;

        public WWW(string url)
        {
            request = Task.Run(async () =>
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                var response = await client.GetAsync(url);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            });
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.IsCompletedSuccessfully ? request.Result : string.Empty; } }
        public string error
        {
            get { return request.IsFaulted ? request.Exception.GetBaseException().Message : request.IsCanceled ? "timed out" : null; }
        }

        /// <summary>The host lets a frame wait for the answer, as a network faster than a frame would give it.</summary>
        internal bool WaitDone()
        {
            try { request.Wait(TimeSpan.FromSeconds(11)); } catch (AggregateException) { }
            return isDone;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    /// <summary>
    /// The arguments are dropped here; Unity's RangeAttribute keeps them in its min and max fields,
    /// and HeaderAttribute and ContextMenu keep their strings too.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;
        public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormerlySerializedAs : Attribute { public FormerlySerializedAs(string oldName) { } }
}
