using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Results screen: press Confirmar to retry the current scene, or hold Retroceder until the wheel
/// fills to return to the main menu.
/// </summary>
public class buttonhandler : MonoBehaviour
{
    bool lockButton;
    public GameObject keyboardButton;
    public GameObject gamepadButton;
    public Image fade;
    public Image wheel;

    //controller input
    InputIconManager icons;

    // Start is called before the first frame update
    void Start()
    {
        lockButton = false;
        wheel.fillAmount = 0;

        // GetControlScheme true shows the keyboard prompt, false the gamepad one; exactly one of
        // the two is active.
        icons = FindObjectOfType<InputIconManager>();
        gamepadButton.SetActive(!icons.GetControlScheme());
        keyboardButton.SetActive(icons.GetControlScheme());
    }

    // Update is called once per frame
    void Update()
    {
        // lockButton is set by the first fade coroutine, so later input cannot start a second fade
        // or scene load.
        if(!lockButton)
        {
            // The fill check runs before input, so a full wheel exits even on the frame the button
            // is released.
            if (wheel.fillAmount >= 1f)
            {
                StartCoroutine(ExitGame());
            }
            else if (Input.GetButton("Confirmar"))
            {
                StartCoroutine(TryAgain());
            }
            if (Input.GetButton("Retroceder"))
            {
                // Fills at one unit per second, so Retroceder must be held about one second;
                // fillAmount clamps at 1.
                wheel.fillAmount += 1f * Time.deltaTime;
            }
            if(Input.GetButtonUp("Retroceder"))
            {
                // Releasing early resets the hold, so partial holds never accumulate.
                wheel.fillAmount = 0f;
            }
        }

        
        // Refreshed every frame, even while locked, so prompts follow a device change during the
        // fade.
        gamepadButton.SetActive(!icons.GetControlScheme());
        keyboardButton.SetActive(icons.GetControlScheme());
    }

    IEnumerator ExitGame()
    {
        lockButton = true;

        float timer = 0f;
        Color baseColor = fade.color;
        Color targetColor = new Color(baseColor.r, baseColor.g, baseColor.b, 1); //Define a cor alvo como opaca
        // Fades alpha to opaque over one second of scaled time, then loads the scene.
        while (timer < 1)
        {
            timer += Time.deltaTime;
            fade.color = Color.Lerp(baseColor, targetColor, timer / 1); //O Lerp muda a cor aos poucos, com base no tempo
            yield return null; //Espera um frame antes de reiniciar o loop
        }

        SceneManager.LoadScene("main_menu");
    }

    IEnumerator TryAgain()
    {
        lockButton = true;

        float timer = 0f;
        Color baseColor = fade.color;
        Color targetColor = new Color(baseColor.r, baseColor.g, baseColor.b, 1); //Define a cor alvo como opaca
        while (timer < 1)
        {
            timer += Time.deltaTime;
            fade.color = Color.Lerp(baseColor, targetColor, timer / 1); //O Lerp muda a cor aos poucos, com base no tempo
            yield return null; //Espera um frame antes de reiniciar o loop
        }

        // Reloading the active build index restarts the level from the beginning.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
