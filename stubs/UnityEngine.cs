// Stand-in for Unity's engine (UnityEngine), which no registry serves: the members the game's
// scripts call, enough to run them in a .NET process. Engine.cs runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Component { return Engine.All<T>().FirstOrDefault(); }
        /// <summary>
        /// DontDestroyOnLoad does nothing in this stub, unlike Unity, where it keeps the object
        /// alive when another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get { return active; } }
        /// <summary>
        /// Only the flag changes in this stub, unlike Unity, which also calls OnEnable or OnDisable
        /// on the object's scripts and affects its children.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// The name must match exactly in this stub, unlike Unity, where a name with slashes is
        /// read as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Objects.FirstOrDefault(o => o.active && o.name == name); }

        public void SendMessage(string methodName, object value = null)
        {
            // A name that no script defines is skipped silently in this stub, unlike Unity, which
            // by default logs an error when the message has no receiver.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        // Calls a method of this script by name, as Unity's messages do; missing arguments are defaults.
        internal object Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName);
            if (method == null)
                return null;
            object[] values = new object[method.GetParameters().Length];
            Array.Copy(args, values, Math.Min(args.Length, values.Length));
            return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, values, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine((System.Collections.IEnumerator)Call(methodName)); }
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Engine.Begin(new Coroutine(this, routine, null)); }
        public void StopCoroutine(Coroutine routine) { Engine.Routines.Remove(routine); }

        public void Invoke(string methodName, float time) { Engine.Begin(new Coroutine(this, Later(methodName, time, false, 0), methodName)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Begin(new Coroutine(this, Later(methodName, time, true, repeatRate), methodName)); }
        public void CancelInvoke(string methodName) { Engine.Routines.RemoveAll(c => c.owner == this && c.invoke == methodName); }

        System.Collections.IEnumerator Later(string methodName, float time, bool repeat, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
            while (repeat)
            {
                yield return new WaitForSeconds(repeatRate);
                Call(methodName);
            }
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly System.Collections.IEnumerator routine;
        internal readonly string invoke;
        internal float wait;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine, string invoke)
        {
            this.owner = owner;
            this.routine = routine;
            this.invoke = invoke;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        /// <summary>
        /// The local position is the world position in this stub, because no transform has a
        /// parent, unlike Unity, where it is relative to the parent.
        /// </summary>
        public Vector3 localPosition { get { return position; } set { position = value; } }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// Compares the components exactly in this stub, unlike Unity's ==, which also counts
        /// nearly equal vectors as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    // A blank placeholder: a name and a size in world units.
    public class Sprite : Object
    {
        public Bounds bounds;
        public Texture texture = new Texture();
        /// <summary>
        /// Unity gives Sprite no public constructor and makes sprites through Sprite.Create, while
        /// this stub builds one directly.
        /// </summary>
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            bounds.size = new Vector3(width, height);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Material material = new Material();
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public int sortingOrder;
    }

    // Keeps the state it was told to play.
    public class Animator : Behaviour
    {
        public string currentState;
        public void Play(string stateName) { currentState = stateName; }
    }

    public class AudioClip : Object { }

    // No sound device: keeps the clip, its volume, loop and whether it plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    // An orthographic camera looking along +z.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Gives the first Camera found in this stub, unlike Unity, which looks for the camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x - 0.5f) * width, center.y + (position.y - 0.5f) * height, center.z + position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(position), new Vector3(0, 0, 1)); }
    }

    public static class Screen
    {
        public static int width, height;
    }

    public enum KeyCode { A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum RuntimePlatform { OSXEditor, WindowsPlayer, WindowsEditor, Android, IPhonePlayer }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // What the next frame sees is set by the start or a test; keys and touches last one frame.
    public static class Input
    {
        public static bool multiTouchEnabled;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        static bool pressed, wasPressed;
        static readonly List<KeyCode> keys = new List<KeyCode>();

        public static void SetMouse(Vector3 position, bool isPressed) { mousePosition = position; pressed = isPressed; }
        public static void PressKey(KeyCode key) { keys.Add(key); }

        /// <summary>
        /// Only "Fire1" is known in this stub, and it maps to the mouse press; Unity reads the
        /// Input Manager's buttons and throws on a name it does not know.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && pressed && !wasPressed; }
        /// <summary>
        /// The button number is ignored in this stub, unlike Unity, which tells the left, right and
        /// middle buttons apart.
        /// </summary>
        public static bool GetMouseButton(int button) { return pressed; }
        public static bool GetMouseButtonUp(int button) { return !pressed && wasPressed; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        internal static void EndFrame()
        {
            wasPressed = pressed;
            keys.Clear();
            touches = new Touch[0];
        }
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    // The rays go along +z: a box is hit when it holds the ray's point in x and y.
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction)
        {
            return Engine.All<BoxCollider>().Where(c => c.enabled && Engine.InBox(c.transform.position, c.size, origin))
                .Select(c => new RaycastHit { collider = c, point = origin }).ToArray();
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction).FirstOrDefault(); }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            return Engine.All<BoxCollider2D>().Where(c => c.enabled && Engine.InBox(c.transform.position, c.size, origin))
                .Select(c => new RaycastHit2D { collider = c }).ToArray();
        }
    }

    // Kept in a JSON file, so that a second start loads what the first saved.
    public static class PlayerPrefs
    {
        static string filePath;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                values = File.Exists(value) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(value)) : new Dictionary<string, string>();
            }
        }

        public static string GetString(string key) { return values.TryGetValue(key, out string value) ? value : ""; }
        /// <summary>
        /// A number saved with SetString is parsed here, unlike Unity, which keeps ints and strings
        /// apart and gives 0 for a string key.
        /// </summary>
        public static int GetInt(string key) { return int.TryParse(GetString(key), out int value) ? value : 0; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            // Writes the file on every change in this stub, unlike Unity, which writes on quit or
            // on PlayerPrefs.Save.
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save()
        {
            if (filePath != null)
                File.WriteAllText(filePath, JsonSerializer.Serialize(values));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        /// <summary>
        /// Only prints the link in this stub, unlike Unity, which opens it in the browser; tests
        /// read the printed text.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Opened " + url); }
    }

    // Stand-in for the platform's leaderboard service.
    public static class Social
    {
        public static void ShowLeaderboardUI() { Console.WriteLine("Leaderboard opened"); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
