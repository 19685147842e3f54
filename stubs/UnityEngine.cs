// Stand-in for the Unity engine, not part of the game: the members that the scripts and the example
// use, and the engine's frame loop (Engine).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class SerializeField : Attribute {
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta) {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta) return target;
            float share = maxDistanceDelta / distance;
            return new Vector2(current.x + (target.x - current.x) * share, current.y + (target.y - current.y) * share);
        }
    }

    public struct Quaternion {
        public static Quaternion identity;
    }

    public static class Random {
        private static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time {
        /// <summary>
        /// A fixed 0.02 in every callback; Unity's deltaTime is the length of the last frame in
        /// Update and is the fixed step only in FixedUpdate.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    public static class Debug {
        // Unity's log: standard error.
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Input {
        private static bool pressed;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;

        // The left button, down at a pixel for the next frame.
        public static void PressMouse(float x, float y) {
            mousePosition = new Vector3(x, y, 0f);
            pressed = true;
        }

        internal static void Release() => pressed = false;
    }

    public class Object {
        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj) => obj.destroyed = true;

        // Copies the public and [SerializeField] fields, as Unity's serializer does.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var component in original.components) {
                var clone = copy.Add((Component)Activator.CreateInstance(component.GetType()));
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                    // References held in fields, such as one to the original object itself, are
                    // copied unchanged here, whereas Unity points references within the cloned
                    // object to the copy.
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField))) field.SetValue(clone, field.GetValue(component));
                }
            }
            copy.transform.position = position;
            copy.transform.parent = parent;
            // A null parent throws here; Unity accepts one and leaves the copy at the root.
            parent.children.Add(copy.transform);
            return copy;
        }
    }

    public class GameObject : Object {
        private static int count;

        public string name;
        public string tag = "Untagged";
        internal readonly int id = ++count;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform(this);
            Engine.scene.Add(this);
        }

        public Transform transform { get; }

        public static GameObject Find(string name) => Engine.scene.Find(o => o.name == name);

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component) {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Transform {
        public Vector3 position;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform(GameObject gameObject) => this.gameObject = gameObject;

        public GameObject gameObject { get; }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;
    }

    /// <summary>
    /// Empty in this stub: no gravity or velocity, so bodies move only when scripts set positions,
    /// whereas a dynamic Unity body falls under gravity by default.
    /// </summary>
    public class Rigidbody2D : Component {
    }

    public class CircleCollider2D : Component {
        public float radius = 0.5f;
    }

    public class Collision2D {
        public GameObject gameObject { get; internal set; }
    }

    // An orthographic camera on a 1920 x 1080 screen.
    public class Camera : Behaviour {
        public float orthographicSize = 5f;

        /// <summary>
        /// Takes the first object with a Camera and throws if there is none; Unity picks a camera
        /// tagged MainCamera and gives null without one.
        /// </summary>
        public static Camera main => Engine.scene.Select(o => o.GetComponent<Camera>()).First(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 pixel) {
            float unit = orthographicSize / 540f;
            return new Vector3(transform.position.x + (pixel.x - 960f) * unit, transform.position.y + (pixel.y - 540f) * unit, 0f);
        }
    }

    // A frame: Start before a behaviour's first update, FixedUpdate, contacts, Update, destroys.
    public static class Engine {
        public static readonly List<GameObject> scene = new List<GameObject>();
        private static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        public static void Reset() {
            scene.Clear();
            touching.Clear();
            Input.Release();
        }

        public static void Frame() {
            Run("FixedUpdate");
            Contacts();
            Run("Update");
            foreach (var gone in scene.Where(o => o.destroyed).ToList()) {
                gone.transform.parent?.children.Remove(gone.transform);
                Destroy(gone.transform);
            }
            scene.RemoveAll(o => o.destroyed);
            Input.Release();
        }

        private static void Destroy(Transform transform) {
            transform.gameObject.destroyed = true;
            transform.children.ForEach(Destroy);
        }

        private static void Run(string message) {
            foreach (var behaviour in scene.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) {
                if (!behaviour.enabled) continue;
                if (!behaviour.started) {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                Send(behaviour, message);
            }
        }

        // A body and another circle that come to overlap both get OnCollisionEnter2D once.
        private static void Contacts() {
            var circles = scene.Select(o => (o, circle: o.GetComponent<CircleCollider2D>())).Where(c => c.circle != null).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            foreach (var (a, circle) in circles.Where(c => c.o.GetComponent<Rigidbody2D>() != null)) {
                foreach (var (b, other) in circles) {
                    if (a == b || a.destroyed || b.destroyed) continue;
                    var pair = a.id < b.id ? (a, b) : (b, a);
                    // Only the entry is reported; unlike Unity, no forces separate the overlapping
                    // circles afterwards.
                    if (Vector2.Distance(a.transform.position, b.transform.position) > circle.radius + other.radius || !now.Add(pair) || touching.Contains(pair)) continue;
                    Touch(a, b);
                    Touch(b, a);
                }
            }
            touching = now;
        }

        private static void Touch(GameObject gameObject, GameObject other) {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) {
                Send(behaviour, "OnCollisionEnter2D", new Collision2D { gameObject = other });
            }
        }

        private static void Send(MonoBehaviour behaviour, string message, params object[] args) {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }
    }
}
