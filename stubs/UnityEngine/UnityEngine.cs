// A plain stand-in for the Unity engine, which can't run here: only the members that the game's
// scripts call, and what a host (example/) needs to build a scene and run its frames. No physics,
// drawing or scene files.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3 { x = v.x, y = v.y };
    }

    /// <summary>A rectangle on the screen in pixels, origin bottom left as touch positions are.</summary>
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public class Object
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool destroyed;

        /// <summary>The object is gone at once: hidden, and gets no more messages.</summary>
        public static void Destroy(Object obj) => obj.destroyed = true;
    }

    public class GameObject : Object
    {
        public string name;
        public GameObject parent;
        bool active = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; }

        public GameObject gameObject => this;
        public GUIText guiText => GetComponent<GUIText>();
        public bool activeInHierarchy => active && !destroyed && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method of that name, public or not, on each script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (destroyed) return;
            foreach (var script in components.OfType<MonoBehaviour>())
                script.GetType().GetMethod(methodName, AnyInstance)?.Invoke(script, value == null ? null : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public GUIText guiText => gameObject.guiText;
        public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
    }

    public class Collider : Component { }

    public class GUIElement : Component
    {
        public Rect pixelRect;

        public bool HitTest(Vector3 screenPosition) => gameObject.activeInHierarchy && pixelRect.Contains(screenPosition);
    }

    public class GUIText : GUIElement
    {
        public string text;
    }

    public class GUITexture : GUIElement { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The host's clock, in seconds; the host moves it on.</summary>
    public static class Time
    {
        public static double time;
    }

    public class MonoBehaviour : Component
    {
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> waiting = new List<(MonoBehaviour, IEnumerator, double)>();

        /// <summary>Runs the named method to its first yield at once; a WaitForSeconds resumes it that many seconds later.</summary>
        public void StartCoroutine(string methodName, object value)
        {
            Run(this, (IEnumerator)GetType().GetMethod(methodName, AnyInstance).Invoke(this, new[] { value }));
        }

        static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        /// <summary>Resumes the coroutines whose time has come, unless their object is gone or hidden.</summary>
        public static void ResumeCoroutines()
        {
            var due = waiting.FindAll(w => w.due <= Time.time);
            waiting.RemoveAll(w => w.due <= Time.time);
            foreach (var w in due.Where(w => w.owner.gameObject.activeInHierarchy))
                Run(w.owner, w.routine);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets the touches of each frame.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    /// <summary>Saved to PlayerPrefs.txt in the working directory, one key=value a line, and read back on the first read.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => values = new Dictionary<string, int>();
    }

    /// <summary>Keeps the build index asked for; the host loads that scene at the end of the frame.</summary>
    public static class Application
    {
        public static int? loadingLevel;
        public static void LoadLevelAsync(int index) => loadingLevel = index;
    }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }
}
