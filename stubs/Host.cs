// Stand-in for the Unity engine's player loop: runs the frames of the scene the host builds
// (messages by name, coroutines, Invoke, tweens, trigger contacts, deferred destroys) and takes
// the host's taps and keys. Own code, not a rebuild of Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Pending
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly double at;
            public Pending(MonoBehaviour owner, string method, double at) { this.owner = owner; this.method = method; this.at = at; }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double at;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        internal static double time;
        static int frame;
        static GameObject tapped;
        static bool tap, escape;
        const double Epsilon = 1e-6;

        /// <summary>Drops the old scene and starts an empty one whose saved preferences live in the given file.</summary>
        public static void NewScene(string prefsFile)
        {
            foreach (GameObject o in objects.ToList())
                Remove(o);
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            iTween.tweens.Clear();
            time = frame = 0;
            tapped = null;
            tap = escape = false;
            Application.quitRequested = false;
            TwitterAndroid.loggedIn = false;
            EtceteraAndroidManager.Reset();
            PlayerPrefs.Load(prefsFile);
        }

        /// <summary>Taps the named active object (it gets OnMouseUpAsButton), or the empty screen for null; takes effect next frame.</summary>
        public static void Tap(string name)
        {
            tapped = name == null ? null : GameObject.Find(name);
            tap = true;
        }

        public static void PressEscape() { escape = true; }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            Input.mouseUp = tap;
            Input.escape = escape;
            tap = escape = false;
            // The tap reaches the named object by SendMessage whether or not it has a collider.
            // Unity sends OnMouseUpAsButton only to an object with a collider that was pressed and
            // released under the pointer.
            if (tapped != null && tapped.activeInHierarchy)
                tapped.SendMessage("OnMouseUpAsButton");
            tapped = null;

            // Awake waits for the next Step for any component added since the last one. Unity
            // calls Awake at once when a component is added or an active object is instantiated.
            foreach (MonoBehaviour b in Live().Where(b => !b.awake).ToList())
            {
                if (!Live(b)) continue;
                b.awake = true;
                Call(b, "Awake");
                if (b.enabled) Call(b, "OnEnable");
            }
            foreach (MonoBehaviour b in Live().Where(b => b.awake && !b.started && b.enabled).ToList())
            {
                if (!Live(b)) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Live().Where(b => b.started).ToList())
                if (Live(b) && b.enabled) Call(b, "Update");

            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.frame < frame && time >= r.at - Epsilon)
                    Advance(r);
            foreach (Pending p in invokes.ToList())
            {
                if (p.owner.gameObject.destroyed) invokes.Remove(p);
                else if (time >= p.at - Epsilon)
                {
                    invokes.Remove(p);
                    Call(p.owner, p.method);
                }
            }
            iTween.Tick(deltaTime);
            Triggers();

            foreach (GameObject o in destroyQueue.ToList())
            {
                if (o.transform.parent != null) o.transform.SetParent(null);
                Remove(o);
            }
            destroyQueue.Clear();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());
        }

        static bool Live(MonoBehaviour b) { return !b.gameObject.destroyed && b.gameObject.activeInHierarchy; }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            routines.RemoveAll(r => r.owner.gameObject == o);
            for (int i = 0; i < o.transform.childCount; i++)
                Remove(o.transform.GetChild(i).gameObject);
        }

        /// <summary>Calls a method by name, whatever its access; one returning IEnumerator runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour target, string name, object argument = null)
        {
            System.Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
                methods[(type, name)] = method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name);
            if (method == null) return;
            object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            if (result is IEnumerator steps)
                StartCoroutine(target, steps);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.at = r.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        /// <summary>SetActive changed whether the object is active in the hierarchy: tell its awake components, stop its coroutines.</summary>
        internal static void ActiveChanged(GameObject o, bool active)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.awake && b.enabled).ToList())
                Call(b, active ? "OnEnable" : "OnDisable");
            if (!active)
                routines.RemoveAll(r => r.owner.gameObject == o);
            for (int i = 0; i < o.transform.childCount; i++)
                if (o.transform.GetChild(i).gameObject.activeSelf)
                    ActiveChanged(o.transform.GetChild(i).gameObject, active);
        }

        /// <summary>Sends OnTriggerEnter to both sides of every pair of boxes that began to overlap this frame.</summary>
        static void Triggers()
        {
            List<BoxCollider> boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).ToList();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    // Any two overlapping boxes on active objects trigger here, with no Rigidbody
                    // or trigger flag needed, and no OnTriggerStay or OnTriggerExit follows. Unity
                    // needs a Rigidbody and a trigger collider, and it also sends those two
                    // messages.
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Quaternion ra = a.transform.rotation, rb = b.transform.rotation;
            Vector3 d = b.transform.position + rb * b.center - (a.transform.position + ra * a.center);
            Vector3[] units = { new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1) };
            foreach (Vector3 axis in units.Select(u => ra * u).Concat(units.Select(u => rb * u)))
                if (System.Math.Abs(Vector3.Dot(d, axis)) > Extent(a, ra, axis) + Extent(b, rb, axis))
                    return false;
            return true;
        }

        static float Extent(BoxCollider box, Quaternion rotation, Vector3 axis)
        {
            return System.Math.Abs(Vector3.Dot(rotation * new Vector3(box.size.x / 2, 0, 0), axis))
                + System.Math.Abs(Vector3.Dot(rotation * new Vector3(0, box.size.y / 2, 0), axis))
                + System.Math.Abs(Vector3.Dot(rotation * new Vector3(0, 0, box.size.z / 2), axis));
        }
    }
}
