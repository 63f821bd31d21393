using UnityEngine;

/// <summary>
/// Has no behaviour yet; adding it to an object does nothing.
/// </summary>
public class StarMissionBlink : MonoBehaviour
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
