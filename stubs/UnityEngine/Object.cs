// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): not the engine, only the members the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, Quaternion.identity);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation);

        /// <summary>
        /// The object and its parts are marked destroyed at once, so they compare equal to null
        /// right away, while Unity waits until after the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);

        /// <summary>
        /// Here the root of a child's hierarchy is kept, while Unity keeps only root objects and
        /// ignores a child with a warning.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool kept;

        public string tag = "Untagged";

        /// <summary>
        /// A new object joins the open scene; the example takes prefabs out of it with Engine.MakePrefab.
        /// </summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.transform = new Transform();
            this.Attach(this.transform);
            if (inScene)
            {
                this.inScene = true;
                Engine.roots.Add(this);
            }
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

        internal bool InScene => this.transform.root.gameObject.inScene && !this.destroyed;

        /// <summary>
        /// Only the flag changes here, and no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => this.activeSelf = value;

        public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive objects are searched too here, while Unity skips them unless told to include
        /// them.
        /// </summary>
        public T GetComponentInChildren<T>() => this.GetComponent<T>() ?? this.transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public T AddComponent<T>() where T : Component => (T)this.AddComponent(typeof(T));

        /// <summary>
        /// Components named by RequireComponent are not added along with this one, while Unity adds
        /// them.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            this.Attach(component);
            Engine.Awake(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            this.components.Add(component);
        }

        public void SendMessage(string methodName, SendMessageOptions options) => this.SendMessage(methodName, null, options);

        /// <summary>
        /// Calls the method of that name, private ones too, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options are ignored here, so a missing receiver raises nothing, while Unity logs
            // an error under RequireReceiver.
            foreach (MonoBehaviour behaviour in this.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this.gameObject.transform;

        public string tag => this.gameObject.tag;

        public override string name
        {
            get => this.gameObject.name;
            set => this.gameObject.name = value;
        }

        public T GetComponent<T>() => this.gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => this.gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>
    /// Position and rotation are kept local to the parent; scale does not carry to children.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public Transform root => this.parent == null ? this : this.parent.root;

        public Vector3 position
        {
            get => this.parent == null ? this.localPosition : this.parent.position + this.parent.rotation * this.localPosition;
            set => this.localPosition = this.parent == null ? value : Quaternion.Inverse(this.parent.rotation) * (value - this.parent.position);
        }

        public Quaternion rotation
        {
            get => this.parent == null ? this.localRotation : this.parent.rotation * this.localRotation;
            set => this.localRotation = this.parent == null ? value : Quaternion.Inverse(this.parent.rotation) * value;
        }

        public Vector3 forward
        {
            get => this.rotation * Vector3.forward;
            set => this.rotation = Quaternion.LookRotation(value);
        }

        public Vector3 right => this.rotation * Vector3.right;

        public Vector3 up => this.rotation * Vector3.up;

        /// <summary>
        /// Rotates about an axis given in the object's own space.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => this.localRotation = this.localRotation * Quaternion.AngleAxis(angle, axis);

        public Vector3 TransformDirection(Vector3 direction) => this.rotation * direction;

        public Transform FindChild(string name) => this.children.FirstOrDefault(c => c.name == name);

        public void SetParent(Transform parent) => this.SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 position = this.position;
            Quaternion rotation = this.rotation;
            bool inScene = this.gameObject.InScene;
            if (this.parent != null)
            {
                this.parent.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(this.gameObject);
            }

            this.parent = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else if (inScene)
            {
                Engine.roots.Add(this.gameObject);
            }

            this.gameObject.inScene = parent == null && inScene;
            if (worldPositionStays)
            {
                this.position = position;
                this.rotation = rotation;
            }
        }
    }
}
