// Stand-in for the Unity engine: objects, components and behaviours, with only what src/ uses.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything a scene holds; tests false once it is missing or destroyed.
    /// </summary>
    public class Object
    {
        public string name;

        internal virtual bool Alive => true;

        public static implicit operator bool(Object obj) => obj != null && obj.Alive;

        /// <summary>
        /// Destroying a component throws InvalidCastException in this stub, unlike Unity, which
        /// removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Host.Destroy((GameObject)obj, t);

        public static GameObject Instantiate(GameObject original) =>
            Host.Instantiate(original, original.transform.position, null);

        /// <summary>
        /// The rotation is ignored in this stub, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Host.Instantiate(original, position, null);

        public static GameObject Instantiate(GameObject original, Transform parent) =>
            Host.Instantiate(original, original.transform.position, parent);

        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool kept;
        internal bool inScene;

        public GameObject(string name = "New Game Object") : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
            {
                Host.Enter(this);
            }
        }

        internal override bool Alive => !destroyed;

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.AwakeAll(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Host.AwakeAll(this);
            return component;
        }

        public void SendMessage(string methodName, object value = null) => Host.Send(this, methodName, value);

        public static GameObject FindWithTag(string tag) => Host.Find(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Find(tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        internal override bool Alive => gameObject.Alive;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>
        /// Copies the component for Instantiate, its fields as they are, onto the copied object.
        /// </summary>
        internal virtual Component Clone(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);

        public void BroadcastMessage(string methodName) => Host.Broadcast(gameObject, methodName);

        internal override Component Clone(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
            copy.awake = false;
            copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position { get; set; }

        public Vector3 eulerAngles { get; set; }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }
}
