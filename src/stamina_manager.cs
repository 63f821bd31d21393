using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows stamina in the gauge image and drives the Tired animation flag.
/// </summary>
public class stamina_manager : MonoBehaviour
{
    Image gauge;
    Animator animator;
    Jogador player;

    // Start is called before the first frame update
    void Start()
    {
        gauge = GetComponent<Image> ();
        animator = GetComponentInParent<Animator> ();
        player = FindObjectOfType<Jogador> ();
    }

    // Update is called once per frame
    void Update()
    {
        // Half of the player's maximum energy fills 0.5.
        gauge.fillAmount = player.GetStamina()/player.maxEnergy;
        animator.SetBool("Tired", player.GetTiredness());
    }
}
