// Stand-in for the Unity engine (UnityEngine), written for this project: time, input, screen, application, logging, assets and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1;

        public static float deltaTime { get; internal set; }
        public static float time => (float)PlayerLoop.time;
        public static float timeScale { get => scale; set => scale = value < 0 ? 0 : value; }
    }

    /// <summary>
    /// Only the names match Unity's KeyCode. The numbers behind them differ, since Unity's values
    /// follow character codes, for example Escape is 27.
    /// </summary>
    public enum KeyCode
    {
        Escape,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        Alpha6,
        Y,
    }

    public static class Input
    {
        private static readonly bool[] held = new bool[3];
        private static readonly bool[] down = new bool[3];
        private static readonly bool[] up = new bool[3];
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>Mouse position in screen pixels.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Presses a mouse button: down for the next frame, held until released.</summary>
        public static void PressMouseButton(int button) { down[button] = true; held[button] = true; }

        /// <summary>Releases a mouse button: up for the next frame.</summary>
        public static void ReleaseMouseButton(int button) { up[button] = true; held[button] = false; }

        /// <summary>Presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void EndFrame()
        {
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            keysDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            Array.Clear(held, 0, 3);
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;

        /// <summary>
        /// The new size applies at once. Unity applies a resolution change only after the current
        /// frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        private static string dataPath;

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The folder for saved data: the environment setting GAME_DATA_PATH, else a folder in the
        /// user's local application data. Tests point it at a temporary folder.
        /// </summary>
        public static string persistentDataPath
        {
            get => dataPath ??= Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LaneDefence");
            // Unity's persistentDataPath has no setter. Here code and tests can assign it.
            set => dataPath = value;
        }

        public static void Quit() => PlayerLoop.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset under a path, as the Resources folder holds it.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out var a) ? a as T : null;
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Unlike Unity's JsonUtility, System.Text.Json also writes public properties and
        /// dictionaries. It skips private fields marked SerializeField, which JsonUtility writes.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public sealed class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
