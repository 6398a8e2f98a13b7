// Stand-in for the Unity engine's player loop and scene loading: not the engine, a plain host that
// the example drives. It keeps the open scene, calls the scripts' Awake, Start, FixedUpdate, Update
// and LateUpdate by name, clones prefabs, and builds scenes with the builder the example registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Component> pendingAwake = new List<Component>();
        private static bool loading;

        /// <summary>
        /// Builds the named scene's objects; registered by the program that plays the engine's part.
        /// </summary>
        public static Action<string> SceneBuilder;

        public static string ActiveScene { get; private set; }

        /// <summary>
        /// Every object of the open scene, the kept ones too, children after their parents.
        /// </summary>
        public static IEnumerable<GameObject> SceneObjects() => roots.ToList().SelectMany(Tree);

        private static IEnumerable<GameObject> Tree(GameObject go) => new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        /// <summary>
        /// Takes an object the example built out of the scene, so that it serves as a prefab.
        /// </summary>
        public static GameObject MakePrefab(GameObject go)
        {
            roots.Remove(go);
            go.inScene = false;
            return go;
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject root in roots.Where(r => !r.kept).ToList())
            {
                Destroy(root);
            }

            ActiveScene = name;
            loading = true;
            try
            {
                SceneBuilder(name);
            }
            finally
            {
                loading = false;
            }

            // As a loaded scene does, every object is built before any Awake runs.
            List<Component> awake = pendingAwake.ToList();
            pendingAwake.Clear();
            awake.ForEach(Awake);
        }

        /// <summary>
        /// Destroys every object, the kept ones too, and forgets the quit request: a fresh start.
        /// </summary>
        public static void Reset()
        {
            roots.ToList().ForEach(Destroy);
            Application.quitRequested = false;
            Input.touches = new Touch[0];
            Input.heldKeys.Clear();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Reset();
        }

        public static void Frame()
        {
            List<MonoBehaviour> toStart;
            while ((toStart = Live().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in toStart)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            }

            Phase("FixedUpdate");
            foreach (Rigidbody body in SceneObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                body.Step(Time.fixedDeltaTime);
            }

            Phase("Update");
            Phase("LateUpdate");
            Time.frameCount++;
        }

        private static List<MonoBehaviour> Live() => SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        private static void Phase(string method)
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method, null);
                }
            }
        }

        internal static void Awake(Component component)
        {
            if (!(component is MonoBehaviour) || !component.gameObject.InScene)
            {
                return;
            }

            if (loading)
            {
                pendingAwake.Add(component);
            }
            else
            {
                Call(component, "Awake", null);
            }
        }

        /// <summary>
        /// Calls the method of that name, private or inherited, with the value when one is given.
        /// </summary>
        internal static void Call(object target, string method, object value)
        {
            int count = value == null ? 0 : 1;
            for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == count);
                if (info != null)
                {
                    try
                    {
                        info.Invoke(target, count == 0 ? null : new[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }

                    return;
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }

                roots.Remove(go);
                foreach (GameObject part in Tree(go).ToList())
                {
                    part.destroyed = true;
                    part.components.ForEach(c => c.destroyed = true);
                }
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>
        /// Clones an object with its children and its scripts' public fields (lists too), points the
        /// references inside the clone at the clone's own parts, puts it in the scene and wakes it.
        /// </summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                CopyFields(pair.Key, pair.Value, map);
            }

            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }

            copy.inScene = true;
            roots.Add(copy);
            Tree(copy).SelectMany(go => go.components).ToList().ForEach(Awake);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(clone);
                map[component] = clone;
            }

            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }

            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || type.Assembly == typeof(Engine).Assembly) && Copyable(field.FieldType))
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
                    }
                }
            }
        }

        private static bool Copyable(Type type) => type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
            || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Copyable(type.GetGenericArguments()[0]));

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }

            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }

                return copy;
            }

            return value;
        }
    }

    public static class Time
    {
        public static readonly float deltaTime = 0.02f;
        public static readonly float fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at once: every object but the kept ones is destroyed and the named scene is built.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
