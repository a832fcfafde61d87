// Stand-in for the Unity engine, which is not on these machines: only the members that the game's
// scripts call (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.SceneManagement),
// plus Host, the small player loop that the example and the tests step frame by frame. It is not
// Unity: there is no renderer, the example prints the screen as text and a played clip is a line.
using System;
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
        internal bool destroyed;

        /// <summary>Removes the object at the end of the frame; a GameObject goes with its children.</summary>
        public static void Destroy(Object obj)
        {
            Host.destroyQueue.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Each object gets a RectTransform, so casting transform to RectTransform, as
            // GridLayout does, always works here; in Unity a new GameObject gets a plain
            // Transform.
            AddComponent<RectTransform>();
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Host.Added(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            active = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        /// <summary>World position: the parent's position plus localPosition.</summary>
        public Vector3 position
        {
            // Parent scale and rotation are ignored, unlike Unity, where a parent's scale and
            // rotation also apply to its children's world positions.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the named method of this component after that much game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Call { owner = this, method = methodName, due = Host.time + time });
        }
    }

    /// <summary>
    /// The player loop of the stand-in. Load builds scene 0 through the builder the host registers;
    /// Run steps frames of a fixed 0.02 s: due invokes, Start, Update of every active component,
    /// then the destroys and a scene load asked for during the frame.
    /// </summary>
    public static class Host
    {
        internal class Call
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        internal const float FrameTime = 0.02f;
        internal static double time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static bool loadPending;
        static List<MonoBehaviour> awakeLater; // set while a scene is being built
        static Action buildScene0;

        /// <summary>Set by Application.Quit: the host ends the program.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>Starts the program: registers scene 0's builder and loads it, reading the saved prefs anew.</summary>
        public static void Load(Action scene0)
        {
            buildScene0 = scene0;
            quitRequested = false;
            PlayerPrefs.Forget();
            LoadScene();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--)
            {
                Frame();
            }
        }

        static void Frame()
        {
            time += FrameTime;
            foreach (Call call in invokes.Where(c => c.due <= time + 1e-6).OrderBy(c => c.due).ToList())
            {
                invokes.Remove(call);
                Send(call.owner, call.method);
            }
            List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live)
            {
                Send(behaviour, "Update");
            }
            foreach (Object obj in destroyQueue.ToList())
            {
                Remove(obj);
            }
            destroyQueue.Clear();
            if (loadPending)
            {
                LoadScene();
            }
        }

        internal static void LoadScene()
        {
            loadPending = false;
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            awakeLater = new List<MonoBehaviour>();
            buildScene0();
            List<MonoBehaviour> built = awakeLater;
            awakeLater = null;
            built.ForEach(b => Send(b, "Awake"));
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                if (awakeLater != null)
                {
                    awakeLater.Add(behaviour);
                }
                else
                {
                    Send(behaviour, "Awake");
                }
            }
        }

        /// <summary>Calls a parameterless method found by name at any access level, as Unity does.</summary>
        internal static void Send(Component target, string method)
        {
            target.GetType()
                .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void Remove(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--)
                {
                    Remove(go.transform.GetChild(i).gameObject);
                }
                go.transform.SetParent(null, false);
                objects.Remove(go);
                invokes.RemoveAll(c => c.owner.gameObject == go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                invokes.RemoveAll(c => c.owner == component);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s every frame, unlike Unity, where it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => Host.FrameTime;
    }

    public static class Application
    {
        public static void Quit()
        {
            // Only raises the flag that Program checks to end its loop; Unity closes the player
            // itself.
            Host.quitRequested = true;
        }
    }

    /// <summary>Typed saved values, kept in a text file (PLAYERPREFS_FILE, else playerprefs.txt) written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is { Length: > 0 } path ? path : "playerprefs.txt";

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string[] parts in File.ReadAllLines(FilePath).Select(l => l.Split('\t', 3)).Where(f => f.Length == 3))
                        {
                            values[parts[1]] = parts[0] switch
                            {
                                "int" => int.Parse(parts[2], CultureInfo.InvariantCulture),
                                "float" => float.Parse(parts[2], CultureInfo.InvariantCulture),
                                _ => parts[2],
                            };
                        }
                    }
                }
                return values;
            }
        }

        internal static void Forget()
        {
            values = null;
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(v => v.Value switch
            {
                int i => "int\t" + v.Key + "\t" + i.ToString(CultureInfo.InvariantCulture),
                float f => "float\t" + v.Key + "\t" + f.ToString("R", CultureInfo.InvariantCulture),
                _ => "string\t" + v.Key + "\t" + v.Value,
            }));
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Every change rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until PlayerPrefs.Save or a normal quit.
            Save();
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Resources
    {
        /// <summary>One Sprite per file in Resources/path beside the program, named by the file name without its extension.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            // Only Sprites are made, from plain files sorted by ordinal name; any other T gives an
            // empty array, unlike Unity, which loads assets of that type.
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new Sprite(Path.GetFileNameWithoutExtension(f), path)).OfType<T>().ToArray();
        }
    }

    public class Sprite : Object
    {
        /// <summary>The Resources folder the sprite came from, for the text screen.</summary>
        public readonly string folder;

        public Sprite(string name, string folder = "")
        {
            this.name = name;
            this.folder = folder;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>The speaker's stand-in: a played clip is printed as one line.</summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // Nothing is played; the clip's name and volume are printed, unlike Unity's
            // AudioSource, which sounds the clip.
            Console.WriteLine("note " + clip.name + " " + volumeScale.ToString("0.00", CultureInfo.InvariantCulture));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min to max, max excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        /// <summary>Hue, saturation and value, each 0 to 1, to an RGB colour.</summary>
        public static Color HSVToRGB(float H, float S, float V)
        {
            float h = (H - (float)Math.Floor(H)) * 6;
            int sector = (int)h;
            float f = h - sector;
            float p = V * (1 - S), q = V * (1 - S * f), t = V * (1 - S * (1 - f));
            return sector switch
            {
                0 => new Color(V, t, p),
                1 => new Color(q, V, p),
                2 => new Color(p, V, t),
                3 => new Color(p, q, V),
                4 => new Color(t, p, V),
                _ => new Color(V, p, q),
            };
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;
    }

    public class Image : Component
    {
        public Sprite sprite;
        /// <summary>
        /// Starts as all zeros, transparent black, while a Unity Image starts white.
        /// </summary>
        public Color color;
    }

    public class Slider : Component
    {
        /// <summary>
        /// A plain field: setting it neither clamps to the slider's range nor raises
        /// onValueChanged, both of which Unity's Slider does, so Program calls ChangeH and the
        /// others itself.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the whole scene is destroyed and scene 0 is built again.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // The index is ignored, and scene 0 is always built again at the end of the frame,
            // unlike Unity, which loads the scene of that index.
            Host.loadPending = true;
        }
    }
}
