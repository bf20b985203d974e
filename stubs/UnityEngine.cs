// Stand-in for the Unity engine's object model (objects, components, transforms, renderers,
// sound sources, colliders and the small static services the scripts call). Not a rebuild of
// Unity: own code, written from the game's calls, just enough to run the scripts. Host.cs runs
// the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            // The clone is always active here. Unity keeps the original's active state, so an
            // inactive original gives an inactive clone.
            copy.activeSelf = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Only GameObjects are accepted: passing a component fails the cast, while Unity
            // destroys just that component.
            Host.destroyQueue.Add((GameObject)obj);
        }

        internal Object Clone() { return (Object)MemberwiseClone(); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        public readonly Renderer renderer = new Renderer();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T());
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Host.ActiveChanged(this, value);
        }

        public static GameObject Find(string name)
        {
            // The name is matched whole, with no "/" path as Unity allows.
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component handles is dropped silently, while Unity by default logs
            // an error.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                Host.Call(behaviour, methodName, value);
        }

        /// <summary>A copy of this object, its components and their field values, and its children.</summary>
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.renderer.material.color = renderer.material.color;
            copy.renderer.material.mainTexture = renderer.material.mainTexture;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.Clone();
                if (clone is MonoBehaviour behaviour)
                    behaviour.awake = behaviour.started = false;
                copy.Attach(clone);
            }
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Pending(this, methodName, Host.time + time));
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // Parent scale is ignored in the world position here, unlike in Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : parentTransform.rotation.inverse * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value.normalized : parentTransform.rotation.inverse * value.normalized; }
        }

        public Vector3 eulerAngles
        {
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        internal void SetParent(Transform value)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null)
                value.children.Add(this);
            position = p;
            rotation = r;
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Texture : Object
    {
    }

    public class Material
    {
        public Texture mainTexture;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer
    {
        public Material material = new Material();
    }

    public class LineRenderer : Component
    {
        /// <summary>Nothing is drawn here, so the line's ends are not kept.</summary>
        public void SetPosition(int index, Vector3 position) { }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("sound: " + gameObject.name + " plays");
        }

        public void Stop()
        {
            Console.WriteLine("sound: " + gameObject.name + " stops");
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// Max is never returned here, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool mouseUp, escape;
        /// <summary>
        /// Any button other than 0 always reports false here.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }

    /// <summary>The device's connection state; the host sets it.</summary>
    public static class Application
    {
        /// <summary>
        /// The reachability can be set here, while in Unity it is read-only.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; }
        public static bool quitRequested { get; internal set; }
        public static void Quit() { quitRequested = true; }
    }

    public static class iPhoneSettings
    {
        public static iPhoneNetworkReachability internetReachability { get; set; }
    }

    /// <summary>Saved preferences, kept in a small text file that the host chooses (one "key\tkind\tvalue" a line).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void Load(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string[] parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2]) : parts[2];
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
        }
    }
}
