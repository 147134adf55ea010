/*
 * Stand-in for the Unity engine's objects and player loop, so that the game's scripts run on .NET:
 * game objects, components, transforms, messages, coroutines, destroys and scene loads, driven a
 * frame at a time by the host, which also builds each scene in code. It leaves out rendering,
 * physics, the editor, serialisation, active flags, and parents' rotation and scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return this == other as Object;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        internal Object Copy() {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// Unlike Unity, which copies any object, this stub only copies GameObjects. Passing a
        /// component throws an invalid cast.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object {
            return (T)(Object)Engine.Copy((GameObject)(Object)original, null);
        }

        public static void Destroy(Object obj) {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t) {
            if (!ReferenceEquals(obj, null)) {
                Engine.destroys.Add(new KeyValuePair<Object, int>(obj, Engine.frame + Engine.Frames(t)));
            }
        }

        public static Object FindObjectOfType(Type type) {
            foreach (GameObject g in Engine.objects) {
                foreach (Component c in g.components) {
                    if (type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") {
        }

        public GameObject(string name) {
            this.name = name;
            Engine.objects.Add(this);
            transform = (Transform)Attach(new Transform());
        }

        internal Component Attach(Component c) {
            c.gameObject = this;
            components.Add(c);
            SendTo(c, "Awake", null);
            return c;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type) {
            return Attach((Component)Activator.CreateInstance(type));
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        // Calls the method, whatever its access, on each script of the object: with the value when
        // it takes one parameter, without it when it takes none.
        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            // The options are ignored in this stub. Unity logs an error when RequireReceiver finds
            // no method, but here a missing method is always skipped silently.
            foreach (Component c in components.ToArray()) {
                SendTo(c, methodName, value);
            }
        }

        internal static void SendTo(Component c, string methodName, object value) {
            MethodInfo m = c is MonoBehaviour ? c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
            if (m != null) Engine.Safe(() => m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null));
        }

        // A name, or a path "A/B/C" from a root object.
        public static GameObject Find(string name) {
            string[] parts = name.Split(new[] { '/' }, 2);
            foreach (GameObject g in Engine.objects) {
                if (g.name != parts[0]) continue;
                if (parts.Length == 1) return g;
                Transform t = g.transform.parent == null ? g.transform.Find(parts[1]) : null;
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public string tag {
            get { return gameObject.tag; }
        }

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        // Runs to the first yield at once; the rest follows in the frames.
        public void StartCoroutine(IEnumerator routine) {
            // This stub returns nothing, where Unity returns a Coroutine.
            Engine.Step(new Engine.Routine { owner = this, routine = routine });
        }

        public void StopCoroutine(IEnumerator routine) {
            Engine.routines.RemoveAll(r => r.routine == routine);
        }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Vector3 angles;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Each angle is read back in [0,360), as the engine reports it.
        public Vector3 localEulerAngles {
            get { return angles; }
            set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        static float Wrap(float a) {
            a %= 360f;
            return a < 0 ? (a + 360f) % 360f : a;
        }

        // Setting it keeps the world position.
        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 p = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
            }
        }

        public int childCount {
            get { return children.Count; }
        }

        public Transform GetChild(int index) {
            return children[index];
        }

        public Transform Find(string path) {
            Transform t = this;
            foreach (string part in path.Split('/')) {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    // The player loop, for the host: it registers the scenes it builds, loads them, runs frames.
    public static class Engine {
        internal class Routine {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int wake;
        }

        public const int FramesPerSecond = 60;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<KeyValuePair<Object, int>> destroys = new List<KeyValuePair<Object, int>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        public static int frame { get; private set; }
        public static int loads { get; private set; }
        public static string scene { get; private set; }

        internal static int Frames(float seconds) {
            return (int)Math.Round(seconds * FramesPerSecond);
        }

        public static void AddScene(string name, Action build) {
            scenes[name] = build;
        }

        // Takes an object and its children out of the scene: a prefab, for Instantiate only.
        public static GameObject Prefab(GameObject g) {
            objects.Remove(g);
            foreach (Transform c in g.transform.children) Prefab(c.gameObject);
            return g;
        }

        public static void Load(string name) {
            foreach (GameObject g in objects.ToArray()) Kill(g);
            routines.Clear();
            destroys.Clear();
            scene = name;
            loads++;
            scenes[name]();
        }

        // One frame: Start for new scripts, Update, due coroutines, due destroys, a pending load.
        public static void Frame() {
            frame++;
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray()) {
                foreach (Component c in g.components) {
                    if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
                }
            }
            foreach (MonoBehaviour b in scripts) {
                if (!b.started && !b.destroyed) {
                    b.started = true;
                    GameObject.SendTo(b, "Start", null);
                }
            }
            foreach (MonoBehaviour b in scripts) {
                if (!b.destroyed) GameObject.SendTo(b, "Update", null);
            }
            foreach (Routine r in routines.ToArray()) {
                if (r.wake <= frame && routines.Contains(r)) Step(r);
            }
            foreach (KeyValuePair<Object, int> d in destroys.ToArray()) {
                if (d.Value <= frame) {
                    destroys.Remove(d);
                    Kill(d.Key);
                }
            }
            if (pendingScene != null) {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
            Input.buttonUp = false;
            Input.lastKey = Input.key;
            Input.key = KeyCode.None;
        }

        internal static void Step(Routine r) {
            routines.Remove(r);
            if (r.owner.destroyed) return;
            bool more = false;
            Safe(() => more = r.routine.MoveNext());
            if (!more) return;
            WaitForSeconds w = r.routine.Current as WaitForSeconds;
            // Unlike Unity, which waits in real time, this stub waits in whole frames at 60 a
            // second. For example, WaitForSeconds(0.5f) resumes 30 frames later.
            r.wake = frame + (w == null ? 1 : Math.Max(1, Frames(w.seconds)));
            routines.Add(r);
        }

        // A script's exception is logged and the frame goes on, as in the engine.
        internal static void Safe(Action call) {
            try {
                call();
            }
            catch (Exception e) {
                Debug.Log(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        static void Kill(Object o) {
            if (o.destroyed) return;
            o.destroyed = true;
            if (o is Component) {
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            GameObject g = (GameObject)o;
            objects.Remove(g);
            foreach (Component k in g.components) k.destroyed = true;
            foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject);
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
        }

        // Instantiate: engine components keep their state, scripts get a fresh instance with their
        // public fields copied.
        internal static GameObject Copy(GameObject source, Transform parent) {
            // As in Unity, only the root copy gets "(Clone)"; its children keep their names.
            GameObject g = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            g.tag = source.tag;
            g.transform.parent = parent;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localScale = source.transform.localScale;
            g.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component c in source.components) {
                if (c is Transform) continue;
                // In this stub only public fields of a script are copied. Unity also copies
                // serialised private fields, and it calls no constructor on the new script.
                Component n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : (Component)c.Copy();
                if (c is MonoBehaviour) {
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(n, f.GetValue(c));
                }
                g.Attach(n);
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, g.transform);
            return g;
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) {
            Engine.pendingScene = sceneName;
        }
    }
}
