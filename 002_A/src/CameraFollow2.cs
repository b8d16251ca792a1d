/*
 * Keeps this object at a fixed offset from a target and orbits it around the world up axis. Update
 * first eases toward target plus offset, then applies input. Holding the left mouse button drags
 * it around the target, E and Q step the height, and two public methods turn it by 90 degrees.
 * Every move recomputes cameraOffset, so the next frame's easing holds the new spot instead of
 * pulling back to the old one.
 */
using UnityEngine;

public class CameraFollow2 : MonoBehaviour
{
    public GameObject objectToFollow;
    public float followSpeed = 100;
    private Vector3 cameraOffset;

    public RotationAxes axes = RotationAxes.MouseX;
    public float sensitivityX = 10f;
    public float sensitivityY = 10f;
    
    public float minimumX = -360f;
    public float maximumX = 360f;

    public float minimumY = -60f;
    public float maximumY = 60f;

    public float distance = 30.0f;
    public float height = 13;
    
    [SerializeField]
    private Camera go_camera;
    private float rotationY = 0F;
    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
    void Start()
    {
        // The offset is captured from the scene layout, so objectToFollow must be assigned before
        // Start.
        cameraOffset = -objectToFollow.transform.position + transform.position;
    }
    void Update()
    {
        // The blend factor is not capped here, but Lerp clamps it to 1. With followSpeed 100 and a
        // 0.016 s frame it is 1.6, so the object lands on the target spot at once.
        transform.position = Vector3.Lerp(transform.position, objectToFollow.transform.position + cameraOffset, Time.smoothDeltaTime * followSpeed);
        if (Input.GetMouseButton(0))
        {
            transform.RotateAround(objectToFollow.transform.position, Vector3.up, Input.GetAxis("Mouse X") * sensitivityX);
            cameraOffset = -objectToFollow.transform.position + transform.position;
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            // Height moves in steps of 8. From 13, E gives 21, 29, 37 and then 45, because 37 is
            // still below 40.
            if (height < 40)
            {
                height += 8;
                float tmpHeight = objectToFollow.transform.position.y + height;
                float camY = transform.position.y;
                camY = tmpHeight;
                Quaternion camRotation = transform.rotation;
                transform.position = objectToFollow.transform.position;
                // Places the object distance units behind the target along its current facing
                // before the height is set.
                transform.position -= camRotation * Vector3.forward * distance;
                transform.position = new Vector3(transform.position.x, camY, transform.position.z);
                cameraOffset = -objectToFollow.transform.position + transform.position;
            }
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Going down from 45 gives 37, 29, 21, 13 and then 5, and stops there because 5 is not
            // above 11.
            if (height > 11)
            {
                height -= 8;
                Quaternion camRotation = transform.rotation;
                transform.position = objectToFollow.transform.position;
                transform.position -= camRotation * Vector3.forward * distance;
                transform.position = new Vector3(transform.position.x, objectToFollow.transform.position.y + height, transform.position.z);
                cameraOffset = -objectToFollow.transform.position + transform.position;
            }
        }
    }

    public void RotateCameraRight()
    {
        transform.RotateAround(objectToFollow.transform.position, Vector3.up, 90);
        cameraOffset = -objectToFollow.transform.position + transform.position;
    }

    public void RotateCameraLeft()
    {
        transform.RotateAround(objectToFollow.transform.position, Vector3.up, -90);
        cameraOffset = -objectToFollow.transform.position + transform.position;
    }
}
