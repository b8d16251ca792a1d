/*
 * Places its GameObject each frame in one of several modes chosen by the setter methods. It can be
 * parked at InGameUIControl.UI_HIDE_POS, held at a fixed world point, flown along three animation
 * curves toward a target, or made to follow a target with an offset. Fixed and follow positions
 * can also be turned into UI-local coordinates through the camera viewport. UpdateBody applies the
 * modes in the order far away, fixed point, flying, then following, so a higher mode hides the
 * lower ones while its flag stays set. UpdateBody runs from Update, or from LateUpdate when
 * updateLater is set so that it reads targets after they have moved this frame.
 */
using UnityEngine;

public class EffectMove : MonoBehaviour
{
    public Transform target;
    private bool updateLater = false;
    private bool flyToTarget = false;
    private bool fixedPoint = false;
    private AnimationCurve curveForward;
    private AnimationCurve curveUpward;
    private AnimationCurve curveRightward;
    private float finalTime;
    private float flyStartTime;
    private bool faceToTarget;
    private Camera _camera;
    private float closeFaceOff;
    private bool screenPos = false;
    /// <summary>
    /// Looked up from the target's components so that hideIfDead can ask whether the target is
    /// dead.
    /// </summary>
    private AbstractLogic targetLogic;

    public bool hideIfDead;
    private bool hasSetRotation = false;

    public bool farAway = false;
    public Vector3 viewportPos;

    Vector3 offset = Vector3.zero;
    Vector3 screenOffset = Vector3.zero;
    Vector3 upwardV = Vector3.zero;
    Vector3 currentPos = Vector3.zero;
    Vector3 rightwardV = Vector3.zero;

    void Start()
    {
        // Cached once and used for viewport mapping and camera-facing, and only the screen-space
        // paths check it for null.
        _camera = Camera.main;
    }
    //根据Transform设置目标物体
    private void SetTargetBody(Transform target)
    {
        this.target = target;
        if (target != null)
        {
            targetLogic = target.GetComponent<AbstractLogic>();
        }
        else
        {
            targetLogic = null;
        }
    }
    //设置固定偏移
    public void SetParticleOffset(Transform target, float distance)
    {
        SetTargetBody(target);
        faceToTarget = true;
        closeFaceOff = distance;
        // faceToTarget is never cleared afterwards, so later follow modes stay camera-facing for
        // the rest of this component's life.
        updateLater = true;
    }

    //设置静止的屏幕坐标/世界坐标
    public void SetFixedPoint(Vector3 pos, bool updateLater = false, bool screenPos = false)
    {
        fixedPoint = true;
        this.updateLater = updateLater;
        offset = pos;
        this.screenPos = screenPos;
    }

    //飞向目标
    public void FlyToTarget(Transform target, Vector3 upwardVector, Vector3 rightwardVector, float finalTime, AnimationCurve forwardCurve, AnimationCurve upwardCurve, AnimationCurve rightwardCurve)
    {
        SetTargetBody(target);
        flyToTarget = true;
        hasSetRotation = false;
        upwardV = upwardVector;
        rightwardV = rightwardVector;
        this.finalTime = finalTime;
        curveForward = forwardCurve;
        curveUpward = upwardCurve;
        curveRightward = rightwardCurve;
        currentPos = transform.position;
        updateLater = true;
        // The start time and the elapsed time in UpdateBody both come from MainManager's clock, so
        // the flight follows that clock and not Unity's Time.
        flyStartTime = MainManager.Instance.GetTime();
    }


    //设置跟踪目标
    public void SetTarget(Transform _obj, bool updateLater = false, bool screenPos = false)
    {
        fixedPoint = false;
        flyToTarget = false;
        SetTargetBody(_obj);
        this.updateLater = updateLater;
        this.screenPos = screenPos;

        if (_obj == null)
        {
            offset = Vector3.zero;
        }
        else
        {
            // Keeps the object's current placement relative to the target, so following starts
            // without a jump.
            offset = transform.position - target.position;
        }
    }
    //设置偏移
    public void SetOffset(Vector3 offsetPos)
    {
        this.offset = offsetPos;
    }

    //设置屏幕偏移
    public void SetOffsetInScreen(Vector3 offsetPos)
    {
        this.screenOffset = offsetPos;
    }

    public void MoveFarAway(bool on)
    {
        farAway = on;
        if (on)
        {
            transform.position = InGameUIControl.UI_HIDE_POS;
        }
    }

    //更新位置和朝向
    private void UpdateBody()
    {
        if (farAway)
        {
            transform.position = InGameUIControl.UI_HIDE_POS;
            return;
        }
        if (fixedPoint)
        {
            if (screenPos)
            {
                if (_camera != null)
                {
                    viewportPos = _camera.WorldToViewportPoint(offset);
                    // A negative z means the point is behind the camera, so the object is hidden
                    // instead of drawn mirrored.
                    if (viewportPos.z >= 0)
                    {
                        // Moves the viewport origin to the screen centre and scales it. For
                        // example, viewport (0.75, 0.5) becomes (0.25 × REF.x, 0), to the right of
                        // centre.
                        viewportPos.x = (viewportPos.x - 0.5f) * UIConstant.WANGGE_RELATION_REF.x;
                        viewportPos.y = (viewportPos.y - 0.5f) * UIConstant.WANGGE_RELATION_REF.y;
                        viewportPos.z = 0;
                        transform.localPosition = viewportPos + screenOffset;
                    }
                    else
                    {
                        transform.position = InGameUIControl.UI_HIDE_POS;
                    }
                }
                else
                {
                    transform.position = offset;
                }
            }
            else
            {
                transform.position = offset;
            }
        }
        else if (flyToTarget)
        {
            float updateTime = MainManager.Instance.GetTime() - flyStartTime;
            // The curves are sampled on normalized time, for example 0.5 halfway through
            // finalTime, and past 1 the result depends on how each curve extends.
            float forward = curveForward.Evaluate(updateTime / finalTime);
            float upward = curveUpward.Evaluate(updateTime / finalTime);
            float rightward = curveRightward.Evaluate(updateTime / finalTime);

            Vector3 targetLocation;
            if (target != null)
            {
                targetLocation = target.position;
            }
            else
            {
                targetLocation = Vector3.zero;
            }
            // offset is not reset by FlyToTarget, so any offset set earlier shifts the landing
            // point, and with no target the flight aims at the world origin.
            Vector3 targetPosition = targetLocation + offset;
            Vector3 moveDir = targetPosition - currentPos;

            // Blends from the start position toward the live target point by the forward curve and
            // adds the sideways and upward arcs. With forward 1 and the other curves at 0, the
            // object sits exactly on the target point.
            transform.position = moveDir * forward + currentPos + upwardV * upward + rightwardV * rightward;

            if (hasSetRotation == false)
            {
                // The facing is set only on the first flight frame, from the start toward the
                // target point at that time.
                transform.forward = moveDir;
                hasSetRotation = true;
            }
        }
        else if (target)
        {
            Vector3 targetpos = target.position + offset;
            if (faceToTarget)
            {
                // Pulls the point closeFaceOff units from the target toward the camera. For
                // example, with a distance of 2 the object sits 2 units in front of the target as
                // the camera sees it.
                Vector3 v = _camera.transform.position - targetpos;
                v.Normalize();
                v *= closeFaceOff;
                targetpos += v;
                transform.position = targetpos;
            }
            else
            {
                if (screenPos)
                {
                    if (_camera != null)
                    {
                        viewportPos = _camera.WorldToViewportPoint(targetpos);
                        if (viewportPos.z >= 0)
                        {
                            viewportPos.x = (viewportPos.x - 0.5f) * UIConstant.WANGGE_RELATION_REF.x;
                            viewportPos.y = (viewportPos.y - 0.5f) * UIConstant.WANGGE_RELATION_REF.y;
                            viewportPos.z = 0;
                            transform.localPosition = viewportPos + screenOffset;
                        }
                        else
                        {
                            transform.position = InGameUIControl.UI_HIDE_POS;
                        }
                    }
                    else
                    {
                        transform.position = targetpos;
                    }
                }
                else
                {
                    transform.position = targetpos;
                }
            }

            if (hideIfDead)
            {
                if (targetLogic != null)
                {
                    if (targetLogic.IsDead())
                    {
                        // This sets farAway, so the object stays hidden on every later frame until
                        // MoveFarAway(false) is called.
                        MoveFarAway(true);
                    }
                }
            }
        }
        else
        {
            // When no mode is set and there is no target, the object switches itself off, and
            // Update and LateUpdate stop running until something reactivates it.
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (!updateLater)
        {
            UpdateBody();
        }
    }
    void LateUpdate()
    {
        // LateUpdate runs after every Update in the frame, so a target moved in its own Update is
        // already at its new position here.
        if (updateLater)
        {
            UpdateBody();
        }
    }

}
