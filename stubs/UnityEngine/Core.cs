// Stand-in for Unity's small engine types: Time, Mathf, Random, Vector3, Color, Debug, PlayerPrefs
// (in memory for the run), Input (driven by the host), AudioSource and AudioClip (what is heard is
// printed), SpriteRenderer, AsyncOperation and the Inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random();

        /// <summary>Integer range: the upper bound is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    /// <summary>The player log is standard error, never the screen.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    /// <summary>
    /// One pointer (mouse button 0). The host presses it on an object (what a collider under the
    /// pointer would be), moves it and releases it; the object pressed gets OnMouseUp next frame.
    /// </summary>
    public static class Input
    {
        static bool held;
        internal static bool pressedThisFrame, releasedThisFrame;
        static GameObject pressed;
        internal static GameObject released;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && pressedThisFrame; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && releasedThisFrame; }

        /// <summary>Stand-in only.</summary>
        public static void Press(Vector3 position, GameObject target)
        {
            held = pressedThisFrame = true;
            mousePosition = position;
            pressed = target;
        }

        /// <summary>Stand-in only.</summary>
        public static void Move(Vector3 position) { mousePosition = position; }

        /// <summary>Stand-in only.</summary>
        public static void Release()
        {
            held = false;
            releasedThisFrame = true;
            released = pressed;
            pressed = null;
        }

        internal static void Reset()
        {
            held = pressedThisFrame = releasedThisFrame = false;
            pressed = released = null;
            mousePosition = Vector3.zero;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Stand-in only: a named blank clip.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Prints "♪ clip" on standard output for what is played at a volume above 0.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Hear(clip);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip oneShot) { Hear(oneShot); }

        void Hear(AudioClip heard)
        {
            if (volume > 0 && heard != null) Console.WriteLine("♪ " + heard.name);
        }
    }

    public class SpriteRenderer : Behaviour { }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
