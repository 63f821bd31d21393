using UnityEngine;

/// <summary>
/// Empty placeholder; Start and Update do nothing yet.
/// </summary>
public class gameover : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
