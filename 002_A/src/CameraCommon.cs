/*
 * Each late frame, while the shared manager flags a viewport change, copies its viewport rectangle
 * onto this object's camera.
 */
using UnityEngine;

public class CameraCommon : MonoBehaviour
{
    private Camera mainCamera;

    void Awake()
    {
        mainCamera = GetComponent<Camera>();
    }

    void LateUpdate()
    {
        if (mainCamera != null)
        {
            if (MainManager.Instance.viewportChanging)
            {
                mainCamera.rect = MainManager.Instance.camViewport;
            }
        }
    }
}
