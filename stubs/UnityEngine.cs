// A plain stand-in for Unity's UnityEngine, not Unity itself: only the members that Candy Clicker's scripts
// call, plus what the console example (example/) needs to create objects and run them as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object { }

    public class GameObject : Object
    {
        static readonly Dictionary<string, GameObject> tagged = new Dictionary<string, GameObject>();
        readonly List<Component> components = new List<Component>();
        public string name;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "", string tag = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (tag != null) tagged[tag] = this;
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // The newest active object given that tag.
        public static GameObject FindGameObjectWithTag(string tag) =>
            tagged.TryGetValue(tag, out GameObject found) && found.activeSelf ? found : null;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        readonly List<(IEnumerator body, float wait)> routines = new List<(IEnumerator, float)>();

        // Runs the coroutine up to its first yield, as Unity does, and keeps it for RunCoroutines.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, Wait(routine)));
        }

        // Unity's player loop after the Updates: resumes each coroutine whose WaitForSeconds has run out.
        public void RunCoroutines()
        {
            for (int i = routines.Count - 1; i >= 0; i--)
            {
                (IEnumerator body, float wait) = routines[i];
                wait -= Time.deltaTime;
                if (wait > 0) routines[i] = (body, wait);
                else if (body.MoveNext()) routines[i] = (body, Wait(body));
                else routines.RemoveAt(i);
            }
        }

        static float Wait(IEnumerator routine) => routine.Current is WaitForSeconds w ? w.seconds : 0;
    }

    public class StateMachineBehaviour : Object { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    // Art is not shipped: a sprite is a blank placeholder with a name.
    public class Sprite : Object
    {
        public string name;
        public Sprite(string name) { this.name = name; }
    }

    public class Animator : Component
    {
        public string state = "";
        public string trigger;
        public void SetTrigger(string name) => trigger = name;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    // Screen and world coincide: there is no renderer.
    public class Camera : Component
    {
        public static Camera main = new Camera();
        /// <summary>
        /// Returns the position unchanged, unlike Unity, which maps screen pixels through the
        /// camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CandyClicker");
        public static string openedURL;
        public static bool quitRequested;

        // A setting: the folder the game saves in, created when asked for.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            // Unity's persistentDataPath has no setter and creates no folder when read; here it
            // can be set, and reading it creates the folder.
            set { dataPath = value; }
        }

        /// <summary>
        /// Only sets quitRequested, unlike a Unity player, which shuts down; here nothing ends
        /// until Frame sees the flag.
        /// </summary>
        public static void Quit() => quitRequested = true;
        public static void OpenURL(string url) => openedURL = url;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine("[log] " + message);
        public static void LogError(object message) => Console.Error.WriteLine("[error] " + message);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static bool fullScreen;
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }
}
