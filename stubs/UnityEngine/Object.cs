// Stands in for the Unity engine: Object, GameObject, Component, Transform and MonoBehaviour as the
// scripts use them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies the object with its components' field values and its children into the scene;
        /// references inside the copied hierarchy point at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>();
            GameObject copy = Copy(original, copies);
            foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
            {
                for (System.Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(behaviour);
                        if (value != null && copies.TryGetValue(value, out object mapped))
                        {
                            field.SetValue(behaviour, mapped);
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Add(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components.Skip(1))
            {
                // A shallow copy here copies private fields too and shares lists and arrays with
                // the original, whereas Unity copies only serialized fields and gives the copy its
                // own lists.
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.parent = copy.transform;
            }
            return copy;
        }

        /// <summary>
        /// Takes the object and its children out of the scene at the end of the frame, or t seconds on.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0f)
        {
            Engine.destroys.Add((obj, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls them as the component is
            // added.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// An unknown tag gives null in this stub, unlike Unity, which throws for a tag not defined
        /// in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal Component Clone() => (Component)MemberwiseClone();
    }

    /// <summary>
    /// Position and rotation relative to the parent, so children move and turn with it.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // This keeps localPosition and localRotation, so the world position moves with the
                // new parent, unlike Unity's parent setter, which keeps the world position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }
    }
}
