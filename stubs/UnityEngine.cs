// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the scripts in src/ call, plus EngineHost, the engine's own part (loading scenes,
// running frames, pressing keys), which a host program such as example/ drives. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// Removes a component or unloads a GameObject at once, unlike Unity, which destroys it
        /// after the current Update loop; here it is gone from GetComponent and Find within the
        /// same frame. Any other object, such as a material, is left as it is here, though Unity
        /// would destroy it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else if (obj is GameObject gameObject)
            {
                EngineHost.Unload(gameObject);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.Components().OfType<T>().FirstOrDefault(c => !(c is Behaviour b) || b.enabled);
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag { get; set; }
        public Transform transform { get; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        /// <summary>
        /// Activation wakes the object and its active children, Awake once and OnEnable each time,
        /// as in Unity. Deactivation sends no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (value && activeInHierarchy && !EngineHost.loading)
                EngineHost.Activate(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null)
                return own;
            return transform.children.Where(c => c.gameObject.activeSelf)
                .Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && !EngineHost.loading)
                EngineHost.Wake(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public static GameObject Find(string name)
        {
            return EngineHost.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineHost.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Vector3 eulerAngles { get; set; }
        public Transform root { get { return parent == null ? this : parent.root; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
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

        public override string ToString()
        {
            // Prints each float in full, unlike Unity, which rounds each to a fixed number of
            // decimals.
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Material : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class SkinnedMeshRenderer : Component
    {
        Material[] slots = new Material[1];

        public Material[] materials
        {
            get { return (Material[])slots.Clone(); }
            set { slots = (Material[])value.Clone(); }
        }

        public Material material
        {
            // Returns the slot's material itself, unlike Unity, which makes and returns an
            // instance of the shared material the first time.
            get { return slots[0]; }
            set { slots[0] = value; }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept only in memory for this process, unlike Unity, which saves them between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // The upper bound is excluded; a reversed range gives a value in (max, min].
        public static int Range(int min, int max)
        {
            return min < max ? generator.Next(min, max) : min > max ? generator.Next(max + 1, min + 1) : min;
        }

        public static int RandomRange(int min, int max)
        {
            return Range(min, max);
        }
    }

    public static class Application
    {
        // Set by the host: true while it plays the game in the editor; a player's game leaves it false.
        public static bool isEditor { get; set; }

        /// <summary>
        /// Replaces the scene at once, just as LoadScene does here.
        /// </summary>
        public static void LoadLevel(int index)
        {
            EngineHost.Load(index);
        }
    }

    public enum KeyCode { A, Z }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>
    /// The engine's own part, which a host program drives: the build list of scenes, loading one,
    /// running a frame with the keys pressed in it, and quitting. Scripts' messages (Awake,
    /// OnEnable, Start, Update, LateUpdate, OnApplicationQuit) are called by name, as Unity does.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        internal static KeyCode[] keysDown = new KeyCode[0];

        public static Action[] Scenes { get; set; } = new Action[0];
        public static int ActiveScene { get; private set; } = -1;
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>A new run: time and sound as the engine starts them, no scene loaded.</summary>
        public static void Boot(params Action[] scenes)
        {
            objects.ToList().ForEach(Unload);
            Scenes = scenes;
            ActiveScene = -1;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        public static void Load(int index)
        {
            objects.ToList().ForEach(Unload);
            ActiveScene = index;
            loading = true;
            try
            {
                Scenes[index]();
            }
            finally
            {
                loading = false;
            }
            foreach (Component component in Components().ToList())
                Wake(component);
        }

        public static void Frame(float unscaledSeconds, params KeyCode[] keys)
        {
            Time.unscaledDeltaTime = unscaledSeconds;
            keysDown = keys;
            List<MonoBehaviour> running = Components().OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in running.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (string message in new[] { "Update", "LateUpdate" })
                foreach (MonoBehaviour behaviour in running.Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy))
                    Send(behaviour, message);
            keysDown = new KeyCode[0];
        }

        public static void Quit()
        {
            foreach (Component component in objects.SelectMany(o => o.components).ToList())
                Send(component, "OnApplicationQuit");
        }

        internal static bool KeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        internal static IEnumerable<Component> Components()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);
        }

        internal static void Unload(GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform.children.ToList())
                Unload(child.gameObject);
            gameObject.components.ForEach(c => c.destroyed = true);
            gameObject.destroyed = true;
            objects.Remove(gameObject);
        }

        internal static void Activate(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToList())
                Wake(component);
            foreach (Transform child in gameObject.transform.children.Where(c => c.gameObject.activeSelf).ToList())
                Activate(child.gameObject);
        }

        internal static void Wake(Component component)
        {
            if (!(component is MonoBehaviour behaviour) || behaviour.destroyed)
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled)
                Send(behaviour, "OnEnable");
        }

        static void Send(Component component, string message)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = EngineHost.ActiveScene };
        }

        /// <summary>
        /// The scene is replaced at once, inside the calling script's method, unlike Unity, which
        /// finishes loading in the next frame; code after the call runs among the new scene's
        /// objects.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineHost.Load(sceneBuildIndex);
        }
    }
}
