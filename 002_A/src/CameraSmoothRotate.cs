/*
 * Drives a third-person follow camera that eases its position and a separate look-at point toward
 * spots computed from a target's transform and an orbit yaw. Each frame UpdateThis turns the
 * current yaw toward the wanted one, or follows a tracked logic, then calls calcPositions and
 * moves both the camera and the rotateTarget helper a fraction of their remaining gap before
 * aiming with lookAtTarget. The close-up methods share one zoomed flag and one set of saved zoom*
 * fields, so leaving any close-up restores what the last entry saved. Shake state lives in
 * _duration and decay, which UpdateThis applies after the follow step.
 */
using UnityEngine;
using System;

public class CameraSmoothRotate : MonoBehaviour
{
    const float EPS = 0.02f;
    const float ONE = 1f;

    Transform target;
    public float distance;
    public float height;

    public float FOV;
    public float FOVSpeed;
    bool firstRotation;

    public float wantedRotationAngle;
    public float firstRotationAngle;
    public float currentRotationAngle;

    public float sensitivityX;

    public bool Enabled = true;

    [NonSerialized]
    public float followTime = 3;

    public float FORWARD_OFFSET = 2f;
    public float UPWARD_OFFSET = 2f;
    public float CAM_RIGHT_OFFSET = 0f;
    bool EnabledFixed = true;

    Vector3 cameraPos;
    Quaternion cameraRot;
    float decay;
    float _duration;
    public float DECAY;
    public float INTENSITY;
    float tickCounter;

    public float ROTATION_PERIOD = 2.5f;

    Transform rotateTarget;
    Transform _bodyCenter;

    /// <summary>
    /// Creates a helper object under the camera's parent as the eased look point, so it moves in
    /// the same space as the camera and never with the camera itself.
    /// </summary>
    void Awake()
   {
	    setDefault();
        GameObject lObj = new GameObject("KOSTYL");
        rotateTarget = lObj.transform;
        rotateTarget.parent = this.transform.parent;
        rotateTarget.localRotation = Quaternion.identity;
        rotateTarget.localScale = Vector3.one;
   }

	// Use this for initialization
	void Start () {

	}
   /// <summary>
   /// Looks at the target, unless a body center sits 3 or more units above it; then it looks 2
   /// units under that center. Offsets follow, and the camera sits distance behind along the
   /// current yaw and height above; e.g. yaw 0, distance 5.8, height 3.45 gives lookAt + (0, 3.45,
   /// -5.8).
   /// </summary>
   void calcPositions(out Vector3 posCamera, out Vector3 posLookAt) 
   {
       Vector3 right = transform.right * CAM_RIGHT_OFFSET;
       if (_bodyCenter != null) {
        float dY = _bodyCenter.position.y - target.position.y;
        if (dY < 3) {
            posLookAt = target.position;
        } else {
            posLookAt = _bodyCenter.position - new Vector3(0f, 2f, 0f);
        }
       } else {
        posLookAt = target.position;
       }
		posLookAt = posLookAt + 
            (target.forward * FORWARD_OFFSET + new Vector3(0, UPWARD_OFFSET, 0) + right);
		posCamera = posLookAt -
			Quaternion.Euler (0, currentRotationAngle, 0) * Vector3.forward * distance + new Vector3 (0, height, 0);
    }
	/// <summary>
	/// Aims the camera at rotateTarget rather than at posLookAt directly, so the view turns as
	/// smoothly as the look point moves.
	/// </summary>
	void lookAtTarget()
	{
		Vector3 dir = rotateTarget.position - transform.position;
		transform.rotation = Quaternion.LookRotation(dir);
	
	}

    /// <summary>
    /// Steps fieldOfView toward FOV at FOVSpeed degrees per second and clamps it so it cannot
    /// overshoot; e.g. 59 toward 60 at speed 20 with dt 0.1 gives 61, clamped to 60. A FOV of 0 or
    /// less leaves the lens alone.
    /// </summary>
    void setCameraFOV(float deltaTime)
    {
        if (FOV > 0)
        {
            if (FOV != camera.fieldOfView)
            {
                float delta = FOV - camera.fieldOfView;
                float speed;
                if (delta > 0f) {
                    speed = FOVSpeed;
                } else {
                    speed = -FOVSpeed;
                }
                float calc = camera.fieldOfView + speed * deltaTime;
                if (delta > 0f) {
                    calc = Mathf.Min(FOV, calc);
                } else {
                    calc = Mathf.Max(FOV, calc);
                }
                camera.fieldOfView = calc;
            }
        }
    }

    public  void ResetBodyCenter() {
        _bodyCenter = null;
    }

    /// <summary>
    /// With resetCamera the camera snaps to its computed spot; with only teleport both camera and
    /// look point jump onto the target itself and then ease outward. With both false, positions are
    /// kept and UpdateThis eases them over.
    /// </summary>
    public void setTarget(GameObject t, bool resetCamera = true, bool teleport = true, Transform bodyCenter = null) {
        target = t.transform;
        _bodyCenter = bodyCenter;
        if (resetCamera) {
            resetCameraPosition ();
        } else if (teleport) {
            rotateTarget.position = target.position;
            transform.position = target.position;
        }
        EnabledFixed = true;
    }

    /// <summary>
    /// Snaps the yaw to the wanted angle first so calcPositions places the camera at its final
    /// orbit spot, with no easing left to do.
    /// </summary>
    public void resetCameraPosition()
    {
        currentRotationAngle = wantedRotationAngle;
        Vector3 posCamera, posLookAt;
        calcPositions (out posCamera, out posLookAt);
		transform.position = posCamera;
		rotateTarget.position = posLookAt;
		lookAtTarget();
    }

    public void TeleportTo(Vector3 pos, Quaternion rotation)
    {
        this.transform.position = pos;
        this.transform.rotation = rotation;
        // Places the look point one unit ahead along the given rotation so the next lookAtTarget
        // keeps this facing.
        rotateTarget.position = transform.position + rotation * Vector3.forward;
    }

    public void setDefault()
    {
        wantedRotationAngle = firstRotationAngle;
        currentRotationAngle = wantedRotationAngle;
        distance = 5.8f;
        height = 3.45f;
    }

    float zoomDistance;
    float zoomHeight;
    float zoomRotation;
    float zoomForwardOffset;
    float zoomUpOffset;
    float zoomRotation_Period;
    float zoomFollowTime;
    bool zoomed = false;
    /// <summary>
    /// On entry saves distance, height, yaw, offsets and period into the zoom fields before
    /// overwriting some of them; on exit restores them, including the yaw, which entry leaves
    /// unchanged. A repeated call with the same state returns early, so the saved values are not
    /// overwritten.
    /// </summary>
    public void CloseUpToTarget(bool on) {
        if (this.zoomed == on)
            return;
        this.zoomed = on;
        if (on)
        {
            zoomDistance = distance;
            zoomHeight = height;
            zoomRotation = wantedRotationAngle;
            zoomForwardOffset = FORWARD_OFFSET;
            zoomUpOffset = UPWARD_OFFSET;
            zoomRotation_Period = ROTATION_PERIOD;
            distance = 3;
            height = 3.45f;
            FORWARD_OFFSET = 0.5f;
            UPWARD_OFFSET = 0.5f;
        }
        else
        {
            distance = zoomDistance;
            height = zoomHeight;
            wantedRotationAngle = zoomRotation;
            FORWARD_OFFSET = zoomForwardOffset;
            UPWARD_OFFSET = zoomUpOffset;
            ROTATION_PERIOD = zoomRotation_Period;
        }
    }

    Transform pl_Target;
    Transform boss_Target;
    /// <summary>
    /// Saves the player target and body center so exit can hand them back. setTarget(boss) uses its
    /// defaults, so entry snaps the camera at once to the boss with the new yaw rot.
    /// </summary>
    public void CloseUpToBoss(bool on, GameObject boss = null,float rot = 0)
    {
        if (this.zoomed == on)
            return;
        this.zoomed = on;
        if (on)
        {
            zoomDistance = distance;
            zoomHeight = height;
            zoomRotation = wantedRotationAngle;
            zoomForwardOffset = FORWARD_OFFSET;
            zoomUpOffset = UPWARD_OFFSET;
            zoomRotation_Period = ROTATION_PERIOD;
            
            pl_Target = target;
            boss_Target = _bodyCenter;

            distance = 6.5f;
            height = 0.25f;
            wantedRotationAngle = rot;
            ROTATION_PERIOD = 0.5f;

            setTarget(boss);
        }
        else
        {
            distance = zoomDistance;
            height = zoomHeight;
            wantedRotationAngle = zoomRotation;
            FORWARD_OFFSET = zoomForwardOffset;
            UPWARD_OFFSET = zoomUpOffset;
            ROTATION_PERIOD = zoomRotation_Period;

            // Returning from the boss close-up eases back rather than snapping, because
            // resetCamera and teleport are false.
            setTarget(pl_Target.gameObject, false,false,boss_Target);
        }
    }

    AbstractLogic currLogic;
    public AbstractLogic getCurrentTargetLogic()
    {
        return currLogic;
    }
    /// <summary>
    /// Also stores followLogic, which makes UpdateThis aim the yaw at it each frame. A call such as
    /// CloseUpToTarget(true) with one argument binds to the one-parameter overload by C# overload
    /// rules, not to this one.
    /// </summary>
    public void CloseUpToTarget(bool on, AbstractLogic followLogic = null)
    {
        if (this.zoomed == on)
            return;
        this.zoomed = on;
        this.currLogic = followLogic;
        if (on)
        {
            zoomDistance = distance;
            zoomHeight = height;
            zoomRotation = wantedRotationAngle;
            zoomForwardOffset = FORWARD_OFFSET;
            zoomUpOffset = UPWARD_OFFSET;
            zoomRotation_Period = ROTATION_PERIOD;
            zoomFollowTime = followTime;

            distance = 3.5f;
            height = 2.5f;
            followTime = 1;

            FORWARD_OFFSET = 0;
            UPWARD_OFFSET = -0.1f;
        }
        else
        {
            currLogic = null;
            distance = zoomDistance;
            height = zoomHeight;
            wantedRotationAngle = zoomRotation;
            FORWARD_OFFSET = zoomForwardOffset;
            UPWARD_OFFSET = zoomUpOffset;
            ROTATION_PERIOD = zoomRotation_Period;
            followTime = zoomFollowTime;
        }
    }

    public void rotateIt()
    {
        wantedRotationAngle += 10f;
    }
    public void rotateItBack()
    {
        wantedRotationAngle -= 10f;
    }



	// Update is called once per frame
	void Update () {
        // Only one of Update and FixedUpdate drives the camera, chosen by EnabledFixed, with the
        // matching time step.
        if (EnabledFixed) UpdateThis(Time.deltaTime);
	}
    void FixedUpdate()
    {
        if (!EnabledFixed) UpdateThis(Time.fixedDeltaTime);
    }

    void UpdateThis(float dt)
    {
        if (!target || !Enabled)
            return;
        // A tracked logic overrides easing: yaw is set straight from the level direction
        // camera-to-logic and current equals wanted. When the logic dies the close-up is left and
        // saved values return.
        if (currLogic != null)
        {
            if (currLogic.IsDead())
            {
                CloseUpToTarget(false, null);
            }
            else
            {
                Vector3 toTarget = currLogic.transform.position - transform.position;
                toTarget.y = 0;
                toTarget.Normalize();
                wantedRotationAngle = Definitions.getAngleXZ(ref toTarget);
                currentRotationAngle = wantedRotationAngle;
            }
        }
        else
        {
            float diffAngle = Definitions.simplifyAngle(wantedRotationAngle - currentRotationAngle);

            // Turns a fraction of the remaining angle each step; e.g. 90 degrees left with period
            // 2.5 gives 36 degrees per second, 0.72 at dt 0.02. A period of 0.02 or less stops the
            // yaw from changing here.
            if (ROTATION_PERIOD > 0.02f)
            {
                float angleVelocity = diffAngle / ROTATION_PERIOD;
                currentRotationAngle += angleVelocity * dt;
            }
        }
        Vector3 posCamera, posLookAt;
        calcPositions(out posCamera, out posLookAt);

        Vector3 to = posCamera - transform.position;
        float dist = to.magnitude;
        if (dist > EPS)
        {
            // Speed is the gap divided by followTime, so each step covers dt/followTime of what
            // remains: a 6-unit gap with followTime 3 and dt 0.02 closes 0.04. Gaps of EPS or less
            // are left, avoiding endless tiny moves.
            float speed = dist / followTime;
            to.Normalize();
            transform.position = transform.position + to * speed * dt;
        }

        to = posLookAt - rotateTarget.position;
        dist = to.magnitude;
        if (dist > EPS)
        {
            float speed = dist / followTime;
            to.Normalize();
            rotateTarget.position = rotateTarget.position + to * speed * dt;
        }
        lookAtTarget();
        setCameraFOV(dt);
        // The shake runs after aiming, so its jitter is added on top of the eased pose and the
        // next frame's follow starts from the jittered position.
        if (_duration > EPS)
        {
            // Shake strength drops by decay at most once per 0.033 of the manager's time, so the
            // fade rate does not depend on frame rate.
            if (MainManager.Instance.GetTime() - tickCounter >= 0.033f)
            {
                tickCounter = MainManager.Instance.GetTime();
                _duration -= decay;
            }
            Vector3 pos = transform.position;
            Quaternion rot = transform.rotation;

            // Offsets by a random unit vector scaled by the remaining strength, so the jitter
            // shrinks as _duration falls toward EPS.
            transform.position = pos + UnityEngine.Random.onUnitSphere * _duration;

            // Each quaternion component gets random noise up to a fifth of the remaining strength.
            transform.rotation = new Quaternion(
                    rot.x + UnityEngine.Random.Range(-_duration, _duration) * .2f * ONE,
                    rot.y + UnityEngine.Random.Range(-_duration, _duration) * .2f * ONE,
                    rot.z + UnityEngine.Random.Range(-_duration, _duration) * .2f * ONE,
                    rot.w + UnityEngine.Random.Range(-_duration, _duration) * .2f * ONE);
        }
    }

   /// <summary>
   /// Starts a shake from the inspector values INTENSITY and DECAY, replacing any shake already
   /// running.
   /// </summary>
   public void Shake()
    {
        cameraPos = transform.position;
        cameraRot = transform.rotation;
        _duration = INTENSITY;
        decay = DECAY;
    }

   /// <summary>
   /// Replaces the running shake only when the new duration is larger, so a weak hit cannot cut
   /// short a stronger shake still fading.
   /// </summary>
   public void Shake(float decay, float duration)
    {
        if (_duration < duration)
        {
            cameraPos = transform.position;
            cameraRot = transform.rotation;
            _duration = duration;
            this.decay = decay;
        }
    }

    /// <summary>
    /// After a cut scene the camera turns (its wanted yaw) toward the logic it showed.
    /// </summary>
    public void RotateAfterCutEnd(bool rotate, AbstractLogic lookAt)
    {
        // Measures from the followed target, not the camera, and leaves currentRotationAngle alone
        // so UpdateThis eases the yaw around.
        if (!rotate || lookAt == null || target == null)
            return;
        Vector3 toTarget = lookAt.transform.position - target.position;
        toTarget.y = 0;
        toTarget.Normalize();
        wantedRotationAngle = Definitions.getAngleXZ(ref toTarget);
    }

    /// <summary>
    /// A hit's shake: it lasts the longer of its two axes' times.
    /// </summary>
    public void CameraShake(float yShake, float xShake)
    {
        // Uses the inspector DECAY, so only the strength comes from the hit.
        Shake(DECAY, Mathf.Max(yShake, xShake));
    }
}
