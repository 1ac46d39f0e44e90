// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Rendering): a plain
// replacement holding only the members the game's scripts use, and the small Engine class that
// the console player drives it through. No rendering, audio or collision detection: contacts
// are handed in by the player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class HideInInspector : Attribute { }

    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.persistent = true;
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        /// <summary>Components of the type on active objects; the array's own type is the asked type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public IEnumerable<Component> Components => components;

        /// <summary>
        /// Only turning an object on does anything here: turning it off calls no OnDisable, unlike
        /// Unity, which sends OnDisable to its enabled scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !Engine.building) Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();

        /// <summary>
        /// The whole name must match, so a name with a slash never finds anything here, unlike
        /// Unity, which reads it as a path of names.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>Calls the named method on every script of an active object.</summary>
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                found |= Engine.Call(mb, methodName);
            if (!found) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public virtual Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive objects are searched too, unlike Unity, whose GetComponentInParent skips
        /// inactive objects unless asked to include them.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    /// <summary>Plain transform: world position and angles are the parent's plus the local ones.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        Vector3 localAngles;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public override Transform transform => this;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform value, bool worldPositionStays = true)
        {
            Vector3 pos = position, rot = eulerAngles;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            if (worldPositionStays) { position = pos; eulerAngles = rot; }
        }

        /// <summary>
        /// The local offset is not turned or scaled by the parent here, unlike Unity, where a
        /// child's world position follows its parent's rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 localEulerAngles
        {
            get => localAngles;
            set => localAngles = Wrap(value);
        }

        public Vector3 eulerAngles
        {
            get => parentTransform == null ? localAngles : Wrap(parentTransform.eulerAngles + localAngles);
            set => localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles;
        }

        public Vector3 forward
        {
            get
            {
                double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
            }
        }

        /// <summary>
        /// The angles are simply added to the local ones, unlike Unity, which composes the turn
        /// with the current rotation in the object's own space.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localEulerAngles = localAngles + new Vector3(xAngle, yAngle, zAngle);

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }

        static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }
        static Vector3 Wrap(Vector3 v) => new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            // Disabling calls no OnDisable here, unlike Unity, which calls it on an active
            // object's script.
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                if (!was && value && this is MonoBehaviour mb && mb.awake && gameObject.activeInHierarchy)
                    Engine.Call(mb, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Engine.clock + time });

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation { }

    /// <summary>
    /// Bodies here feel no gravity or drag, and AddForce changes velocity at once. Engine.Frame
    /// moves non-kinematic bodies by velocity times the scaled frame time, once per frame. In
    /// Unity, bodies fall under gravity by default, and forces act during the fixed physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;

        /// <summary>Default force mode: the velocity changes by force times the physics step over the mass.</summary>
        public void AddForce(Vector3 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
    }

    public class Collider : Component { }
    public class Collision { }

    public class Material
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public Color color = new Color(1, 1, 1, 1);
        public int renderQueue = -1;
        public void SetFloat(string property, float value) => values[property] = value;
        public void SetInt(string property, int value) => values[property] = value;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
    }

    public class Renderer : Behaviour
    {
        public Material[] materials = { new Material() };
    }

    public class MeshRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public void Play() => Engine.Log("sound: " + name);
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which stops the playing animations.
        /// </summary>
        public void Stop() { }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void LoadLevel(int index) => Engine.pendingScene = index;
        public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation(); }
        public static void Quit() { Engine.Log("quit"); Engine.QuitRequested = true; }
    }

    public static class QualitySettings { public static int vSyncCount = 1; }

    public enum ScreenOrientation { Portrait, Landscape, LandscapeLeft, LandscapeRight }
    public static class Screen { public static ScreenOrientation orientation; }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public enum KeyCode { Escape }
    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.HeldKeys.Contains(key);
    }

    public static class Handheld { public static void Vibrate() => Engine.Log("vibrate"); }
    public static class Debug { public static void Log(object message) => Engine.Log(message?.ToString()); }

    /// <summary>Integer preferences kept for the run; a missing key reads 0.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static IEnumerable<KeyValuePair<string, int>> All => values;
    }

    /// <summary>
    /// What the player drives: loads a scene by calling its builder, runs frames of the script
    /// lifecycle on scaled time, holds keys and hands in contacts.
    /// </summary>
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public double at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool building;
        internal static int pendingScene = -1;
        internal static double clock;
        static int frameCount;

        public static TextWriter Output = Console.Out;
        public static Action<int> SceneBuilder;
        public static float FrameTime = 0.02f;
        public static int Scene { get; private set; } = -1;
        public static bool QuitRequested;
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        /// <summary>Run each frame after the scripts' Update (tweens); dropped with the scene when Unloading runs.</summary>
        public static event Action Ticking;
        public static event Action Unloading;

        public static void Log(string line) => Output.WriteLine(line);

        /// <summary>Drops every object, kept ones too, and every setting, as at a fresh launch.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.persistent = false;
            Unload();
            PlayerPrefs.values.Clear();
            HeldKeys.Clear();
            Time.timeScale = 1;
            AudioListener.pause = false;
            AudioListener.volume = 1;
            Application.targetFrameRate = -1;
            QualitySettings.vSyncCount = 1;
            Screen.orientation = ScreenOrientation.Portrait;
            QuitRequested = false;
            pendingScene = -1;
            Scene = -1;
        }

        static void Unload()
        {
            foreach (var g in objects.Where(g => !g.persistent).ToList())
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
            invokes.RemoveAll(p => p.owner.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            Unloading?.Invoke();
        }

        /// <summary>Swaps the scene: the old one's objects, invokes, coroutines and tweens are gone.</summary>
        public static void Load(int index)
        {
            pendingScene = -1;
            Unload();
            Scene = index;
            Log("scene " + index);
            var before = objects.Count;
            building = true;
            try { SceneBuilder(index); }
            finally { building = false; }
            foreach (var g in objects.Skip(before).Where(g => g.transform.parent == null).ToList())
                if (g.activeInHierarchy) Activate(g);
        }

        internal static void Activate(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            for (int i = 0; i < g.transform.childCount; i++) Activate(g.transform.GetChild(i).gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awake) { mb.awake = true; Call(mb, "Awake"); }
            if (mb.enabled) Call(mb, "OnEnable");
        }

        static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.started) return;
            mb.started = true;
            Call(mb, "Start");
        }

        static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        /// <summary>Runs one frame: physics, Start, Update, due invokes and coroutines, tweens, LateUpdate.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += Time.deltaTime;
            foreach (var g in objects.Where(g => g.activeInHierarchy).ToList())
                foreach (var rb in g.components.OfType<Rigidbody>())
                    if (!rb.isKinematic) g.transform.position = g.transform.position + rb.velocity * Time.deltaTime;
            var scripts = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(Running).ToList();
            foreach (var mb in scripts) if (Running(mb)) EnsureStarted(mb);
            foreach (var mb in scripts) if (Running(mb)) Call(mb, "Update");
            foreach (var p in invokes.Where(p => p.at <= clock + 1e-6).ToList())
            {
                if (!invokes.Remove(p)) continue;
                if (!Call(p.owner, p.method)) Log("Trying to Invoke method: " + p.method + " couldn't be called.");
            }
            foreach (var c in coroutines.ToList())
                if (!c.done && c.frame < frameCount && c.resumeAt <= clock + 1e-6) Step(c);
            Ticking?.Invoke();
            foreach (var mb in scripts) if (Running(mb)) Call(mb, "LateUpdate");
            LoadPending();
        }

        /// <summary>Carries out a scene load that a script asked for.</summary>
        public static void LoadPending()
        {
            if (pendingScene >= 0) Load(pendingScene);
        }

        internal static void Step(Coroutine c)
        {
            if (c.owner.destroyed) { c.done = true; }
            else
            {
                try { c.done = !c.routine.MoveNext(); }
                catch (Exception e) { c.done = true; Report(e, c.owner, "coroutine"); }
            }
            if (c.done) { coroutines.Remove(c); return; }
            c.frame = frameCount;
            c.resumeAt = clock + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>OTHER's collider enters TRIGGER: each script on it gets OnTriggerEnter, started first.</summary>
        public static void Touch(GameObject trigger, Collider other)
        {
            foreach (var mb in trigger.components.OfType<MonoBehaviour>().ToList())
            {
                EnsureStarted(mb);
                Call(mb, "OnTriggerEnter", other);
            }
        }

        /// <summary>Finds an object, inactive ones too, by name or by a path of ancestor names ending in its own.</summary>
        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            return objects.FirstOrDefault(g => g.name == parts[^1] && HasAncestors(g.transform.parent, parts, parts.Length - 2));
        }

        static bool HasAncestors(Transform t, string[] parts, int i)
        {
            for (; i >= 0 && t != null; t = t.parent)
                if (t.name == parts[i]) i--;
            return i < 0;
        }

        /// <summary>Calls a script's method by name, private ones too; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            var key = (mb.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = mb.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException, mb, name); }
            return true;
        }

        static void Report(Exception e, MonoBehaviour mb, string where) =>
            Log("exception: " + e.GetType().Name + " in " + mb.GetType().Name + "." + where + ": " + e.Message);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { }
    public class Image : Behaviour { public Color color = new Color(1, 1, 1, 1); }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode { Zero = 0, One = 1, SrcAlpha = 5, OneMinusSrcAlpha = 10 }
}
