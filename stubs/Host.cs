// Stand-in for the Unity engine (not Unity itself): the host's part, which runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        static readonly List<MonoBehaviour> notStarted = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static int frame;

        public static IReadOnlyList<GameObject> Objects => objects;

        internal static GameObject GameObjectOf(Object target) => target as GameObject ?? ((Component)target).gameObject;

        static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
            {
                // The returned value is dropped. A Start written as an IEnumerator therefore never
                // runs its body here, while Unity runs it as a coroutine.
                method.Invoke(target, args);
            }
        }

        static IEnumerable<MonoBehaviour> Running() => objects.ToArray().Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray()).Where(b => b.enabled && !notStarted.Contains(b));

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                notStarted.Add(behaviour);
                Send(behaviour, "Awake");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, frame = frame };
            coroutine.routines.Push(routine);
            if (coroutine.Step())
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        // One frame in Unity's order: Start, triggers, Update, coroutines, LateUpdate, destroys, a scene load.
        public static void RunFrame(float seconds)
        {
            frame++;
            Time.unscaledDeltaTime = seconds;
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in notStarted.ToArray().Where(b => b.enabled && b.gameObject.activeInHierarchy))
            {
                notStarted.Remove(behaviour);
                Send(behaviour, "Start");
            }
            Triggers();
            foreach (MonoBehaviour behaviour in Running())
            {
                Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!objects.Contains(coroutine.owner.gameObject) || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.frame < frame && (coroutine.wait -= Time.deltaTime) <= 0f && !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                Send(behaviour, "LateUpdate");
            }
            foreach (Object target in destroying.ToArray())
            {
                Remove(target);
            }
            destroying.Clear();
            if (SceneManager.pending != null)
            {
                LoadScene(SceneManager.pending);
            }
        }

        // Sends OnTriggerEnter on the first frame a character's box overlaps a trigger box, and
        // OnTriggerStay every frame of the overlap, to both objects' scripts.
        static void Triggers()
        {
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            Collider[] colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            foreach (CharacterController character in colliders.OfType<CharacterController>())
            {
                foreach (Collider trigger in colliders.Where(c => c.isTrigger && c.Overlaps(character)))
                {
                    now.Add((character, trigger));
                    // Only character controllers against trigger boxes are checked here, and
                    // OnTriggerExit is never sent. Unity sends OnTriggerExit when an overlap ends.
                    foreach (string message in overlaps.Contains((character, trigger)) ? new[] { "OnTriggerStay" } : new[] { "OnTriggerEnter", "OnTriggerStay" })
                    {
                        foreach (MonoBehaviour script in trigger.GetComponents<MonoBehaviour>())
                        {
                            Send(script, message, character);
                        }
                        foreach (MonoBehaviour script in character.GetComponents<MonoBehaviour>())
                        {
                            Send(script, message, trigger);
                        }
                    }
                }
            }
            overlaps = now;
        }

        // The scripts destroy whole objects only.
        static void Remove(Object target)
        {
            // Destroying a component would fail this cast, while Unity removes just that
            // component. No OnDestroy message is sent either, unlike in Unity.
            GameObject gameObject = (GameObject)target;
            for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
            {
                Remove(gameObject.transform.GetChild(i).gameObject);
            }
            gameObject.transform.SetParent(null);
            objects.Remove(gameObject);
            notStarted.RemoveAll(b => b.gameObject == gameObject);
        }

        // Destroys every object not kept, makes the scene active and builds it.
        public static void LoadScene(string name)
        {
            SceneManager.pending = null;
            foreach (GameObject gameObject in objects.Where(o => !o.kept && o.transform.parent == null).ToArray())
            {
                Remove(gameObject);
            }
            SceneManager.active = new Scene { name = name, buildIndex = SceneManager.buildList.IndexOf(name) };
            SceneManager.builder?.Invoke(name);
        }

        // Starts again from nothing, kept objects included.
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToArray())
            {
                Remove(gameObject);
            }
            SceneManager.pending = null;
            coroutines.Clear();
            overlaps.Clear();
            destroying.Clear();
            Input.buttons.Clear();
            Input.axes.Clear();
            Input.joysticks.Clear();
            Input.NextFrame();
            Input.NextFrame();
            Time.timeScale = 1f;
            AudioListener.pause = false;
        }
    }
}
