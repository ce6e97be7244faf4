// Plain stand-in for the Unity engine, which cannot be had here: only the members that src/ calls,
// plus the engine's part that runs the scripts (the frame, coroutines, SendMessage, Instantiate and
// Destroy, scenes). It is not the engine: no physics, rendering, input or device.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    }

    public struct Color { public float r, g, b, a; }
    public struct JointLimits { public float min, max; }
    public class Material { public Color color; }
    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public static class Time
    {
        public static float time, deltaTime, fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void OpenURL(string url) => System.Console.WriteLine("OpenURL " + url);
    }

    public static class QualitySettings { public static int vSyncCount = 1; }
    public static class Handheld { public static void Vibrate() => System.Console.WriteLine("the device vibrates"); }
    public static class Debug { public static void Log(object message) => System.Console.WriteLine(message); }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
        public static void SetString(string key, string value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) ? v : "";
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var olds = GameObject.scene.Where(g => g.Under(original)).ToList();
            foreach (var g in olds)
            {
                var n = new GameObject(g.name) { tag = g.tag, activeSelf = g.activeSelf };
                n.components.Clear();
                map[g] = n;
                foreach (var c in g.components) n.components.Add((Component)(map[c] = (Object)c.MemberwiseClone()));
            }
            // Fields that point into the original's hierarchy point into the copy's.
            foreach (var k in map.Values.OfType<Component>())
            {
                // Awake of the copies waits for the next Frame, unlike Unity, which calls Awake
                // inside Instantiate for active objects.
                if (k is MonoBehaviour m) m.Reset();
                for (var t = k.GetType(); t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(k) is Object o && map.TryGetValue(o, out var copy)) f.SetValue(k, copy);
            }
            var root = (GameObject)map[original];
            root.name = original.name + "(Clone)";
            root.transform.parent = null;
            root.transform.position = position;
            root.transform.rotation = rotation;
            return root;
        }

        public static void Destroy(Object obj)
        {
            // The object goes at once, unlike Unity, which finishes Destroy after the current
            // frame's update loop.
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            else foreach (var g in GameObject.scene.Where(g => g.Under((GameObject)obj)).ToList())
            {
                GameObject.scene.Remove(g);
                g.destroyed = true;
                g.components.ForEach(k => k.destroyed = true);
            }
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool Under(GameObject g) => ReferenceEquals(this, g) || transform.parent != null && transform.parent.gameObject.Under(g);
        /// <summary>
        /// Only the flag changes, unlike Unity, which also calls OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(T) == typeof(HingeJoint) && !GetComponent<Rigidbody>()) AddComponent<Rigidbody>();
            // Awake waits for the next Frame, unlike Unity, whose AddComponent calls Awake at once
            // on an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public void SendMessage(string methodName, object value)
        {
            // A message that no script takes is dropped without a word, unlike Unity, whose
            // default for this call logs an error.
            foreach (var m in components.OfType<MonoBehaviour>().ToList()) m.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        public Transform root => parent == null ? this : parent.root;
        public Vector3 up => new Vector3(2 * (rotation.x * rotation.y - rotation.w * rotation.z),
            1 - 2 * (rotation.x * rotation.x + rotation.z * rotation.z), 2 * (rotation.y * rotation.z + rotation.w * rotation.x));
        public void SetParent(Transform p) => parent = p;
    }

    public class Behaviour : Component { public bool enabled = true; }
    public class Collider : Component { }
    public class Animator : Behaviour { }
    public class MeshRenderer : Behaviour { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        /// <summary>
        /// Velocity changes at once by force × 0.02 / mass with no turning, unlike Unity, which
        /// applies force and torque in its physics step.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
    }

    public class HingeJoint : Component
    {
        public Vector3 axis;
        public JointLimits limits;
        public bool useLimits;
        public Rigidbody connectedBody;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public IEnumerator body; public float at; }
        List<Routine> routines = new List<Routine>();
        bool awoken, started;

        internal void Reset() { routines = new List<Routine>(); awoken = started = false; }
        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            routines.Add(r);
            Step(r);
        }

        public void StopAllCoroutines() => routines.Clear();

        void Step(Routine r)
        {
            if (!r.body.MoveNext()) routines.Remove(r);
            else r.at = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        /// <summary>One frame of the engine over the scripts of active objects.</summary>
        public static void Frame(float deltaTime)
        {
            Time.time += deltaTime;
            Time.deltaTime = deltaTime;
            var all = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var m in all.Where(m => m && !m.awoken)) { m.awoken = true; m.Call("Awake"); }
            foreach (var m in all.Where(m => m && m.enabled && !m.started)) { m.started = true; m.Call("Start"); }
            foreach (var m in all.Where(m => m && m.enabled)) m.Call("Update");
            foreach (var m in all.Where(m => m && m.enabled)) m.Call("LateUpdate");
            foreach (var m in all.Where(m => m))
                foreach (var r in m.routines.ToList())
                    if (m.routines.Contains(r) && r.at <= Time.time) m.Step(r);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { public float fillAmount; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static Scene active;
        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            // Objects are dropped at once and none are loaded, unlike Unity, which builds the
            // scene's objects and finishes the load in the next frame.
            GameObject.scene.Clear();
            active = new Scene { name = sceneName };
        }
    }
}
