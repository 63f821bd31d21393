// Stand-in for the Unity engine (not Unity itself): the post-processing profile; it renders nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile profile;
    }

    public class PostProcessProfile
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public T AddSettings<T>() where T : PostProcessEffectSettings, new()
        {
            T effect = new T();
            settings.Add(effect);
            return effect;
        }

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = settings.OfType<T>().FirstOrDefault();
            return outSetting != null;
        }
    }

    public class PostProcessEffectSettings
    {
        public bool active = true;
    }

    public class FloatParameter
    {
        public bool overrideState;
        public float value;
    }

    /// <summary>
    /// Empty in this stub, while Unity's LensDistortion has intensity and other parameters.
    /// </summary>
    public class LensDistortion : PostProcessEffectSettings { }

    public class ChromaticAberration : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }
}
