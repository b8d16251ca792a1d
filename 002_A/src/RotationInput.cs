/*
 * Turns mouse drags into rotation of a target object, then lets it coast to a stop. On press,
 * Update snapshots the target's rotation, the cursor position and the time. While the button is
 * held, it rebuilds the rotation from that snapshot, so the full drag angle is set each frame
 * rather than added to the last one. On release, the last axis and the average speed are handed to
 * a deceleration phase that runs in later frames.
 */
using UnityEngine;

public class RotationInput : MonoBehaviour {
    /// <summary>
    /// The deceleration is this fraction of the release speed per second, so every coast lasts
    /// about 3.3 seconds whatever the starting speed.
    /// </summary>
    private const float DECELERATION_SPEED = 0.3f;
    public GameObject rotationTarget;
    public GameObject mainCamera;

    private Quaternion startRotation;
    private Vector3 mouseStartPoint;
    private Vector3 mousePrePoint;
    private Vector3 rotationAxis;

    private float touchStartTime;

    private bool isRotating = false;
    private float rotationAngle;
    private float releaseRotSpeed;
    private float releaseAccel;
    private bool reqDeceler;
	// Use this for initialization
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0))
        {
            startRotation = rotationTarget.transform.rotation;
            mouseStartPoint = Input.mousePosition;
            mousePrePoint = Input.mousePosition;
            touchStartTime = Time.timeSinceLevelLoad;
            reqDeceler = false;
            releaseRotSpeed = 50f;
            isRotating = true;
        }

        if (isRotating)
        {
            if (Input.GetMouseButton(0))
            {
                Vector3 moveDir = Input.mousePosition - mouseStartPoint;
                if (!moveDir.Equals(Vector3.zero))
                {
                    // The angle is one degree per pixel of drag, about an axis perpendicular to
                    // both the world-space drag direction and the camera's forward.
                    float ra = moveDir.magnitude * 1f;
                    moveDir.Normalize();
                    moveDir = mainCamera.transform.TransformDirection(moveDir);

                    Vector3 v = Vector3.Cross(moveDir, mainCamera.transform.forward);
                    rotationTarget.transform.rotation = Quaternion.AngleAxis(ra, v) * startRotation;
                    rotationAxis = v;
                    // This is the average in degrees per second since the press: 200 px in 0.5 s
                    // gives 400, which means an acceleration of -120 on release and about 667 more
                    // degrees of coast.
                    releaseRotSpeed = ra / (Time.timeSinceLevelLoad - touchStartTime);
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                isRotating = false;
                startRotation = rotationTarget.transform.rotation;
                reqDeceler = true;
                rotationAngle = 0f;
                releaseAccel = -releaseRotSpeed * DECELERATION_SPEED;
            }
        }

        if (reqDeceler)
        {
            rotationAngle = rotationAngle + releaseRotSpeed * Time.deltaTime;
            releaseRotSpeed = releaseRotSpeed + releaseAccel * Time.deltaTime;
            if (releaseRotSpeed <= 0.0f)
                reqDeceler = false;
            else
                rotationTarget.transform.rotation = Quaternion.AngleAxis(rotationAngle, rotationAxis) * startRotation;
        }
	}
}
