// Stand-in for the Unity engine (UnityEngine): the scene's objects and components, and the loop that
// runs the scripts' messages on them frame by frame. Only what the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool dead => destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.dead, bNull = b is null || b.dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return o is Object other && this == other; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object o) { Engine.Destroy(o); }

        /// <summary>
        /// Does nothing here, so the object is destroyed by the next Engine.Load; in Unity it would
        /// survive scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public Collider collider => GetComponent<Collider>();

        public Renderer renderer => GetComponent<Renderer>();

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activate(this, !was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var c in components)
                if (c is T t) return t;
            return null;
        }

        public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy); }

        public void SendMessage(string method) { Engine.Send(this, method, null, true); }

        public void SendMessage(string method, object value) { Engine.Send(this, method, value, true); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal override bool dead => destroyed || gameObject.destroyed;

        public Transform transform => gameObject.transform;

        public Collider collider => gameObject.collider;

        public Renderer renderer => gameObject.renderer;

        public Camera camera => gameObject.GetComponent<Camera>();

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Assigning parent here keeps localPosition, so the world position shifts; Unity's parent
        /// setter keeps the world position instead.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            // Adds the parent's position only; Unity also applies the parent's rotation and scale.
            get { return parent is null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent is null ? value : value - parent.position; }
        }

        public void Translate(Vector3 translation) { localPosition += translation; }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float time) { Engine.timers.Add((this, method, Engine.Now + time)); }

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The loop: a scene is built whole, then Awake and OnEnable run; each frame of 0.02 s runs Start
    /// where due, FixedUpdate, collisions, the mouse, Update, coroutines, Invoke timers, tweens and
    /// OnGUI, on active objects and enabled behaviours.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame is exactly 0.02 s and FixedUpdate runs once per frame; in Unity deltaTime
        /// varies and FixedUpdate may run zero or several times a frame.
        /// </summary>
        public const float deltaTime = 0.02f;
        public static bool running;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> timers = new List<(MonoBehaviour, string, double)>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<(MonoBehaviour owner, IEnumerator body, double[] wake)> routines = new List<(MonoBehaviour, IEnumerator, double[])>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool loading;
        static int frame;
        static GameObject down, up;
        internal static bool mouseDown;
        internal static KeyCode? key;
        internal static Vector3? click;

        internal static double Now => frame * (double)deltaTime;

        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>Unloads what runs and loads a new scene, as an app start: build places every object and field.</summary>
        public static void Load(Action build)
        {
            Broadcast("OnDisable", null);
            foreach (var b in behaviours.ToArray())
                if (b.awoken) Call(b, "OnDestroy");
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            behaviours.Clear();
            timers.Clear();
            routines.Clear();
            iTween.tweens.Clear();
            touching.Clear();
            frame = 0;
            running = true;
            loading = true;
            build();
            loading = false;
            foreach (var b in behaviours.ToArray())
                if (!b.awoken && b.gameObject.activeInHierarchy) Wake(b);
        }

        public static void Press(GameObject target) { mouseDown = true; down = target; }

        public static void Release(GameObject target) { up = target; }

        public static void Click(float x, float y) { mouseDown = true; click = new Vector3(x, y, 0); }

        public static void Key(KeyCode code) { key = code; }

        public static void Frame()
        {
            foreach (var b in behaviours.ToArray())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            Each("FixedUpdate");
            Collide();
            Mouse(down, "OnMouseDown");
            Mouse(up, "OnMouseUp");
            Each("Update");
            foreach (var r in routines.ToArray())
                if (r.wake[0] <= Now + 1e-6 && r.owner.gameObject.activeInHierarchy) Step(r);
            foreach (var t in timers.ToArray())
                if (t.at <= Now + 1e-6 && timers.Remove(t) && t.owner.gameObject.activeInHierarchy) Call(t.owner, t.method);
            iTween.Step(deltaTime);
            Each("OnGUI");
            frame++;
            mouseDown = false;
            down = up = null;
            key = null;
            click = null;
        }

        /// <summary>Sends a message to every behaviour of every active object, as OnApplicationPause.</summary>
        public static void Broadcast(string message, object value)
        {
            foreach (var b in behaviours.ToArray())
                if (Live(b)) Call(b, message, value);
        }

        public static void Quit()
        {
            if (!running) return;
            running = false;
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        static bool Live(Behaviour b) { return b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

        static void Each(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && Live(b)) Call(b, message);
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Added(Component c)
        {
            if (!(c is Behaviour b)) return;
            behaviours.Add(b);
            if (!loading && c.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void Activate(GameObject go, bool on)
        {
            if (loading) return;
            foreach (var b in behaviours.ToArray())
            {
                var t = b.transform;
                while (!(t is null) && t.gameObject != go) t = t.parent;
                if (t is null || b.gameObject.activeInHierarchy != on) continue;
                if (on) Wake(b);
                else if (b.awoken && b.enabled) Call(b, "OnDisable");
            }
        }

        internal static void Destroy(Object o)
        {
            // Takes effect at once, sends no OnDisable or OnDestroy and leaves children alone.
            // Unity destroys after the frame's update, sends those messages and destroys the
            // children too.
            o.destroyed = true;
            if (o is GameObject go)
            {
                objects.Remove(go);
                behaviours.RemoveAll(b => ReferenceEquals(b.gameObject, go));
            }
        }

        // Two enabled colliders whose bounds start to overlap in x and y.
        static void Collide()
        {
            // Unlike Unity, no Rigidbody is needed and z is ignored; only the first Collider on
            // each object counts.
            var live = new List<Collider>();
            foreach (var go in objects)
            {
                var c = go.GetComponent<Collider>();
                if (go.activeInHierarchy && c != null && c.enabled) live.Add(c);
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Bounds a = live[i].bounds, b = live[j].bounds;
                    if (a.min.x >= b.max.x || b.min.x >= a.max.x || a.min.y >= b.max.y || b.min.y >= a.max.y) continue;
                    now.Add((live[i], live[j]));
                    if (touching.Contains((live[i], live[j]))) continue;
                    Send(live[i].gameObject, "OnCollisionEnter", new Collision { gameObject = live[j].gameObject }, false);
                    Send(live[j].gameObject, "OnCollisionEnter", new Collision { gameObject = live[i].gameObject }, false);
                }
            touching = now;
        }

        static void Mouse(GameObject target, string message)
        {
            // The target is whatever object the host names, not a ray cast from the mouse position
            // as in Unity.
            var collider = target?.GetComponent<Collider>();
            if (collider == null || !collider.enabled || !target.activeInHierarchy) return;
            foreach (var c in target.components.ToArray())
                if (c is Behaviour b && Live(b)) Call(b, message);
        }

        internal static void Send(GameObject go, string method, object value, bool requireReceiver)
        {
            bool received = false;
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b) received |= Call(b, method, value);
            if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static bool Call(Behaviour b, string name, object value = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = b.GetType(); m == null && t != null; t = t.BaseType)
                    m = Array.Find(t.GetMethods(flags), x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = (owner, body, new double[1]);
            routines.Add(r);
            Step(r);
        }

        // Runs a coroutine to its next yield: WaitForSeconds waits that long, anything else one frame.
        static void Step((MonoBehaviour owner, IEnumerator body, double[] wake) r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            // Only WaitForSeconds delays; any other yielded value resumes next frame. Unity waits
            // on some values, such as an AsyncOperation, until they finish.
            r.wake[0] = Now + (r.body.Current is WaitForSeconds w ? w.seconds : deltaTime);
        }
    }
}
