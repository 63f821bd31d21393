// Stand-in for the Unity engine (not Unity itself): UI images, texts and the event system.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public bool sendNavigationEvents = true;

        void Awake() => current = this;
    }
}
