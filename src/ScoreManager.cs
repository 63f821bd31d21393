using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scenes; counts the seconds each level spends in Jogando. Levels are numbered in the
/// order they are first played.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public List<string> fases = new List<string>();
    public List<float> tempos = new List<float>();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        Estado estado = FindObjectOfType<Estado>();
        if (estado == null || estado.ObterEstadoDoJogo() != EstadoDoJogo.Jogando)
        {
            return;
        }
        string fase = SceneManager.GetActiveScene().name;
        if (!fases.Contains(fase))
        {
            fases.Add(fase);
            tempos.Add(0f);
        }
        tempos[fases.IndexOf(fase)] += Time.deltaTime;
    }

    public float GetLevelScore(int fase)
    {
        return fase < tempos.Count ? tempos[fase] : 0f;
    }

    public float GetFinalScore()
    {
        return tempos.Sum();
    }
}
