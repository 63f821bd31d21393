using UnityEngine;

/// <summary>
/// The chosen language, kept across scenes: true is Portuguese, false English.
/// </summary>
public class LanguageSystem : MonoBehaviour
{
    public bool defaultLanguage = true;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
