// Stands in for the Unity engine: the running scene and its frame loop, time, input, the camera,
// the log, the application and scene loading, and the UI slider.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The running scene and its frame loop at a fixed step of Time.deltaTime. Objects made but
    /// never added (prefabs) don't run.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool running;
        public static int sceneAsked;
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();
        static int frame;

        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            touching.Clear();
            Input.axes.Clear();
            Input.pressed.Clear();
            Input.mousePosition = new Vector3();
            frame = 0;
            Time.time = 0f;
            running = true;
            sceneAsked = -1;
        }

        public static void Add(GameObject obj)
        {
            obj.inScene = true;
            objects.Add(obj);
            foreach (Transform child in obj.transform.children)
            {
                Add(child.gameObject);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)System.Math.Round(seconds / Time.deltaTime); i > 0 && running; i--)
            {
                Step();
            }
        }

        /// <summary>
        /// One frame: Start for new behaviours, FixedUpdate, bodies move, triggers for pairs that
        /// begin to overlap, Update, then due Invoke calls and due Destroys.
        /// </summary>
        public static void Step()
        {
            GameObject[] scene = objects.ToArray();
            MonoBehaviour[] behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Send(behaviours, "FixedUpdate");
            foreach (Rigidbody2D body in scene.SelectMany(o => o.components.OfType<Rigidbody2D>()))
            {
                body.position += body.velocity * Time.deltaTime;
            }
            CircleCollider2D[] colliders = scene.SelectMany(o => o.components.OfType<CircleCollider2D>()).ToArray();
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        overlapping.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Send(a.gameObject.components.OfType<MonoBehaviour>().ToArray(), "OnTriggerEnter2D", b);
                            Send(b.gameObject.components.OfType<MonoBehaviour>().ToArray(), "OnTriggerEnter2D", a);
                        }
                    }
                }
            }
            touching = overlapping;
            Send(behaviours, "Update");
            foreach (var call in invokes.Where(c => c.time <= Time.time + 0.001f).ToArray())
            {
                invokes.Remove(call);
                if (call.behaviour.gameObject.inScene)
                {
                    Send(call.behaviour, call.method);
                }
            }
            foreach (var destroy in destroys.Where(d => d.time <= Time.time + 0.001f).ToArray())
            {
                destroys.Remove(destroy);
                Remove(destroy.obj);
            }
            Input.pressed.Clear();
            Time.time = ++frame * Time.deltaTime;
        }

        static void Remove(GameObject obj)
        {
            obj.inScene = false;
            objects.Remove(obj);
            foreach (Transform child in obj.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        static void Send(IEnumerable<MonoBehaviour> behaviours, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Send(behaviour, message, args);
            }
        }

        /// <summary>
        /// Calls the message by name whatever its access, as Unity does; a script without it is skipped.
        /// </summary>
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            System.Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Space
    }

    /// <summary>
    /// Held axes, the buttons and keys pressed this frame (down for one frame) and the mouse, set by the start.
    /// </summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> pressed = new HashSet<string>();
        public static Vector3 mousePosition;

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
    }

    /// <summary>
    /// The screen is in world units.
    /// </summary>
    public class Camera : Component
    {
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Application
    {
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        public static void Quit() => Engine.running = false;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are not written: loading one records the scene asked for and ends the running level.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneAsked = sceneBuildIndex;
            Engine.running = false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float maxValue = 1f;
        public float value;
    }
}
