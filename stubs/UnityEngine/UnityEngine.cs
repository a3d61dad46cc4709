// Stand-in for the Unity engine, which is not available here: a plain replacement for the types
// and members that the scripts under src/ call, written from their use. It is not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, (Transform)null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject;
            return (T)(Object)source.Copy(parent, source.transform.position, source.transform.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)(original as GameObject).Copy(null, position, rotation);
        }

        /// <summary>
        /// Removes a scene object and its children: they get no more calls and are found no more.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            gameObject.live = false;
            Host.scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.Live().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        /// <summary>
        /// True while the object is in the scene; an asset from Resources.Load never is.
        /// </summary>
        internal bool live;

        internal GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public Transform transform { get; }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.Live().FirstOrDefault(o => o.tag == tag);
        }

        /// <summary>
        /// Calls the method of that name, public or not, on each component of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToList())
            {
                Host.Call(component, methodName, value);
            }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>
        /// A live copy: name + "(Clone)", the tag, a new instance of each component, and the given
        /// place. Its components come alive once all are attached.
        /// </summary>
        internal GameObject Copy(Transform parent, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf, live = true };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.parent = parent;
            parent?.children.Add(copy.transform);
            Host.scene.Add(copy);
            foreach (Component component in components)
            {
                copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Component component in copy.components.ToList())
            {
                Host.Call(component, "Awake");
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.components.OfType<T>().FirstOrDefault();
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; }
    }

    public class MonoBehaviour : Component { }

    public enum ForceMode { VelocityChange }

    /// <summary>
    /// Keeps its velocity; each physics step moves its object by velocity times the step. No
    /// gravity and no contacts: the host delivers collisions.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = new Vector3(velocity.x + force.x, velocity.y + force.y, velocity.z + force.z);
        }
    }

    public class Collision
    {
        internal Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    /// <summary>
    /// A ray pointing straight down from its origin, as the camera's rays do.
    /// </summary>
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    /// <summary>
    /// The scene's camera, looking straight down from its height.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main => FindObjectOfType<Camera>();

        /// <summary>
        /// Screen x and y are world x and z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray { origin = new Vector3(pos.x, transform.position.y, pos.y) };
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest live object, each a unit cube at its position, that the ray enters
        /// within maxDistance. Objects the ray starts inside are not hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (GameObject o in Host.Live())
            {
                Vector3 p = o.transform.position;
                float enter = ray.origin.y - (p.y + 0.5f);
                if (Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.z - ray.origin.z) <= 0.5f && enter > 0 && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.transform = o.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public enum KeyCode { Space }

    /// <summary>
    /// Answers from what the host set for the current frame.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<string> keysDown = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseDown;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(string name) => keysDown.Contains(name);

        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Time
    {
        public static float time { get; internal set; }

        /// <summary>
        /// The fixed frame time, which is also the physics step.
        /// </summary>
        public static float deltaTime => 1f / 64;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public class AudioListener
    {
        public static bool pause { get; set; }
    }

    public static class Application
    {
        public static void Quit() => Host.EndProgram();
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// The prefab Resources/NAME.prefab beside the program, as an asset that is not in the
        /// scene: its lines "tag: TAG" and "component: TYPE, ASSEMBLY" give its tag and components.
        /// An unknown name gives null.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!assets.ContainsKey(path) && File.Exists(file))
            {
                GameObject prefab = new GameObject(path);
                foreach (string[] pair in File.ReadAllLines(file).Select(l => l.Split(':', 2, StringSplitOptions.TrimEntries)))
                {
                    if (pair[0] == "tag") prefab.tag = pair[1];
                    if (pair[0] == "component") prefab.Attach((Component)Activator.CreateInstance(Type.GetType(pair[1], true)));
                }
                assets[path] = prefab;
            }
            return assets.GetValueOrDefault(path);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Takes effect when the frame ends, or before the next frame when asked between frames.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
    }
}

namespace TMPro
{
    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
