// Stand-in for the Unity engine (not Unity itself): time, input, sound, animation, layers and plain physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float unscaledDeltaTime { get; internal set; }
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public static class Input
    {
        // The host's part: what is held, the axes and the connected joysticks, set before a frame.
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly List<string> joysticks = new List<string>();
        internal static HashSet<string> now = new HashSet<string>(), before = new HashSet<string>();

        internal static void NextFrame()
        {
            before = now;
            now = new HashSet<string>(buttons);
        }

        /// <summary>
        /// An axis that was not set gives 0 here, while Unity throws for an axis name missing from
        /// its input settings. The value also comes back raw, without the smoothing Unity applies
        /// to keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetButton(string buttonName) => now.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => now.Contains(buttonName) && !before.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !now.Contains(buttonName) && before.Contains(buttonName);
        public static string[] GetJoystickNames() => joysticks.ToArray();
    }

    // Plays until stopped: there are no clips. A disabled source is not heard.
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        bool playing;
        public bool isPlaying => playing && enabled;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.TryGetValue(name, out bool value) && value;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Draws nothing: there is no scene view.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        // A layer number per name, given on first use.
        public static int NameToLayer(string layerName)
        {
            // Unknown names get a new number here, while Unity returns -1 for a layer name missing
            // from the project settings.
            if (!layers.TryGetValue(layerName, out int layer))
            {
                layers[layerName] = layer = 8 + layers.Count;
            }
            return layer;
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector3 Center => transform.position;
        internal virtual Vector3 Size => Vector3.zero;

        // Axis-aligned boxes, so rotation is left out.
        internal bool Overlaps(Collider other)
        {
            Vector3 d = Center - other.Center, s = (Size + other.Size) / 2f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
        internal override Vector3 Center => transform.position + center;
        internal override Vector3 Size => size;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public bool isGrounded { get; private set; }
        internal override Vector3 Center => transform.position + new Vector3(0f, height / 2f, 0f);
        internal override Vector3 Size => new Vector3(radius * 2f, height, radius * 2f);

        // Walls are not solid here; only the flat floor at y = 0 stops the motion.
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            transform.position = new Vector3(p.x, Math.Max(0f, p.y), p.z);
            isGrounded = p.y <= 0f;
        }
    }

    public static class Physics
    {
        // True when the ray meets an enabled BoxCollider on one of the mask's layers within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled || (layerMask & 1 << box.gameObject.layer) == 0)
                {
                    continue;
                }
                Vector3 min = box.Center - box.size / 2f, max = box.Center + box.size / 2f;
                float near = 0f, far = maxDistance;
                float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(v[i]) < 1e-8f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) far = -1f;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // An origin inside the box counts as a hit here, since near starts at 0, whereas
                // Unity's Raycast does not detect colliders that contain the ray's origin.
                if (near <= far)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
