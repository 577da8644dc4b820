// Stand-in for the Unity engine, written for this project (not Unity's code): the frame loop,
// script messages, invokes, coroutines and deferred destruction. Engine is the host's side (not a
// Unity API): the program that loads a scene runs frames and gives mouse, keys and contacts here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool playing;
        internal static double time;
        internal static int frame;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double at;
            public float repeat;
            public int frame;
        }

        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static GameObject pressed, hovered;

        /// <summary>Empties the scene and the clock, for the next scene or test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            contacts.Clear();
            pressed = hovered = null;
            Input.Clear();
            playing = false;
            time = 0;
            frame = 0;
            Time.deltaTime = 0;
        }

        /// <summary>The scene's objects, templates left out, in the order they were made.</summary>
        public static GameObject[] Objects => objects.Where(go => !go.destroyed && !go.IsPrefab).ToArray();

        /// <summary>Marks a template object: it and its children never wake or update.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        static IEnumerable<T> Live<T>() where T : Component =>
            objects.ToArray().Where(go => !go.destroyed && go.activeInHierarchy && !go.IsPrefab)
                .SelectMany(go => go.components.OfType<T>().ToArray()).Where(c => !c.destroyed);

        /// <summary>Runs one frame of 1/50 s.</summary>
        public static void Step()
        {
            playing = true;
            time += FrameTime;
            Time.deltaTime = FrameTime;
            foreach (GameObject go in objects.ToArray()) WakeTree(go);
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.started || !b.enabled || !b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
            }
            if (pressed && Input.GetMouseButton(0)) SendAll(pressed, "OnMouseDrag");
            // Bodies move here after every Update, and no FixedUpdate or LateUpdate message is
            // ever sent, whereas Unity simulates 2D physics in its fixed step before Update and
            // calls both messages.
            foreach (Rigidbody2D body in Live<Rigidbody2D>()) body.Simulate(FrameTime);
            RunInvokes();
            RunCoroutines();
            RunDestroys();
            Input.EndFrame();
            frame++;
        }

        /// <summary>Runs frames for the given number of seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--) Step();
        }

        internal static void WakeTree(GameObject go)
        {
            if (!playing || go.destroyed || go.IsPrefab || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken || c.destroyed) continue;
                c.awoken = true;
                c.OnWake();
                if (c is MonoBehaviour) Send(c, "Awake");
                if (!go.activeInHierarchy) return;
            }
            foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m is null && t is object && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a script message if the component has it; an exception is logged.</summary>
        internal static object Send(Component c, string message, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), message);
            if (m is null) return null;
            return Call(() => m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null));
        }

        static object Call(Func<object> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException is object ? e.InnerException : e;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
                return null;
            }
        }

        internal static void SendAll(GameObject go, string message, object arg = null)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) Send(b, message, arg);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat) =>
            invokes.Add(new Invocation { target = target, method = method, at = time + delay - 1e-6, repeat = repeat, frame = frame });

        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            invokes.RemoveAll(i => i.target == target && (method is null || i.method == method));

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.frame == frame || time < i.at) continue;
                if (!i.target)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (i.repeat > 0) i.at += i.repeat;
                else invokes.Remove(i);
                MethodInfo m = Find(i.target.GetType(), i.method);
                if (m is object) Call(() => m.Invoke(i.target, null));
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (true)
            {
                IEnumerator top = c.stack.Peek();
                bool more = false;
                Call(() => more = top.MoveNext());
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count > 0) continue;
                    c.done = true;
                    routines.Remove(c);
                    return;
                }
                object y = top.Current;
                c.resumeFrame = frame + 1;
                c.resumeAt = 0;
                c.waitFor = null;
                if (y is WaitForSeconds wait) c.resumeAt = time + wait.seconds - 1e-6;
                else if (y is Coroutine other) c.waitFor = other;
                else if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                return;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    routines.Remove(c);
                    continue;
                }
                if (frame >= c.resumeFrame && time >= c.resumeAt && (c.waitFor is null || c.waitFor.done)) Advance(c);
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target is object) doomed.Add((target, time + delay - 1e-6));
        }

        static void RunDestroys()
        {
            foreach ((Object target, double at) d in doomed.ToArray())
            {
                if (time < d.at) continue;
                doomed.Remove(d);
                if (d.target.destroyed) continue;
                if (d.target is GameObject go) DestroyTree(go, true);
                else if (d.target is Component c)
                {
                    if (c is Transform) continue;
                    if (c.awoken) Send(c, "OnDestroy");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
                else d.target.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go, bool detach)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken) Send(c, "OnDestroy");
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject, false);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            if (detach) go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
            contacts.RemoveWhere(p => p.Item1.gameObject == go || p.Item2.gameObject == go);
        }

        static bool Clickable(GameObject go) =>
            go && go.activeInHierarchy && go.GetComponents<Collider2D>().Any(c => c.enabled);

        /// <summary>A tap on the object: OnMouseDown, one frame, then OnMouseUp and OnMouseUpAsButton.</summary>
        public static void Click(GameObject go)
        {
            if (!Clickable(go)) return;
            Press(go);
            Step();
            Release();
            if (go) SendAll(go, "OnMouseUpAsButton");
        }

        /// <summary>Holds mouse button 0 down on the object, entering it first; it then gets OnMouseDrag each frame.</summary>
        public static void Press(GameObject go)
        {
            if (hovered != go) Hover(go);
            Point(go.transform.position.x, go.transform.position.y);
            Input.ButtonDown();
            if (!Clickable(go)) return;
            pressed = go;
            SendAll(go, "OnMouseDown");
        }

        /// <summary>Holds mouse button 0 down at a point over no object, leaving the one the pointer was over.</summary>
        public static void Press(Vector3 point)
        {
            Hover(null);
            Point(point.x, point.y);
            Input.ButtonDown();
        }

        /// <summary>Moves the pointer.</summary>
        public static void Point(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        /// <summary>Lets go of mouse button 0.</summary>
        public static void Release()
        {
            Input.ButtonUp();
            GameObject target = pressed;
            pressed = null;
            if (target) SendAll(target, "OnMouseUp");
        }

        /// <summary>The pointer enters the object (OnMouseExit to the one it leaves); null leaves.</summary>
        public static void Hover(GameObject go)
        {
            if (hovered) SendAll(hovered, "OnMouseExit");
            hovered = go;
            if (go)
            {
                Point(go.transform.position.x, go.transform.position.y);
                SendAll(go, "OnMouseEnter");
            }
        }

        /// <summary>Presses a key for one frame.</summary>
        public static void Key(KeyCode key)
        {
            Input.KeyDown(key);
            Step();
            Input.KeyUp(key);
        }

        /// <summary>Contact between the two objects' colliders begins: trigger or collision messages to both.</summary>
        public static void Touch(GameObject a, GameObject b) => Contact(a, b, true);

        /// <summary>Contact between the two objects' colliders ends.</summary>
        public static void Untouch(GameObject a, GameObject b) => Contact(a, b, false);

        static void Contact(GameObject a, GameObject b, bool begin)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (ca is null || cb is null) throw new ArgumentException("both objects need a Collider2D");
            if (begin) contacts.Add((ca, cb));
            else contacts.RemoveWhere(p => p == (ca, cb) || p == (cb, ca));
            bool trigger = ca.isTrigger || cb.isTrigger;
            // A falling body lands on a solid contact: it stops (a body without gravity is left to its script).
            foreach (Rigidbody2D body in new[] { ca.attachedRigidbody, cb.attachedRigidbody })
            {
                if (begin && !trigger && body && !body.isKinematic && body.gravityScale != 0) body.velocity = Vector2.zero;
            }
            string message = trigger ? (begin ? "OnTriggerEnter2D" : "OnTriggerExit2D") : (begin ? "OnCollisionEnter2D" : "OnCollisionExit2D");
            SendAll(a, message, trigger ? cb : new Collision2D(cb));
            SendAll(b, message, trigger ? ca : new Collision2D(ca));
        }

        internal static bool Resting(Rigidbody2D body) =>
            contacts.Any(p => !p.Item1.isTrigger && !p.Item2.isTrigger && (p.Item1.attachedRigidbody == body || p.Item2.attachedRigidbody == body));

        internal static bool Touching(Collider2D a, Collider2D b) => contacts.Contains((a, b)) || contacts.Contains((b, a));
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 once a frame has run, and 0 before the first frame or after Reset, whereas
        /// Unity's value is the real time the last frame took.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Fixed at false here, whereas Unity gives true when running inside the editor.
        /// </summary>
        public static bool isEditor => false;

        /// <summary>
        /// Fixed at true here, whereas Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;

        /// <summary>
        /// The stack trace passed to subscribers is always empty here, even for errors, whereas
        /// Unity supplies one for errors and exceptions.
        /// </summary>
        internal static void Log(object message, LogType type) => logMessageReceived?.Invoke(message?.ToString() ?? "Null", "", type);
    }

    public static class Debug
    {
        /// <summary>
        /// The message only reaches logMessageReceived subscribers; with none it goes nowhere,
        /// whereas Unity also writes it to the console and the log file.
        /// </summary>
        public static void Log(object message) => Application.Log(message, LogType.Log);

        public static void LogError(object message) => Application.Log(message, LogType.Error);
    }

    /// <summary>
    /// Only these keys exist here, and their numeric values are not Unity's, so a key cast to or
    /// from an int will not match Unity.
    /// </summary>
    public enum KeyCode { None, A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool button, buttonDown, buttonUp;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 is modelled, so buttons 1 and 2 always read false, unlike Unity, which
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int b) => b == 0 && button;

        public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;

        public static bool GetMouseButtonUp(int b) => b == 0 && buttonUp;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void ButtonDown() => button = buttonDown = true;

        internal static void ButtonUp()
        {
            button = false;
            buttonUp = true;
        }

        internal static void KeyDown(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        internal static void KeyUp(KeyCode key) => held.Remove(key);

        internal static void EndFrame()
        {
            buttonDown = buttonUp = false;
            down.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            held.Clear();
            button = false;
            mousePosition = Vector3.zero;
        }
    }
}
