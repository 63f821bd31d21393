using System.Linq;
using UnityEngine;

/// <summary>
/// Kept across scenes; defaultIcon is true for keyboard prompts and false while a gamepad is
/// connected.
/// </summary>
public class InputIconManager : MonoBehaviour
{
    public bool defaultIcon = true;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        defaultIcon = !Input.GetJoystickNames().Any(nome => !string.IsNullOrEmpty(nome));
    }

    public bool GetControlScheme()
    {
        return defaultIcon;
    }
}
