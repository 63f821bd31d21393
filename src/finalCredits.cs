/*
 * Shows only the credits object for the chosen language, Portuguese when defaultLanguage is true,
 * and loads the main menu once 39 seconds of scene time have passed.
 */
using UnityEngine;

public class finalCredits : MonoBehaviour
{
    public GameObject portuguese;
    public GameObject english;

    Animator animator;
    float timer;
    LanguageSystem languageSystem;

    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
        languageSystem = FindObjectOfType<LanguageSystem>();
        if(languageSystem.defaultLanguage)
        {
            animator = portuguese.GetComponent<Animator>();
        }
        else
        {
            animator = english.GetComponent<Animator>();
        }
        portuguese.SetActive(languageSystem.defaultLanguage);
        english.SetActive(!languageSystem.defaultLanguage);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // The timer uses scaled deltaTime, so it stops counting if Time.timeScale is 0.
        if(timer >= 39f)
        {
            Transition.instance.LoadScene("main_menu");
        }
    }
}
