/*
 * Shows the score credits: Start hides and locks the cursor, turns off UI navigation events, and
 * appends each level's score and the final score from ScoreManager to preset text labels. It then
 * starts a coroutine that fades the overlay image to transparent over tempo seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Credits : MonoBehaviour
{
    private bool doIt;
    private float tempo;

    public Image fade;

    public List<TMP_Text> texts;

    public TMP_Text finalFinal;

    private ScoreManager scoreManager;

    private void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        EventSystem.current.sendNavigationEvents = false;
        scoreManager = FindObjectOfType<ScoreManager>();
        tempo = 1f;
        for (int i = 0; i < texts.Count; i++) {
             // Label i gets level i's score, formatted to at least three digits, so a score of 7
             // shows as 007s.
             texts[i].text += $"{scoreManager.GetLevelScore(i):000}s";
        }
        
        finalFinal.text += $"{scoreManager.GetFinalScore():000}s";

        StartCoroutine(FadeIn());
    }


    private IEnumerator FadeIn() {
        float timer = 0f;
        Color baseColor = fade.color;
        Color targetColor = new Color(baseColor.r, baseColor.g, baseColor.b, 0f);

        while (timer < tempo) {
            timer += Time.deltaTime;
            // The ratio can pass 1 on the last frame, but Color.Lerp clamps it, so the alpha ends
            // at exactly 0. With tempo 1, after half a second the alpha is halfway.
            fade.color = Color.Lerp(baseColor, targetColor, timer / tempo);
            yield return null;
        }
    }
}
