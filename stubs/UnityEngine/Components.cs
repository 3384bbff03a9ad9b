// Stand-in for the Unity engine, not Unity itself: components that only keep the state the scripts set and read
// (no renderer, physics engine or audio), and the static services: Time, Input, Screen, PlayerPrefs, Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Set by Engine.Frame in fixed steps, unlike Unity, where deltaTime, time and frameCount
        /// are read-only and measured.
        /// </summary>
        public static float time, deltaTime, timeScale = 1;
        public static int frameCount;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, C, R }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Fed by the host for one frame at a time.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 800, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 800;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory, unlike Unity, which saves PlayerPrefs between runs.
        /// </summary>
        static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
        public static IEnumerable<KeyValuePair<string, object>> all => prefs;
        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        internal abstract void Bounds(out Vector3 center, out Vector3 extents);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Bounds(out Vector3 c, out Vector3 extents)
        {
            Quaternion r = transform.rotation;
            c = transform.position + r * center;
            Vector3 ax = r * new Vector3(size.x / 2, 0, 0), ay = r * new Vector3(0, size.y / 2, 0), az = r * new Vector3(0, 0, size.z / 2);
            extents = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;

        internal override void Bounds(out Vector3 c, out Vector3 extents)
        {
            c = transform.position + transform.rotation * center;
            extents = new Vector3(radius, height / 2, radius);
        }
    }

    public class Rigidbody : Component
    {
        public float explosionForce;
        /// <summary>
        /// Only records the force; unlike Unity, the body does not move.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) => this.explosionForce = explosionForce;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        /// <summary>
        /// Triggers only pile up in a list; Unity consumes a trigger when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void Play() => played.Add(clip);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a shader, unlike Unity, which returns null for one it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
    }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;

        // As in Unity, reading material gives this renderer a material of its own.
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    shared = shared == null ? new Material() : new Material { color = shared.color, shader = shared.shader };
                    instanced = true;
                }
                return shared;
            }
        }
    }

    public class MeshFilter : Component { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}
