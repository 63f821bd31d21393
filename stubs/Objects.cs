// Stand-in for the Unity engine (not Unity itself): objects, components and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Object overloads == so that destroyed objects equal null; this stub has no such
    /// operator.
    /// </summary>
    public class Object
    {
        public string name;

        public static void Destroy(Object obj) => Host.destroying.Add(obj);
        public static void DontDestroyOnLoad(Object target) => Host.GameObjectOf(target).kept = true;
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        // Only active objects and their components are found, in the order they were made.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            // The component copies the name once, whereas in Unity a component's name always is
            // its GameObject's name.
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            Host.Added(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            Transform parent = transform.parent;
            return found != null || parent == null ? found : parent.gameObject.GetComponentInParent<T>();
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            // No scale is kept: the world position uses only the parents' position and rotation,
            // while Unity also applies the parents' scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Keeps the world position and rotation, as Unity does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal float wait;
        internal int frame;

        // Runs to the next yield; false once the routine is over. A nested IEnumerator runs at once.
        internal bool Step()
        {
            while (routines.Count > 0)
            {
                IEnumerator top = routines.Peek();
                if (!top.MoveNext())
                {
                    routines.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    routines.Push(nested);
                    continue;
                }
                // A yielded Coroutine, null or any other value gives a wait of zero here, whereas
                // Unity waits for a yielded Coroutine to finish.
                wait = top.Current is WaitForSeconds w ? w.seconds : 0f;
                return true;
            }
            return false;
        }
    }
}
