// Stand-in for the Unity engine, which is not rebuilt here: it holds only the members that the
// scripts in src/ and the example call. What a device would do outside the program it prints as
// one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity also treats a destroyed object as false; this stub checks only for null.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Looks at its own object first, then at the children, as the engine does.
        public T GetComponentInChildren<T>()
        {
            // Unity's default search skips inactive objects; this stub ignores activeSelf.
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found != null)
                    break;
                found = child.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the routine to its end at once, one frame of Time.deltaTime a step.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public class GameObject : Object
    {
        private List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity also runs OnEnable or OnDisable and deactivates children in the hierarchy; this
        /// stub only stores the flag.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        // Calls the method, public or not, on each component that has it, as the engine calls Awake.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components)
            {
                // Unity logs an error by default when no component has the method; this stub skips
                // silently.
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    // Enumerates its direct children. There is no rotation or scale.
    public class Transform : Component, IEnumerable
    {
        private List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }
        public Vector3 position => parent ? parent.position + localPosition : localPosition;

        public void SetParent(Transform newParent)
        {
            // Unity takes null to unparent and removes the child from its old parent; this stub
            // does neither.
            parent = newParent;
            newParent.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// On a root object Unity gives its index among the roots; this stub throws, since parent
        /// is null.
        /// </summary>
        public int GetSiblingIndex() => parent.children.IndexOf(this);

        public void Translate(Vector3 translation) => localPosition += translation;

        public IEnumerator GetEnumerator() => children.GetEnumerator();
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

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public struct Vector2
    {
        public float x, y;

        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Collider2D : Component
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void Play() => Console.WriteLine("sound plays at volume " + volume.ToString(CultureInfo.InvariantCulture));
    }

    public class WaitForFixedUpdate
    {
    }

    public enum SystemLanguage
    {
        English,
        Russian
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Unity asks the operating system; this stub reads LANG, where any value starting with
        /// "ru" means Russian and everything else English.
        /// </summary>
        public static SystemLanguage systemLanguage => (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English;

        /// <summary>
        /// Unity ends the application; this stub only raises quitting.
        /// </summary>
        public static void Quit() => quitting?.Invoke();

        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    // Kept as key=value lines in the working folder, read at first use and written at every change.
    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.txt";
        private static Dictionary<string, string> prefs;

        private static Dictionary<string, string> Prefs
        {
            get
            {
                prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
                return prefs;
            }
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static int GetInt(string key) => HasKey(key) ? int.Parse(Prefs[key], CultureInfo.InvariantCulture) : 0;

        public static float GetFloat(string key) => HasKey(key) ? float.Parse(Prefs[key], CultureInfo.InvariantCulture) : 0;

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        public static void Save() => File.WriteAllLines(file, Prefs.Select(pair => pair.Key + "=" + pair.Value));

        private static void Set(string key, string value)
        {
            Prefs[key] = value;
            Save();
        }
    }

    // A Sprite named after the file where Resources/path.png lies beside the program.
    public static class Resources
    {
        public static Object Load(string path)
        {
            bool found = File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"));
            return found ? new Sprite { name = Path.GetFileName(path) } : null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}

namespace UnityEngine.UI
{
    public class UnityEvent
    {
        private Action listeners;

        public void AddListener(Action call) => listeners += call;

        public void RemoveAllListeners() => listeners = null;

        public void Invoke() => listeners?.Invoke();
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Image : Component
    {
        public Sprite sprite;
        /// <summary>
        /// Unity's Graphic starts white; here the colour starts all zero.
        /// </summary>
        public Color color;
    }

    // Setting value clamps it and invokes onValueChanged, as a scene's slider calls its handler.
    public class Slider : Component
    {
        private float current;

        public float minValue, maxValue;
        public UnityEvent onValueChanged = new UnityEvent();

        public float value
        {
            get => current;
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == current)
                    return;

                current = clamped;
                onValueChanged.Invoke();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Set by the example, which stands for the scene files.
        public static Action<int> loader;

        public static void LoadScene(int sceneBuildIndex) => loader(sceneBuildIndex);
    }
}
