// Stand-in for the Unity engine, which cannot run here and is not rebuilt: only the members that
// src/ calls, meaning what they mean in the engine, and Host, which plays the engine's part.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    /// <summary>
    /// Base of all engine objects; converts to false when null or destroyed.
    /// </summary>
    public class Object
    {
        public string name;
        bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary>
        /// Makes a bare object with only the name, tag and position, and it is always active;
        /// Unity's Instantiate also clones the original's components, children and active state and
        /// applies the rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// The object leaves the scene at once, and only GameObjects are removed from it; Unity
        /// delays destruction to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            Host.Scene.Remove(obj as GameObject);
        }

        public static T FindObjectOfType<T>() where T : Component =>
            Host.Scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>
    /// An object in the scene, holding its transform and components.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.Scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; Unity also runs OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string value) =>
            Host.Scene.FirstOrDefault(o => o.activeInHierarchy && o.CompareTag(value));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string value) => gameObject.CompareTag(value);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent { get; private set; }
        public void SetParent(Transform value) => parent = value;
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Animator : Component
    {
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void Invoke(string methodName, float time) => Host.Timers.Add((Host.time + time, this, methodName));
    }

    /// <summary>
    /// Plays the engine's part: the game time, Start, Invoke timers, trigger contacts and button presses.
    /// </summary>
    public static class Host
    {
        public static float time;
        public static readonly List<GameObject> Scene = new List<GameObject>();
        internal static readonly List<(float at, MonoBehaviour script, string method)> Timers = new List<(float, MonoBehaviour, string)>();

        /// <summary>
        /// Starts what is active and unstarted, then fires the timers due by the new time in time order.
        /// </summary>
        public static void Advance(float seconds)
        {
            float end = time + seconds;
            StartAll();
            while (Timers.Any(t => t.at <= end))
            {
                var timer = Timers.Where(t => t.at <= end).OrderBy(t => t.at).First();
                Timers.Remove(timer);
                time = timer.at;
                Call(timer.script, timer.method);
                StartAll();
            }
            time = end;
        }

        public static void Touch(GameObject body, GameObject other) =>
            body.components.ForEach(c => Call(c, "OnTriggerEnter", other.GetComponent<Collider>()));

        public static void Send(GameObject body, string method) => body.components.ForEach(c => Call(c, method));

        public static void Clear()
        {
            Scene.Clear();
            Timers.Clear();
            time = 0;
        }

        static void StartAll()
        {
            MonoBehaviour script;
            while ((script = Scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().FirstOrDefault(s => !s.started)) != null)
            {
                script.started = true;
                Call(script, "Start");
            }
        }

        static void Call(Component script, string method, params object[] args) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }
}
