using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scenes; the scripts load scenes through its static instance.
/// </summary>
public class Transition : MonoBehaviour
{
    public static Transition instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadScene(string cena)
    {
        SceneManager.LoadScene(cena);
    }
}
