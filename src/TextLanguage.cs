/*
 * At start, shows objects tagged Portuguese and hides those tagged English when
 * LanguageSystem.defaultLanguage is true, and the reverse when it is false.
 */
using UnityEngine;

public class TextLanguage : MonoBehaviour
{
    private GameObject [] portuguese;
    private GameObject [] english;
    private LanguageSystem languageSystem;

    // Start is called before the first frame update
    void Start()
    {
        // Only active objects are found, so tagged objects that start inactive stay as they are.
        portuguese = GameObject.FindGameObjectsWithTag("Portuguese");
        english = GameObject.FindGameObjectsWithTag("English");
        languageSystem = FindObjectOfType<LanguageSystem>();
        foreach(GameObject go in portuguese)
        {
            go.SetActive(languageSystem.defaultLanguage);
        }
        foreach(GameObject go in english)
        {
            go.SetActive(!languageSystem.defaultLanguage);
        }
    }
}
