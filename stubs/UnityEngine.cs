// Stand-in for the Unity engine (UnityEngine): the objects, components, life cycle, resources and
// player settings that the app's scripts use, kept in memory with no player, scene or renderer.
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
        public string name { get; set; }

        /// <summary>
        /// Copies the object with its children and components. Each component copy takes the fields
        /// Unity serializes; a reference into the original's tree points at its copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.CloneTree(map);

            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, map);
            }

            copy.SetActive(original.activeSelf);
            return copy;
        }

        /// <summary>
        /// This stub only deactivates and unparents the object: it calls no OnDisable or OnDestroy,
        /// the object stays usable, and passing a component throws InvalidCastException. Unity
        /// destroys any Object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = (GameObject)obj;
            go.SetActive(false);
            go.transform.SetParent(null, false);
        }

        static void CopyFields(Component from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        continue;

                    object value = f.GetValue(from);
                    // A list or array is shared with the original here, not copied as Unity's
                    // Instantiate copies serialized collections.
                    f.SetValue(to, value is Object o && map.TryGetValue(o, out Object copy) ? copy : value);
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
        }

        /// <summary>
        /// Every object here is a UI object, so its transform is a RectTransform.
        /// </summary>
        public Transform transform { get; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Deactivating calls no OnDisable in this stub, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            Activated(was);
        }

        /// <summary>
        /// Awake is never called here, and Start runs inside this call right after OnEnable; Unity
        /// calls Awake first and defers Start until just before the component's first Update.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy)
                c.Enable();
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Runs OnEnable (and Start the first time) through the subtree when it has just become
        /// active in the hierarchy.
        /// </summary>
        internal void Activated(bool wasActiveInHierarchy)
        {
            if (wasActiveInHierarchy || !activeInHierarchy)
                return;

            foreach (Component c in components.ToList())
                c.Enable();

            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Activated(false);
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { active = false };
            map[this] = copy;
            map[transform] = copy.transform;

            foreach (Component c in components)
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }

            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                GameObject childCopy = child.CloneTree(map);
                childCopy.active = child.active;
                childCopy.transform.SetParent(copy.transform, false);
            }

            return copy;
        }
    }

    public class Component : Object
    {
        bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Enable()
        {
            Call("OnEnable");
            if (!started)
            {
                started = true;
                Call("Start");
            }
        }

        void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            gameObject.Activated(was);
        }

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D;
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Logs go to standard error, so standard output keeps what the screen shows.
        /// </summary>
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/PATH.json or .txt from the program's folder; null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            // Any T other than TextAsset gives null here, whereas Unity loads any asset type.
            foreach (string extension in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file))
                    return new TextAsset(File.ReadAllText(file)) as T;
            }

            return null;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// Values live only in memory and are lost when the program ends, whereas Unity keeps
        /// PlayerPrefs on disk.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsMacOS())
                    return RuntimePlatform.OSXPlayer;
                // This never reports IPhonePlayer, so a check for IPhonePlayer is always false
                // here.
                return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
    }

    public static class ColorUtility
    {
        /// <summary>
        /// Reads "#RRGGBB" and "#RRGGBBAA"; false for null or any other text.
        /// </summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default(Color);
            if (htmlString == null || (htmlString.Length != 7 && htmlString.Length != 9) || htmlString[0] != '#'
                || !uint.TryParse(htmlString.AsSpan(1), NumberStyles.AllowHexSpecifier, null, out uint v))
                return false;

            if (htmlString.Length == 7)
                v = v << 8 | 0xFF;

            color = new Color((v >> 24) / 255f, (v >> 16 & 0xFF) / 255f, (v >> 8 & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
