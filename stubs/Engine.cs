// Stand-in for the Unity player loop (not a Unity API): the host hands it the scene list, loads a
// scene, runs 0.02 s frames and presses keys. Each frame runs Awake, then Start, of the components
// whose objects became active, then FixedUpdate and Update, then the Invokes and coroutines that are
// due, then a pending scene switch.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Scene
    {
        public int number;
        public string name;
        public Action layout;
    }

    public static class Engine
    {
        public const double FrameSeconds = 0.02;
        public static readonly List<Scene> Scenes = new List<Scene>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        /// <summary>Every line written, for the tests to read.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Game time in seconds: the sum of Time.deltaTime over the frames.</summary>
        public static double Clock { get; private set; }

        class Timer { public MonoBehaviour owner; public double due; public Action action; }
        static readonly List<Timer> timers = new List<Timer>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static Scene pending;
        static AsyncOperation pendingOp;

        public static void Say(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Empties the engine: objects, timers, keys, PlayerPrefs, time and the ad services.</summary>
        public static void Reset()
        {
            Objects.Clear(); timers.Clear(); Log.Clear(); pressed.Clear(); released.Clear();
            Input.down.Clear(); Input.up.Clear();
            pending = null; pendingOp = null; Clock = 0;
            Time.timeScale = 1; AudioListener.pause = false;
            Random.source = new System.Random(0);
            PlayerPrefs.DeleteAll();
            Advertisements.Advertisement.gameId = null;
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
        }

        /// <summary>Loads the scene with this number now, as the player does at launch.</summary>
        public static void Load(int number)
        {
            Switch(Scenes.First(s => s.number == number), null);
            SwitchNow();
        }

        public static void Press(KeyCode key) { pressed.Add(key); }
        public static void Release(KeyCode key) { released.Add(key); }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            Clock += FrameSeconds * Time.timeScale;
            Input.down.UnionWith(pressed); Input.up.UnionWith(released);
            pressed.Clear(); released.Clear();

            var fresh = Running(Objects).Where(b => !b.awoken).ToList();
            foreach (var b in fresh) { b.awoken = true; b.Call("Awake"); }
            foreach (var b in fresh) { b.started = true; b.Call("Start"); }
            foreach (var b in Running(Objects).Where(b => b.started).ToList()) b.Call("FixedUpdate");
            foreach (var b in Running(Objects).Where(b => b.started).ToList()) b.Call("Update");

            foreach (var t in timers.OrderBy(t => t.due).ToList())
            {
                if (t.due > Clock + 1e-9 || !Alive(t.owner) || !t.owner.gameObject.activeSelf) continue;
                timers.Remove(t);
                t.action();
            }
            timers.RemoveAll(t => !Alive(t.owner));

            if (pendingOp != null && !pendingOp.isDone)
            {
                if (pendingOp.progress >= 0.9f) pendingOp.isDone = true;
                else pendingOp.progress = Math.Min(0.9f, pendingOp.progress + 0.3f);
            }
            else if (pending != null) SwitchNow();
            Input.down.Clear(); Input.up.Clear();
        }

        internal static void Later(MonoBehaviour owner, double due, Action action)
        {
            timers.Add(new Timer { owner = owner, due = due, action = action });
        }

        internal static void Switch(Scene scene, AsyncOperation op)
        {
            pending = scene;
            pendingOp = op;
        }

        static void SwitchNow()
        {
            var scene = pending;
            pending = null; pendingOp = null;
            foreach (var o in Objects.Where(o => !o.kept)) o.destroyed = true;
            Objects.RemoveAll(o => !o.kept);
            scene.layout();
            Say("scene " + scene.number + " " + scene.name);
        }

        static bool Alive(Component c) { return !c.gameObject.destroyed && !c.removed; }

        static IEnumerable<MonoBehaviour> Running(IEnumerable<GameObject> objects)
        {
            return objects.ToList().Where(o => o.activeSelf).SelectMany(o => o.components.ToList()).OfType<MonoBehaviour>()
                .Where(b => b.enabled && Alive(b));
        }

        /// <summary>Takes a component off its object, as Destroy does.</summary>
        internal static void Remove(Component c) { c.removed = true; c.gameObject.components.Remove(c); }
    }
}
