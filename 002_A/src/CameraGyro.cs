/*
 * Snapshots the start position, turns on the gyroscope and each frame sets position to that point
 * shifted against gravity's x and y scaled by 50.
 */
using UnityEngine;

public class CameraGyro : MonoBehaviour
{
    private Vector3 originalCameraPosition;
    void Start()
    {
        originalCameraPosition = transform.position;
        Input.gyro.enabled = true;
    }
    void Update()
    {
        // Lerp clamps the factor 5 to 1, so the position is set straight to the target point each
        // frame.
        transform.position = Vector3.Lerp(transform.position, originalCameraPosition + new Vector3(-Input.gyro.gravity.x * 50, -Input.gyro.gravity.y * 50, 0), 5f);
    }
}
