using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Press Confirmar to fade out and load the credits scene; input works only once.
/// </summary>
public class ButtonControl : MonoBehaviour
{
    bool lockButton;

    public Image fade;
    public Image gamepadImage;
    public Image keyboardImage;

    //control
    InputIconManager inputIcon;
    // Start is called before the first frame update
    void Start()
    {
        lockButton = false;
        inputIcon = FindObjectOfType<InputIconManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // GetButtonDown fires on the press frame, so holding the button doesn't retrigger.
        if (Input.GetButtonDown("Confirmar") && !lockButton)
        {
            StartCoroutine(Finish());
        }

        // Only one prompt image is enabled, based on the current control scheme.
        gamepadImage.enabled = !inputIcon.GetControlScheme();
        keyboardImage.enabled = inputIcon.GetControlScheme();
    }

    System.Collections.IEnumerator Finish()
    {
        lockButton = true;

        float timer = 0f;
        Color baseColor = fade.color;
        Color targetColor = new Color(baseColor.r, baseColor.g, baseColor.b, 1); //Define a cor alvo como opaca
        // One-second fade in scaled time, so it would stall if timeScale were 0.
        while (timer < 1)
        {
            timer += Time.deltaTime;
            fade.color = Color.Lerp(baseColor, targetColor, timer / 1); //O Lerp muda a cor aos poucos, com base no tempo
            yield return null; //Espera um frame antes de reiniciar o loop
        }

        Transition.instance.LoadScene("truecredits");
    }
}
