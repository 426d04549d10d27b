// Stand-in for the Unity engine's UnityEngine API (not Unity itself): only the members the scripts
// call, doing plain work in memory. What a player would see or hear is written as one line through
// Engine.Say. The player loop that drives these objects is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        public virtual string name { get { return ownName; } set { ownName = value; } }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        /// <summary>
        /// Activating here only flips the flag and logs a line; Unity runs Awake during
        /// SetActive(true), while here Awake waits for the next frame.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            Engine.Say(name + (value ? " shown" : " hidden"));
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Awake runs at the next Engine frame, not during AddComponent as Unity does for an active
        /// object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool removed;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the named method, private too, after the given seconds of game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Later(this, Engine.Clock + time, () => Call(methodName));
        }

        /// <summary>Runs to the first yield now; resumes after each WaitForSeconds of game time.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            var wait = routine.Current as WaitForSeconds;
            // A yield of anything other than WaitForSeconds, such as null, resumes at the current
            // clock, which is within the same frame when started from Update; Unity resumes it on
            // the next frame.
            Engine.Later(this, Engine.Clock + (wait == null ? 0 : wait.seconds), () => StartCoroutine(routine));
        }

        public static void print(object message)
        {
            Engine.Say(message.ToString());
        }

        internal void Call(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { var m = magnitude; return m > 0 ? this / m : zero; } }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    /// <summary>Position and scale of an object; no hierarchy maths, so position is localPosition.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        public Transform parent { get; private set; }
        Vector3 forward = new Vector3(0, 0, 1);

        public Vector3 position { get { return localPosition; } }
        public void SetParent(Transform parent) { this.parent = parent; }
        /// <summary>
        /// LookAt only sets the axes that Translate uses and leaves eulerAngles alone, and Rotate
        /// only adds to eulerAngles, so it does not turn those axes; in Unity both change one
        /// rotation.
        /// </summary>
        public void LookAt(Transform target) { forward = (target.position - position).normalized; }
        public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }

        /// <summary>Moves along the object's own axes, as last set by LookAt.</summary>
        public void Translate(Vector3 translation)
        {
            var right = Vector3.Cross(Vector3.up, forward).normalized;
            var up = Vector3.Cross(forward, right);
            localPosition = localPosition + right * translation.x + up * translation.y + forward * translation.z;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// This is always 0.02 s times timeScale, where Unity's delta time follows the real frame
        /// time.
        /// </summary>
        public static float deltaTime { get { return (float)(Engine.FrameSeconds * timeScale); } }
    }

    public static class Random
    {
        /// <summary>
        /// A fixed seed of 0, restored by Engine.Reset, makes runs repeat; Unity seeds randomly at
        /// launch.
        /// </summary>
        internal static System.Random source = new System.Random(0);
        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return System.Math.Min(a, b); }
    }

    public enum KeyCode { O }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; Engine.Say("saved " + key + " = " + value); }
        public static void DeleteAll() { ints.Clear(); }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static void LoadLevel(int index) { Engine.Switch(Engine.Scenes.First(s => s.number == index), null); }
        public static void LoadLevel(string name) { Engine.Switch(Engine.Scenes.First(s => s.name == name), null); }

        /// <summary>Progress climbs to 0.9 over a few frames, then isDone, then the scene switches.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation();
            Engine.Switch(Engine.Scenes.First(s => s.number == index), op);
            return op;
        }

        public static void OpenURL(string url) { Engine.Say("opened " + url); }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class Material : Object { public Texture mainTexture; }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
        public Material material { get { return materials[0]; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour { }

    public class AudioSource : Behaviour
    {
        public void Play() { Engine.Say(name + " sound played"); }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        /// <summary>
        /// A clip that was never added throws KeyNotFoundException here, where Unity gives null.
        /// </summary>
        public AnimationState this[string clip] { get { return clips[clip]; } }
        /// <summary>Adds a clip by name, as the editor's clip list does.</summary>
        public void AddClip(string clip) { clips[clip] = new AnimationState(); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
