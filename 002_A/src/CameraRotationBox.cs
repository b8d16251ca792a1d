/*
 * A trigger zone that, shortly after a PlayerLogic object enters, pushes preset camera values into
 * the CameraSmoothRotate component on the main camera. The entry schedules RotateCamera by name
 * with a delay. An exit cancels the scheduled call, so passing through in under 0.15 seconds
 * changes nothing.
 */
using UnityEngine;

public class CameraRotationBox : MonoBehaviour
{
    private Camera mainCamera;

    const float secondsToRotateCamera = 0.15f;
    /// <summary>
    /// Must match the method name, because Invoke and CancelInvoke look it up by this string.
    /// </summary>
    const string strRotateCameraFunc = "RotateCamera";

    public float cameraRotationAngle;
    /// <summary>
    /// A value of -1, or any value that is not positive, means that setting is left unchanged.
    /// </summary>
    public float cameraDistance = -1;
    public float cameraHeight = -1;
    public float cameraFOV = -1;
    public float FOVSpeed;

    public bool onlyRotationAngle;

    void Start()
    {

    }

    void Update()
    {

    }

    private void RotateCamera()
    {
        // The main camera is found on first use and cached. If none exists, nothing happens and
        // the lookup runs again next time.
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }
        if (mainCamera != null)
        {
            CameraSmoothRotate smoothRotateScript = mainCamera.GetComponent<CameraSmoothRotate>();
            if (smoothRotateScript != null)
            {
                smoothRotateScript.wantedRotationAngle = cameraRotationAngle;
                // The angle is always sent. The other values are sent only when onlyRotationAngle
                // is false, each one only when above zero.
                if (!onlyRotationAngle)
                {   
                    if (cameraDistance > 0)
                    {
                        smoothRotateScript.distance = cameraDistance;
                    }
                    if (cameraHeight > 0)
                    {   
                        smoothRotateScript.height = cameraHeight;
                    }
                    if (cameraFOV > 0)
                    {   
                        smoothRotateScript.FOV = cameraFOV;
                        // FOVSpeed is sent only together with a positive FOV.
                        smoothRotateScript.FOVSpeed = FOVSpeed;
                    }
                }
            }
        }
    }

    protected void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PlayerLogic>() != null)
        {
            Logger.Instance.DE_LOG("RotateCameraBox: OnTriggerEnter: " + name);
            // Entering again before the delay ends adds another scheduled call rather than
            // replacing the first one.
            Invoke(strRotateCameraFunc, secondsToRotateCamera);
        }
    }

    protected void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<PlayerLogic>() != null)
        {
            Logger.Instance.DE_LOG("RotateCameraBox: OnTriggerExit: " + name);
            CancelInvoke(strRotateCameraFunc);
        }
    }
}
