using UnityEngine;

/// <summary>
/// Simple follow camera: player position plus offset, shifted up to maxStickOffset by the right
/// stick.
/// </summary>
public class CameraBehaviour : MonoBehaviour
{
    public Transform player;
    public float smoothTime = 0.3f;
    public Vector3 offset;
    public float maxStickOffset = 3f;
    /// <summary>
    /// stickSensitivity is not read in this class.
    /// </summary>
    public float stickSensitivity = 2f;
    Vector3 velocity = Vector3.zero;

    void LateUpdate()
    {
        // Captura entrada do stick direito
        float horizontal = Input.GetAxis("Câmera Horizontal"); // Stick X
        float vertical = Input.GetAxis("Câmera Vertical");     // Stick Y

        // Calcula deslocamento com base no stick e offset inicial
        Vector3 cameraOffset = this.offset + new Vector3(horizontal * maxStickOffset, 0f, vertical * maxStickOffset);

        // Posição alvo da câmera
        Vector3 targetPosition = player.position + cameraOffset;

        // Suaviza o movimento da câmera
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
    }
}
