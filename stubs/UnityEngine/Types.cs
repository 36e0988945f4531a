// Stand-in for the Unity engine (not the engine): maths, colour, time, input, PlayerPrefs, Resources,
// logging, attributes and the yield instructions of coroutines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : new Vector2();
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float distance = d.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + d * (maxDistanceDelta / distance);
        }
    }

    /// <summary>
    /// A rotation is kept only as Euler angles, with no rotation maths, and identity is the
    /// all-zero default, unlike Unity's quaternion, whose identity has w of 1.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float width, height;
        public Rect(float width, float height) { this.width = width; this.height = height; }
        public Vector2 size => new Vector2(width, height);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0, 1);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color Lerp(Color x, Color y, float t) =>
            new Color(Mathf.Lerp(x.r, y.r, t), Mathf.Lerp(x.g, y.g, t), Mathf.Lerp(x.b, y.b, t), Mathf.Lerp(x.a, y.a, t));
        public static implicit operator Color32(Color c) => new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
        static byte Byte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255);
        /// <summary>
        /// Prints hex such as #FFFFFFFF through the Color32 form; Unity prints Color and Color32 as
        /// RGBA(...) lists of their components.
        /// </summary>
        public override string ToString() => ((Color32)this).ToString();
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        public override string ToString() => $"#{r:X2}{g:X2}{b:X2}{a:X2}";
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0) };

        /// <summary>
        /// Alpha here is blended from the colour keys, as this stub has no alpha keys; Unity takes
        /// a gradient's alpha only from its alpha keys.
        /// </summary>
        public Color Evaluate(float time)
        {
            var keys = colorKeys.OrderBy(k => k.time).ToArray();
            if (time <= keys[0].time) return keys[0].color;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Color.Lerp(keys[i - 1].color, keys[i].color, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].color;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
            realtimeSinceStartup += seconds;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = time = realtimeSinceStartup = 0;
        }
    }

    public enum KeyCode
    {
        Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftShift = 304
    }

    /// <summary>Input of the current frame; the host sets it, and one-frame input clears after the frame.</summary>
    public static class Input
    {
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseHeld, mouseUp;
        public static Vector3 mousePosition;
        public static int touchCount;

        public static bool anyKeyDown => keysDown.Count > 0;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Only the left button (0) is tracked; other buttons always read false here, unlike Unity,
        /// which reports them.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        public static void SetMouseButton(bool held)
        {
            mouseUp = mouseHeld && !held;
            mouseHeld = held;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseUp = false;
        }

        internal static void Reset()
        {
            EndFrame();
            mouseHeld = false;
            mousePosition = Vector3.zero;
            touchCount = 0;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this run; Unity writes PlayerPrefs to storage so they
        /// outlast the process.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.txt beside the build; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Only text files under the build's Resources folder are found, and they are always
            // read as TextAsset, so asking for another type gives null; Unity loads any asset type
            // from its packed resources.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error; Unity sends them to its console and log file.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.Error.WriteLine(format, args);
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public static class Application
    {
        public static void Quit() => Engine.quitRequested = true;
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeFieldAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        internal int sceneIndex;
        public float progress;
        public bool allowSceneActivation = true;
    }
}
