/*
 * Rotates this object by mouse drag, but only when the press began on a collider tagged Player, as
 * seen through the camera on the object named LogicAvatarCameras. A drag stays active until the
 * button is released. The rotation mode follows axes, and held Z or X keys move the object along
 * the main camera's forward axis. Start replaces the inspector sensitivities with values taken
 * from the screen size.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour
{
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 100F;
    public float sensitivityY = 100F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -360F;
    public float maximumY = 360F;
    private float rotationY = 0F;

    public float sensitivityZ = 5.0f;

    private Camera cameraAvatar;

    private bool isMouseOverAvatar = false;
    private Vector2 startMousePosition;

    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }

    void Start()
    {
        GameObject LogicAvatarCameras = GameObject.Find("LogicAvatarCameras");
        if (LogicAvatarCameras != null)
        {
            cameraAvatar = LogicAvatarCameras.GetComponent<Camera>();
        }
        if (GetComponent<Rigidbody>())
        {
            rigidbody.freezeRotation = true;
        }
        // The fields are overwritten from screen size, so drag speed scales with resolution. At
        // 1920 by 1080 the X sensitivity is -9.6 and Y is 5.4, and the minus sign reverses
        // horizontal drag.
        sensitivityX = -(float)Screen.width / 200;
        sensitivityY = (float)Screen.height / 200;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.X))
        {
            ZoomOut();
        }
        if (Input.GetKey(KeyCode.Z))
        {
            ZoomIn();
        }

        // The hit test runs only on the press frame. Without cameraAvatar, or when nothing tagged
        // Player is hit, the drag never starts.
        if (Input.GetMouseButtonDown(0))
        {
            isMouseOverAvatar = false;
            if (cameraAvatar != null)
            {
                Ray ray = cameraAvatar.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.tag == "Player")
                    {
                        isMouseOverAvatar = true;
                    }
                }
            }
        }
        else
        {
            // Clears the drag on release. The press frame is handled above, so a release can only
            // come on a later frame.
            if (isMouseOverAvatar)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    isMouseOverAvatar = false;
                }
            }
        }

        if (isMouseOverAvatar)
        {
            if (Input.GetMouseButton(0))
            {
                float rotationX = Input.GetAxis("Mouse X");
                float deltaY = Input.GetAxis("Mouse Y");
                if (axes == RotationAxes.MouseXAndY)
                {
                    // Yaw is rebuilt from the current local angle plus the delta. The
                    // localEulerAngles.y value lies from 0 to 360, so the clamp to the default
                    // range of -360 to 360 leaves it unchanged.
                    float rotationX2 = transform.localEulerAngles.y + rotationX * sensitivityX;
                    rotationX2 = Mathf.Clamp(rotationX2, minimumX, maximumX);
                    // Pitch builds up in rotationY across frames instead of being read back from
                    // the transform, and is clamped before it is applied negated as the x angle.
                    rotationY += deltaY * sensitivityY;
                    rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
                    transform.localEulerAngles = new Vector3(-rotationY, rotationX2, 0);
                }
                else if (axes == RotationAxes.MouseX)
                {
                    float rotationAmount = rotationX * sensitivityX;
                    // In this mode only each frame's delta is clamped, not the total angle, so the
                    // object can spin freely.
                    rotationAmount = Mathf.Clamp(rotationAmount, minimumX, maximumX);
                    transform.Rotate(0, rotationAmount, 0);
                }
                else
                {
                    rotationY += deltaY * sensitivityY;
                    rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

                    transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
                }
            }
        }
    }

    public void ZoomOut()
    {
        // The key is checked again, so calling this from elsewhere moves nothing unless X is held.
        // The step is sensitivityZ per frame, not scaled by time.
        if (Input.GetKey(KeyCode.X))
        {
            Vector3 dir = Camera.main.transform.TransformDirection(-Vector3.forward);
            transform.position += dir * sensitivityZ;
        }
    }

    public void ZoomIn()
    {
        // The step is along Camera.main's forward axis rather than this object's own, and it needs
        // a camera tagged MainCamera.
        if (Input.GetKey(KeyCode.Z))
        {
            Vector3 dir = Camera.main.transform.TransformDirection(Vector3.forward);
            transform.position += dir * sensitivityZ;
        }
    }
}
