// Stand-in for the Unity engine, which can't be had here. No renderer and no physics solver: only the
// members that the scripts in src/ and the example host call, with the messages, frames, contacts,
// coroutines and timed destroys that the scripts rely on. Sounds and particles print a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public enum ForceMode { VelocityChange }

    public enum KeyCode { R, Escape }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct LayerMask
    {
        public int value;
    }

    public class Object
    {
        public string name;
        internal bool _destroyed;

        /// <summary>
        /// False once destroyed, as Unity's destroyed objects test false.
        /// </summary>
        public static implicit operator bool(Object obj) => obj is not null && !obj._destroyed;

        /// <summary>
        /// Destroys the object and its children after t seconds of scaled time.
        /// </summary>
        public static void Destroy(GameObject obj, float t) => Engine.Destroys.Add((obj, Engine.Now + t));

        public static T FindAnyObjectByType<T>() where T : Object => GameObject.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        private readonly List<Component> _components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            All.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal List<MonoBehaviour> Scripts => _components.OfType<MonoBehaviour>().ToList();

        /// <summary>
        /// Components of type T on active objects.
        /// </summary>
        internal static List<T> Live<T>() => All.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<T>()).ToList();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            return component;
        }

        public T GetComponentInParent<T>() where T : class =>
            _components.OfType<T>().FirstOrDefault() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (!value && activeInHierarchy)
            {
                SendDisable(Tree());
            }
            activeSelf = value;
            Engine.StopDeadCoroutines();
        }

        internal void Kill()
        {
            var tree = Tree();
            SendDisable(tree);
            foreach (var g in tree)
            {
                g._destroyed = true;
                All.Remove(g);
            }
            foreach (var script in tree.SelectMany(g => g.Scripts))
            {
                script.Send("OnDestroy");
            }
            Engine.StopDeadCoroutines();
        }

        private List<GameObject> Tree() => All.Where(g => g.transform.parent == transform).SelectMany(g => g.Tree()).Prepend(this).ToList();

        private static void SendDisable(List<GameObject> tree)
        {
            foreach (var script in tree.Where(g => g.activeInHierarchy).SelectMany(g => g.Scripts).Where(s => s.enabled).ToList())
            {
                script.Send("OnDisable");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        private bool _enabled = true;
        internal bool _awoken, _started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                bool turnsOff = _enabled && !value && gameObject.activeInHierarchy;
                _enabled = value;
                if (turnsOff)
                {
                    Send("OnDisable");
                }
            }
        }

        /// <summary>
        /// Unlike Unity, which refuses to start a coroutine on an inactive object, this stub runs
        /// the first step even then and only skips queuing the rest.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        /// <summary>
        /// Calls the script's method of that name, private ones included, as Unity sends its messages.
        /// </summary>
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class MeshCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>
        /// Only ForceMode.VelocityChange: the force is added to the velocity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine($"sound: {clip.name}");
    }

    public class ParticleSystem : Component
    {
        public void Play() => Console.WriteLine($"particles: {gameObject.name}");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Physics
    {
        /// <summary>
        /// True when an enabled collider in the mask has its box (position ± localScale / 2) within radius.
        /// </summary>
        public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask) =>
            GameObject.Live<Collider>().Any(c => c.enabled && (layerMask.value & 1 << c.gameObject.layer) != 0 && Distance(position, c.transform) <= radius);

        private static float Distance(Vector3 p, Transform box)
        {
            float Axis(float v, float centre, float size) => Math.Max(Math.Abs(v - centre) - size / 2, 0);
            float x = Axis(p.x, box.position.x, box.localScale.x);
            float y = Axis(p.y, box.position.y, box.localScale.y);
            float z = Axis(p.z, box.position.z, box.localScale.z);
            return MathF.Sqrt(x * x + y * y + z * z);
        }
    }

    /// <summary>
    /// The input of the current frame, as the host sets it.
    /// </summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static float GetAxis(string axisName) => Axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => Generator.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The engine's player loop, as the host drives it: frames, contacts and unloading a level.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> Coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static readonly List<(GameObject obj, float at)> Destroys = new List<(GameObject, float)>();
        internal static float Now;

        /// <summary>
        /// Awake and Start what is new, Update, then advances coroutines, destroys and rigidbodies by scaled time.
        /// </summary>
        public static void Frame(float seconds)
        {
            float deltaTime = seconds * Time.timeScale;
            foreach (var script in GameObject.Live<MonoBehaviour>().Where(s => !s._awoken))
            {
                script._awoken = true;
                // No OnEnable is ever sent, while Unity sends it after Awake and whenever a script
                // or object is turned back on.
                script.Send("Awake");
            }
            foreach (var script in GameObject.Live<MonoBehaviour>().Where(s => s.enabled && !s._started))
            {
                script._started = true;
                script.Send("Start");
            }
            foreach (var script in GameObject.Live<MonoBehaviour>().Where(s => s._started && s.enabled && s.gameObject.activeInHierarchy))
            {
                script.Send("Update");
            }
            Now += deltaTime;
            foreach (var c in Coroutines.Where(c => c.at <= Now).ToList())
            {
                if (Coroutines.Remove(c))
                {
                    Step(c.owner, c.routine);
                }
            }
            foreach (var d in Destroys.Where(d => d.at <= Now).ToList())
            {
                Destroys.Remove(d);
                d.obj.Kill();
            }
            // Rigidbodies move only by their velocity, after Update, with no gravity, drag or
            // collisions; Unity's physics step runs before Update and applies gravity by default.
            foreach (var rb in GameObject.Live<Rigidbody>())
            {
                rb.transform.position += rb.velocity * deltaTime;
            }
            Input.KeysDown.Clear();
        }

        /// <summary>
        /// Two colliders meet: triggers if either is one, else a collision; nothing if either is off.
        /// </summary>
        public static void Contact(Collider a, Collider b)
        {
            if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            bool trigger = a.isTrigger || b.isTrigger;
            // No Rigidbody is required here, while Unity sends contact messages only when at least
            // one of the two objects has one.
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                foreach (var script in self.gameObject.Scripts)
                {
                    script.Send(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { gameObject = other.gameObject });
                }
            }
        }

        /// <summary>
        /// Destroys every object, as a scene change does.
        /// </summary>
        public static void Unload()
        {
            foreach (var g in GameObject.All.Where(g => g.transform.parent == null).ToList())
            {
                g.Kill();
            }
            Coroutines.Clear();
            Destroys.Clear();
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext() && owner.gameObject.activeInHierarchy)
            {
                Coroutines.Add((owner, routine, Now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal static void StopDeadCoroutines() => Coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
    }
}
