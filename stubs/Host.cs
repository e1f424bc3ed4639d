// The host's side of the Unity stand-in, the engine's part that the example and the tests play:
// scenes built in code, frames run at 60 a second, held keys, taps, collisions, and a reset of all
// static state of the stand-ins.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Host
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static string pending, scene = "";
        internal static double clock;

        public static IEnumerable<GameObject> Objects => objects;
        public static IEnumerable<KeyValuePair<string, int>> Prefs => PlayerPrefs.values;

        // Registers how the scene of that name is built.
        public static void Scene(string name, Action build) => scenes[name] = build;

        public static void Start(string firstScene)
        {
            SceneManagement.SceneManager.LoadScene(firstScene);
            Frame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60f); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Hold(KeyCode key, float seconds)
        {
            Input.held.Add(key);
            Run(seconds);
            Input.held.Remove(key);
        }

        // A button's click: the public method on every active script that has it.
        public static int Tap(string method) => Scripts().Count(s => Call(s, method, true));

        // An object of that tag collides with whatever active script handles it.
        public static void Hit(string tag)
        {
            // OnCollisionEnter reaches every active script whether or not its object has a
            // collider, with no physics involved, unlike Unity.
            Collider other = new GameObject(tag) { tag = tag }.AddComponent<Collider>();
            foreach (MonoBehaviour script in Scripts())
            {
                Call(script, "OnCollisionEnter", false, new Collision(other));
            }
        }

        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            pending = null;
            scene = "";
            clock = 0;
            Time.timeScale = 1f;
            PlayerPrefs.values.Clear();
            Input.held.Clear();
            GoogleIAB.bought.Clear();
            GoogleIABManager.Reset();
            AdMobAndroid.ready = false;
            Advertisement.isInitialized = false;
        }

        static bool Call(MonoBehaviour script, string method, bool publicOnly, object argument = null)
        {
            MethodInfo info = script.GetType().GetMethod(method, publicOnly ? BindingFlags.Instance | BindingFlags.Public : Any);
            if (info == null || info.GetParameters().Length != (argument == null ? 0 : 1))
            {
                return false;
            }
            info.Invoke(script, argument == null ? null : new[] { argument });
            return true;
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Calls the method on each script that is still alive and active when its turn comes.
        static void Each(string method, Func<MonoBehaviour, bool> which)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.destroyed && script.gameObject.activeInHierarchy && which(script))
                {
                    Call(script, method, false);
                }
            }
        }

        static void Frame()
        {
            if (pending != null)
            {
                Load();
            }
            Each("Awake", s => !s.awoken && (s.awoken = true));
            Each("Start", s => s.awoken && !s.started && (s.started = true));
            Time.deltaTime = Time.timeScale / 60f;
            clock += Time.deltaTime;
            // Runs once every frame with that frame's deltaTime, unlike Unity, which runs
            // FixedUpdate on its own fixed step, zero or more times a frame.
            Each("FixedUpdate", s => s.started);
            Each("Update", s => s.started);
            while (invokes.Count > 0 && invokes.Min(i => i.due) <= clock + 1e-6)
            {
                var due = invokes.OrderBy(i => i.due).First();
                invokes.Remove(due);
                if (!due.script.destroyed)
                {
                    Call(due.script, due.method, false);
                }
            }
            Each("LateUpdate", s => s.started);
        }

        static void Load()
        {
            string name = pending;
            pending = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Console.WriteLine($"Scene '{name}' couldn't be loaded");
                return;
            }
            objects.Where(o => !o.kept).ToList().ForEach(Object.Destroy);
            invokes.RemoveAll(i => i.script.destroyed);
            scene = name;
            Console.WriteLine($"== scene {name} ==");
            build();
        }
    }
}
