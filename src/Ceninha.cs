/*
 * Plays a timed cutscene screen: it fades in from a full-screen image and darkens a filter behind
 * the text after four seconds. After cena seconds, or when Pausa or Confirmar is pressed, it fades
 * picture and audio out and then loads the scene named in fase. Update starts each coroutine, and
 * the flag and travar fields keep each from starting more than once.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Ceninha : MonoBehaviour
{
    public bool travar;
    public bool flag;
    public float duracao;
    public float tempo;
    public float cena;
    public string fase;
    public Image fade;
    public Image filtro;
    public TMP_Text texto;
    public AudioSource som;
    void Start()
    {
        // Esconde e trava o cursor
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        // Turns off the event system's move, submit and cancel events while the cutscene runs.
        EventSystem.current.sendNavigationEvents = false;

        tempo = 0;
        // duracao is overwritten here, so every fade in this scene lasts one second whatever the
        // inspector holds.
        duracao = 1f;
        travar = false;
        flag = true;
        som = GetComponent<AudioSource>();
        StartCoroutine(FadeIn());
    }
    void Update()
    {
        tempo += Time.deltaTime;
        if(tempo > 4 && flag)
        {
            StartCoroutine(Texto());
        }
        if((tempo > cena || Input.GetButton("Pausa") || Input.GetButton("Confirmar")) && !travar)
        {
            StartCoroutine(FadeOut());
        }
    }
    IEnumerator FadeIn()
    {
        float temporizador = 0;
        Color corBase = fade.color;
        Color corFinal = new Color(corBase.r, corBase.g, corBase.b, 0f);
        while (temporizador < duracao)
        {
            temporizador += Time.deltaTime;
            fade.color = Color.Lerp(corBase, corFinal, temporizador / duracao);
            yield return null;
        }
    }
    IEnumerator FadeOut()
    {
        // Set before the first yield, so the next Update cannot start a second fade-out.
        travar = true;
        float temporizador = 0;
        // The start colour is read at this point, so skipping during the fade-in begins from the
        // partly transparent image.
        Color corBase = fade.color;
        Color corFinal = new Color(corBase.r, corBase.g, corBase.b, 1f);
        float volumeInicial = som.volume;
        float volumeFinal = 0;
        while (temporizador < duracao)
        {
            temporizador += Time.deltaTime;
            som.volume = Mathf.Lerp(volumeInicial, volumeFinal, temporizador / duracao);
            fade.color = Color.Lerp(corBase, corFinal, temporizador / duracao);
            yield return null;
        }
        Transition.instance.LoadScene(fase);
    }
    IEnumerator Texto()
    {
        flag = false;
        float temporizador = 0;
        Color corBase = filtro.color;
        // The filter only reaches 70% opacity, leaving the scene behind visible.
        Color corFinal = new Color(corBase.r, corBase.g, corBase.b, 0.7f);
        while (temporizador < duracao)
        {
            temporizador += Time.deltaTime;
            filtro.color = Color.Lerp(corBase, corFinal, temporizador / duracao);
            yield return null;
        }
    }
}
