// Stand-in for the Unity engine (see UnityEngine.cs): the members that only the host playing the
// engine calls, and the frame loop behind them. It is not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static int? pendingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static long frames;

        /// <summary>
        /// The build index of the active scene.
        /// </summary>
        public static int Scene { get; private set; }

        /// <summary>
        /// Told the build index each time a scene has loaded, so that it can fill it.
        /// </summary>
        public static event Action<int> SceneLoaded;

        /// <summary>
        /// Told when the program asks to end.
        /// </summary>
        public static event Action Quit;

        /// <summary>
        /// The scene's live, active objects.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects => Live().ToList();

        /// <summary>
        /// A new live object in the scene, with no components.
        /// </summary>
        public static GameObject Create(string name)
        {
            GameObject created = new GameObject(name) { live = true };
            scene.Add(created);
            return created;
        }

        /// <summary>
        /// Adds a new component to a live object; it comes alive at once.
        /// </summary>
        public static T Add<T>(GameObject gameObject) where T : Component, new()
        {
            T component = new T();
            gameObject.Attach(component);
            Call(component, "Awake");
            return component;
        }

        public static void Collide(GameObject gameObject, GameObject other)
        {
            gameObject.SendMessage("OnCollisionEnter", new Collision(other));
        }

        /// <summary>
        /// A key, by Unity's name, goes down in the next frame.
        /// </summary>
        public static void PressKey(string name) => Input.keysDown.Add(name);

        /// <summary>
        /// Holds an axis at that value until told otherwise.
        /// </summary>
        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        /// <summary>
        /// The left mouse button goes down in the next frame, over screen x and y.
        /// </summary>
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.mouseDown = true;
        }

        /// <summary>
        /// One frame: Start for the components that have not started, Update, then one physics
        /// step of FixedUpdate and motion. A scene asked for loads before and after it.
        /// </summary>
        public static void Frame()
        {
            LoadPendingScene();
            Time.time = frames++ * Time.deltaTime;
            List<Component> running = Live().SelectMany(o => o.components).ToList();
            foreach (Component component in running.Where(c => !c.started))
            {
                component.started = true;
                Call(component, "Start");
            }
            foreach (Component component in running)
            {
                Call(component, "Update");
            }
            foreach (Component component in running)
            {
                Call(component, "FixedUpdate");
            }
            foreach (Rigidbody body in Live().SelectMany(o => o.components).OfType<Rigidbody>())
            {
                Vector3 p = body.transform.position, v = body.velocity * Time.deltaTime;
                body.transform.position = new Vector3(p.x + v.x, p.y + v.y, p.z + v.z);
            }
            Input.keysDown.Clear();
            Input.mouseDown = false;
            LoadPendingScene();
        }

        internal static void EndProgram() => Quit?.Invoke();

        static void LoadPendingScene()
        {
            if (pendingScene is not int index) return;
            pendingScene = null;
            foreach (GameObject gameObject in scene.ToList())
            {
                Object.Destroy(gameObject);
            }
            Scene = index;
            SceneLoaded?.Invoke(index);
        }

        internal static IEnumerable<GameObject> Live() => scene.Where(o => o.activeSelf);

        /// <summary>
        /// Calls a method, public or not, on a component that is still live and active; one that
        /// takes a value gets value. A component without the method is left alone.
        /// </summary>
        internal static void Call(Component component, string name, object value = null)
        {
            if (!component.gameObject.live || !component.gameObject.activeSelf) return;
            (Type, string) key = (component.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            object[] arguments = method?.GetParameters().Length == 1 ? new[] { value } : null;
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
