/*
 * Reads the final score once at start and shows one of four rank objects, hiding the other three.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankSystem : MonoBehaviour
{
    private float finalScore;

    public List<GameObject> ranks;

    private ScoreManager scoreManager;
    
    void Start()
    {
        scoreManager = FindObjectOfType<ScoreManager>();
        finalScore = scoreManager.GetFinalScore();
        
        // Each band includes its upper bound: 185 picks ranks[0], 185.5 picks ranks[1], and 300
        // picks ranks[2]. The list needs at least four entries.
        if (finalScore <= 185) {
            ranks[0].SetActive(true);
            ranks[1].SetActive(false);
            ranks[2].SetActive(false);
            ranks[3].SetActive(false);
        }

        if (finalScore > 185 && finalScore <= 220) {
            ranks[0].SetActive(false);
            ranks[1].SetActive(true);
            ranks[2].SetActive(false);
            ranks[3].SetActive(false);
        }

        if (finalScore > 220 && finalScore <= 300) {
            ranks[0].SetActive(false);
            ranks[1].SetActive(false);
            ranks[2].SetActive(true);
            ranks[3].SetActive(false);
        }

        // Any score above 300, such as 301, shows only ranks[3].
        if (finalScore > 300) {
            ranks[0].SetActive(false);
            ranks[1].SetActive(false);
            ranks[2].SetActive(false);
            ranks[3].SetActive(true);
        }
    }
}
