// Stand-in for the engine (Unity), not the engine: the host that the example and the tests drive.
// It runs the frame loop (one frame is 1/30 s of game time), sends the engine's messages, runs
// coroutines, holds keys, builds scenes with the builders registered under their names, clones
// objects and destroys them at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Host {
        /// <summary>
        /// Each Step advances game time by this fixed amount, unlike Unity, where frame length
        /// follows real time. So 0.2 s of Run is always 6 frames.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        public static int Frame { get; private set; }
        public static string Scene { get; private set; }
        public static bool Quitted { get; internal set; }
        /// <summary>Every line printed since the last reset: logs, sounds and errors.</summary>
        public static readonly List<string> Printed = new List<string>();
        public static Action<string> Output = Console.WriteLine;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        internal static string nextScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static bool endOfFrame;

        class Routine {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public bool atEndOfFrame, done;
            public int frame;
            public float until;
        }

        internal static void Print(string line) {
            Printed.Add(line);
            Output(line);
        }

        public static void Register(string scene, Action build) => scenes[scene] = build;

        public static void Hold(KeyCode key) => held.Add(key);

        /// <summary>A key released between frames is down again when next held.</summary>
        public static void Release(KeyCode key) {
            held.Remove(key);
            heldBefore.Remove(key);
        }

        /// <summary>A prefab: an object outside the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name, params Type[] components) => new GameObject(name, true, components);

        /// <summary>Destroys everything, sets time to 0 and releases the keys.</summary>
        public static void Reset() {
            Clear();
            Frame = 0;
            Scene = nextScene = null;
            Quitted = false;
            held.Clear();
            heldBefore.Clear();
            Printed.Clear();
            // Random gets the fixed seed 1, so every reset repeats the same numbers. In Unity,
            // Random starts from a different seed each launch.
            Random.rng = new System.Random(1);
        }

        /// <summary>Destroys the current scene's objects and builds the named scene.</summary>
        public static void Load(string scene) {
            Clear();
            Scene = scene;
            scenes[scene]();
        }

        static void Clear() {
            foreach (GameObject g in objects.Where(g => g.transform.parent is null).ToList()) Kill(g);
            objects.Clear();
            routines.Clear();
            doomed.Clear();
        }

        public static void Run(float seconds) {
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0 && !Quitted; i--) Step();
        }

        public static void Step() {
            Frame++;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Send(b, "Update");
            Resume();
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Send(b, "LateUpdate");
            foreach (Camera camera in Object.FindObjectsOfType<Camera>()) if (camera.enabled) camera.Render();
            endOfFrame = true;
            Resume();
            endOfFrame = false;
            foreach (AudioSource speaker in Object.FindObjectsOfType<AudioSource>()) speaker.Report();
            foreach (var d in doomed.Where(d => d.time <= Time.time + 0.001f).ToList()) {
                doomed.Remove(d);
                Kill(d.obj);
            }
            if (nextScene != null) {
                string scene = nextScene;
                nextScene = null;
                Load(scene);
            }
            heldBefore.Clear();
            heldBefore.UnionWith(held);
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        static bool Runs(Behaviour b) => b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        internal static void Wake(GameObject g) {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.Where(c => !c.awoken).ToList()) {
                c.awoken = true;
                Send(c, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        /// <summary>Calls the named message of the component's type or its bases, public or not, when it has one.</summary>
        internal static void Send(Component c, string message, params object[] args) {
            MethodInfo method = Message(c.GetType(), message, args.Length);
            try {
                method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            } catch (Exception e) {
                // A thrown exception is printed as its type name and message only, and the frame
                // goes on. Unity also goes on, but logs the full exception with its stack trace.
                Print(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static MethodInfo Message(Type type, string name, int parameters) {
            if (messages.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return messages[(type, name, parameters)] = found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
            Routine r = new Routine { owner = owner, steps = steps };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner) {
            foreach (Routine r in routines.Where(r => r.owner == owner)) r.done = true;
        }

        static bool Advance(Routine r) {
            try {
                r.done = !r.steps.MoveNext();
            } catch (Exception e) {
                Print(e.GetType().Name + ": " + e.Message);
                r.done = true;
            }
            if (r.done) return false;
            object wait = r.steps.Current;
            r.atEndOfFrame = wait is WaitForEndOfFrame;
            r.frame = r.atEndOfFrame && !endOfFrame ? Frame : Frame + 1;
            r.until = wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
            return true;
        }

        static void Resume() {
            routines.RemoveAll(r => r.done || r.owner.destroyed);
            foreach (Routine r in routines.ToList())
                if (!r.done && !r.owner.destroyed && r.atEndOfFrame == endOfFrame && Frame >= r.frame && Time.time + 0.001f >= r.until)
                    Advance(r);
        }

        internal static void Destroy(Object obj, float delay) => doomed.Add((obj, Time.time + delay));

        static void Kill(Object obj) {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g) {
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in g.components.Where(c => !(c is Transform)).ToList()) Kill(c);
                g.transform.parent?.children.Remove(g.transform);
                g.transform.destroyed = g.destroyed = true;
                objects.Remove(g);
            } else if (obj is Component c && !(c is Transform)) {
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            } else {
                obj.destroyed = true;
            }
        }

        /// <summary>Copies the object with its children and components; references among its parts point at the copy's own.</summary>
        internal static T Clone<T>(T original) where T : Object {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, copies);
            copy.name = source.name + "(Clone)";
            foreach (Component c in copies.Values.OfType<Component>())
                for (Type t = c.GetType(); t.Assembly != typeof(Host).Assembly; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object mine)) f.SetValue(c, mine);
            Wake(copy);
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> copies) {
            GameObject copy = new GameObject { name = source.name, tag = source.tag, activeSelf = source.activeSelf };
            copies[source] = copy;
            objects.Add(copy);
            foreach (Component c in source.components) {
                Component mine = (Component)c.MemberwiseCopy();
                mine.awoken = mine.started = false;
                mine.gameObject = copy;
                copy.components.Add(mine);
                copies[c] = mine;
                if (mine is Transform t) {
                    copy.transform = t;
                    t.parent = null;
                    t.children = new List<Transform>();
                }
            }
            foreach (Transform child in source.transform.children) {
                Transform mine = Copy(child.gameObject, copies).transform;
                mine.parent = copy.transform;
                copy.transform.children.Add(mine);
            }
            return copy;
        }
    }
}
