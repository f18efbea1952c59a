// Stand-in for the Unity engine: the player loop, time, input and the scene loader's field setting.
// Host is not Unity's: it is the one place where the example and the tests run frames and wire a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static int frame;

        // Runs one frame of the player loop.
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();

            if (Input.GetMouseButtonDown(0)) MouseDown();
            Triggers();

            // This loop sends only Start and Update. Unity's player loop also sends LateUpdate and
            // FixedUpdate, which never run here.
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(x => !x.started))
                if (Runs(b)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in behaviours.Where(x => x.started))
                if (Runs(b)) Send(b, "Update");

            foreach (Invocation i in invokes.ToList())
            {
                if (!invokes.Contains(i) || Time.time < i.due) continue;
                if (!i.owner || i.rate < 0) invokes.Remove(i); else i.due += i.rate;
                if (i.owner) Send(i.owner, i.method);
            }

            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && c.Due && (!c.owner || !c.Step())) coroutines.Remove(c);
        }

        // Sets a field by name, as Unity's scene loading sets [SerializeField] fields.
        public static T Set<T>(T target, string field, object value)
        {
            FindField(target.GetType(), field).SetValue(target, value);
            return target;
        }

        // Reads a field by name.
        public static TValue Get<TValue>(object target, string field) => (TValue)FindField(target.GetType(), field).GetValue(target);

        // Empties the scene and resets time and input.
        public static void Clear()
        {
            foreach (GameObject g in objects.ToList()) Object.Destroy(g);
            invokes.Clear();
            coroutines.Clear();
            touching.Clear();
            Time.time = 0;
            frame = 0;
            Input.Reset();
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        internal static IEnumerable<T> Active<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());

        static bool Runs(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        // Calls a message by name on one behaviour, as Unity does, when that behaviour has it.
        static void Send(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo method = null;
            for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
            try { method?.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static void SendAll(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
        }

        static void MouseDown()
        {
            Camera camera = Camera.main;
            Vector3 point = camera ? camera.ScreenToWorldPoint(Input.mousePosition) : Input.mousePosition;
            Collider2D hit2D = Physics2D.Raycast(point, Vector2.zero).collider;
            if (hit2D != null) SendAll(hit2D.gameObject, "OnMouseDown");
            else if (Physics.Raycast(point, Vector3.forward, out RaycastHit hit, Mathf.Infinity)) SendAll(hit.collider.gameObject, "OnMouseDown");
        }

        /// <summary>
        /// Only BoxCollider2D pairs are checked, and only OnTriggerEnter2D is sent, when a pair
        /// begins overlapping. Unity also sends Stay and Exit messages and needs a Rigidbody2D on
        /// one side.
        /// </summary>
        static void Triggers()
        {
            List<BoxCollider2D> colliders = Physics2D.Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)))
            {
                SendAll(a.gameObject, "OnTriggerEnter2D", b);
                SendAll(b.gameObject, "OnTriggerEnter2D", a);
            }
            touching = now;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    // The host sets the pointer, the buttons held and the axes; a press or release shows in the next frame.
    public static class Input
    {
        static readonly bool[] held = new bool[3], last = new bool[3], down = new bool[3], up = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static void SetMouseButton(int button, bool pressed) => held[button] = pressed;
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        /// <summary>
        /// An unknown axis name gives 0 here, whereas Unity throws an ArgumentException for an axis
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        internal static void NextFrame()
        {
            for (int i = 0; i < held.Length; i++)
            {
                down[i] = held[i] && !last[i];
                up[i] = !held[i] && last[i];
                last[i] = held[i];
            }
        }

        internal static void Reset()
        {
            Array.Clear(held); Array.Clear(last); Array.Clear(down); Array.Clear(up);
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
