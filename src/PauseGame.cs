/*
 * Lets the player quit to the main menu from the pause screen by holding the Pause Quit button for
 * one second. Start finds the pause UI by name and tag and shows the Portuguese or English
 * elements once. Update keeps the keyboard or gamepad icons in step with InputIconManager, fills
 * the wheel as the hold time grows, and starts the fade-out, which restores time and audio before
 * loading the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PauseGame : MonoBehaviour
{
    /// <summary>
    /// lockButton freezes the counter once quitting starts, and fadeProcess keeps Update from
    /// starting a second fade.
    /// </summary>
    bool lockButton;
    bool fadeProcess;
    float counter = 0f;

    //object that uses the filling amount as the hold button indicator
    GameObject pauseWheel;
    GameObject fade;
    GameObject[] portuguese;
    GameObject[] english;
    GameObject[] gamepad;
    GameObject[] keyboard;
    Image wheelImage;
    Image fadeImage;

    //control system
    InputIconManager inputIconManager;
    LanguageSystem languageSystem;
    // Start is called before the first frame update
    void Start()
    {
        lockButton = false;
        fadeProcess = false;
        counter = 0f;

        pauseWheel = GameObject.Find("Pause Wheel");
        fade = GameObject.Find("Pause Fade");
        portuguese = GameObject.FindGameObjectsWithTag("Portuguese");
        english = GameObject.FindGameObjectsWithTag("English");
        gamepad = GameObject.FindGameObjectsWithTag("Gamepad");
        keyboard = GameObject.FindGameObjectsWithTag("Keyboard");
        wheelImage = pauseWheel.GetComponent<Image>();
        fadeImage = fade.GetComponent<Image>();

        inputIconManager = FindObjectOfType<InputIconManager>();
        languageSystem = FindObjectOfType<LanguageSystem>();

        foreach (GameObject icon in portuguese)
        {
            // When defaultLanguage is true, the Portuguese elements are shown and the English ones
            // hidden.
            icon.SetActive(languageSystem.defaultLanguage);
        }
        foreach (GameObject icon in english)
        {
            icon.SetActive(!languageSystem.defaultLanguage);
        }
        foreach (GameObject icon in keyboard)
        {
            icon.SetActive(inputIconManager.defaultIcon);
        }
        foreach (GameObject icon in gamepad)
        {
            icon.SetActive(!inputIconManager.defaultIcon);
        }
    }

    // Update is called once per frame
    void Update()
    {
        foreach (GameObject icon in keyboard)
        {
            icon.SetActive(inputIconManager.defaultIcon);
        }
        foreach (GameObject icon in gamepad)
        {
            icon.SetActive(!inputIconManager.defaultIcon);
        }

        //makes counter raise when button is pressed
        if(!lockButton)
        {
            if (Input.GetButton("Pause Quit"))
            {
                // Unscaled time lets the hold progress even when Time.timeScale is 0.
                counter += Time.unscaledDeltaTime;
            }
            if (Input.GetButtonUp("Pause Quit"))
            {
                // Releasing the button before a full second resets the progress.
                counter = 0;
            }
        }
        

        // The counter maps straight to the fill: holding for 0.5 seconds fills half the wheel.
        wheelImage.fillAmount = counter;

        if(counter >= 1 && !fadeProcess)
        {
            lockButton = true;
            StartCoroutine(FadeOut());
        }
    }

    IEnumerator FadeOut()
    {
        fadeProcess = true;

        float timer = 0f;
        Color baseColor = fadeImage.color;
        Color targetColor = new Color(baseColor.r, baseColor.g, baseColor.b, 1); //Define a cor alvo como opaca
        while (timer < 1)
        {
            // Unscaled time again, so the fade runs while the game is paused.
            timer += Time.unscaledDeltaTime;
            fadeImage.color = Color.Lerp(baseColor, targetColor, timer / 1); //O Lerp muda a cor aos poucos, com base no tempo
            yield return null; //Espera um frame antes de reiniciar o loop
        }

        // Normal time and audio are restored before loading so the menu does not open frozen or
        // muted.
        Time.timeScale = 1f;
        AudioListener.pause = false;
        Transition.instance.LoadScene("main_menu");
    }
}
