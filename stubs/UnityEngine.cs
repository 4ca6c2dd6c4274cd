// Plain stand-in for the Unity engine (namespace UnityEngine), with only the members that the menu
// scripts, the example and the tests call. Nothing is drawn or heard: a sound played, an address
// opened, a scene loaded and quit are printed. Engine is the stand-in's own: it loads a scene and
// runs its frames the way Unity does (OnEnable when an object becomes active, Start before a
// behaviour's first Update, Update each frame, Invoke and coroutines on time scaled by
// Time.timeScale).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // This stub gives every object a RectTransform, whereas in Unity a new GameObject gets
            // a plain Transform.
            transform = AddComponent<RectTransform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating calls no OnDisable here, and activating calls OnEnable but never Awake.
        /// Unity calls OnDisable on deactivation and calls Awake before the first OnEnable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (activeInHierarchy) Enable();
        }

        void Enable()
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b.enabled)) Engine.Call(behaviour, "OnEnable");
            for (int i = 0; i < transform.childCount; i++)
                if (transform.GetChild(i).gameObject.activeSelf) transform.GetChild(i).gameObject.Enable();
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method on every script of this object, with value as its argument if it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            var receivers = components.OfType<MonoBehaviour>().Select(b => (b, method: Engine.Method(b, methodName))).Where(r => r.method != null).ToList();
            if (receivers.Count == 0) Console.WriteLine($"SendMessage {methodName} has no receiver!");
            foreach (var (receiver, method) in receivers)
                method.Invoke(receiver, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In this stub enabled is a plain field, so changing it calls neither OnEnable nor
        /// OnDisable, unlike Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.Later(time, () => Engine.Call(this, methodName));

        public static void print(object message) => Console.WriteLine(message);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float a;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Saved values, read once from the plain file PlayerPrefs.txt in the working folder and written back on each change.</summary>
    public static class PlayerPrefs
    {
        const string Path = "PlayerPrefs.txt";

        static readonly Dictionary<string, int> prefs = File.Exists(Path)
            ? File.ReadAllLines(Path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        static void Write() => File.WriteAllLines(Path, prefs.Select(pair => pair.Key + "=" + pair.Value));

        public static int GetInt(string key) => prefs.TryGetValue(key, out var value) ? value : 0;
        public static bool HasKey(string key) => prefs.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
            Write();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Write();
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void LoadLevel(string name) => Console.WriteLine("Application loads the scene " + name);
        public static void OpenURL(string url) => Console.WriteLine("Application opens " + url);

        public static void Quit()
        {
            Console.WriteLine("Application quits");
            quitting?.Invoke();
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine("AudioSource plays " + clip.name);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>The stand-in's own: loads a scene and runs its frames, 60 to a second.</summary>
    public static class Engine
    {
        const float FrameTime = 1f / 60;
        static GameObject scene;
        static readonly List<(float due, Action action)> later = new List<(float, Action)>();

        /// <summary>Runs at the end of each frame, after the scripts' Update, Invoke and coroutines.</summary>
        public static event Action frameEnd;

        /// <summary>Makes root, built inactive with all its fields set, the running scene and activates it.</summary>
        public static void Load(GameObject root)
        {
            scene = root;
            later.Clear();
            Time.time = 0;
            root.SetActive(true);
        }

        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
            {
                Time.deltaTime = FrameTime * Time.timeScale;
                Time.time += Time.deltaTime;
                var live = Live(scene).ToList();
                foreach (var behaviour in live.Where(b => !b.started))
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine) Step(routine);
                }
                foreach (var behaviour in live) Call(behaviour, "Update");
                var due = later.Where(l => l.due <= Time.time).ToList();
                later.RemoveAll(l => l.due <= Time.time);
                foreach (var l in due) l.action();
                frameEnd?.Invoke();
            }
        }

        static IEnumerable<MonoBehaviour> Live(GameObject gameObject) => !gameObject.activeSelf
            ? Enumerable.Empty<MonoBehaviour>()
            : gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled).Concat(
                Enumerable.Range(0, gameObject.transform.childCount).SelectMany(i => Live(gameObject.transform.GetChild(i).gameObject)));

        static void Step(IEnumerator routine)
        {
            // When Start's routine yields anything other than a WaitForSeconds, its next step is
            // due at the current Time.time, so Run resumes it in that same frame after Update. In
            // Unity, such a coroutine resumes on the next frame.
            if (routine.MoveNext()) Later(routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => Step(routine));
        }

        internal static void Later(float delay, Action action) => later.Add((Time.time + delay, action));

        internal static MethodInfo Method(object target, string name) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        internal static object Call(object target, string name) =>
            Method(target, name)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
