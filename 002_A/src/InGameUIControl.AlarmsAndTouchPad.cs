/*
 * Shows and hides two on-screen alarm sprites (help request and monster) and turns raw touch or
 * mouse input into a virtual touch-pad direction for the player. ShowAlarmBody has three placement
 * modes. A fixed world point or a target object is tracked by an EffectMove component. A bare
 * direction is pinned to the screen edge it points toward, relative to the camera. HideAlarmBody
 * undoes a show, either by fading or by moving the sprite away. CheckTouchPadMove moves the pad
 * ring, converts the drag into a world direction and stores it in touchPadDirOnWorld.
 * GetPressDownTouchPadDirectionOnWorld hands that direction out while isTouchPadActive is set.
 */
using System;
using UnityEngine;

/// <summary>
/// 인게임 UI 조작을 관리하는 클래스
/// </summary>
public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl>
{
    /// <summary>
    /// 도움 요청 표시
    /// </summary>
    public void ShowHelpMeAlarm(Vector3 direction, GameObject target = null, bool directionIsWorldPos = false)
    {
        // The snap option counts as on only when the GameData value equals exactly 1.
        ShowAlarmBody(helpMeAlarmData, direction, target, directionIsWorldPos, GameData.G_BATTLE_PLAYER_ALARM_SNAP == 1);
    }

    /// <summary>
    /// 적 알람 표시
    /// </summary>
    public void ShowMonsterAlarm(Vector3 direction, GameObject target = null, bool directionIsWorldPos = false)
    {
        ShowAlarmBody(monsterAlarmData, direction, target, directionIsWorldPos, GameData.G_RAID_ALARM_SNAP == 1);
    }

    /// <summary>
    /// 알람 몸체
    /// </summary>
    public void ShowAlarmBody(AlarmSpriteData targetSprite, Vector3 direction, GameObject target = null, bool directionIsWorldPos = false, bool rotationSnap = false)
    {
        float standardWidth = this.fullScreenWidth;
        float standardHeight = this.fullScreenHeight;

        // Captured before any change so the scale pop-in replays only when the sprite was not
        // already showing.
        bool bPrevVisible = IsTargetObjectShown(targetSprite.transform);

        EffectMove effectMove = targetSprite.effectMove;
        // In the fixed-point and target modes the sprite's local position is set to this value and
        // EffectMove handles placement; only the direction-only mode overwrites it.
        Vector3 resultLocalPos = new Vector3(0.0f, 2000.0f, 0.0f);

        if (directionIsWorldPos)
        {
            // 고정 포인트 위치
            if (effectMove != null)
            {
                effectMove.enabled = true;
                effectMove.MoveFarAway(true);
            }
            else
            {
                effectMove = targetSprite.AddEffectMove();
            }

            effectMove.SetFixedPoint(direction, false, false);
            // Lifts the marker by twice the sprite's atlas height in screen space, so it sits
            // above the fixed point.
            effectMove.SetOffsetInScreen(new Vector3(0, targetSprite.targetSprite.GetAtlasSprite().height * 2.0f, 0.0f));
        }  
        else if (target == null)
        {
            // 방향만 있는 알람
            Camera mainCamera = currentStage.GetMainCamera();
            if (mainCamera == null)
            {
                // Without a camera nothing is moved, activated or tweened, so the alarm keeps its
                // previous state.
                return;
            }

            Transform cameraTransform = mainCamera.transform;

            // The direction is flattened to the ground plane. A vertical or zero direction
            // normalizes to zero, so both dot products are 0 and the first branch (top edge,
            // centred) is taken.
            direction.y = 0.0f;
            direction.Normalize();

            Vector3 side = cameraTransform.right;
            side.y = 0.0f;
            side.Normalize();
            Vector3 forward = cameraTransform.forward;
            forward.y = 0.0f;
            forward.Normalize();

            float dotSide = Vector3.Dot(side, direction);
            float dotForward = Vector3.Dot(forward, direction);

            // Weighting the side component by height/width lets the screen's aspect decide between
            // a top/bottom edge and a left/right edge. At 1280x720 the ratio is 0.5625. A 45°
            // forward-right direction gives dots of about 0.707, so fHeightDot is about 0.398 <
            // 0.707: top edge, x = 640*0.707 ≈ 452.
            float ratio = standardHeight / standardWidth;
            float fWidthDot = Mathf.Abs(dotForward);
            float fHeightDot = Mathf.Abs(dotSide) * ratio;

            if (dotForward >= 0.0f && fWidthDot >= fHeightDot)
            {
                // Top edge. Y is inset by half the sprite height so the sprite stays fully inside,
                // and x slides along the edge with dotSide.
                resultLocalPos.y = standardHeight * 0.5f - targetSprite.targetSprite.GetAtlasSprite().height * 0.5f;
                resultLocalPos.x = standardWidth * 0.5f * dotSide;

                if (rotationSnap)
                {
                    targetSprite.transform.localRotation = Quaternion.identity;
                }
            }
            else if (dotForward < 0.0f && fWidthDot >= fHeightDot)
            {
                // Bottom edge, mirrored from the top case. With snapping on, the sprite is turned
                // 180° so it points down.
                resultLocalPos.y = -(standardHeight * 0.5f - targetSprite.targetSprite.GetAtlasSprite().height * 0.5f);
                resultLocalPos.x = standardWidth * 0.5f * dotSide;

                if (rotationSnap)
                {
                    targetSprite.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 180.0f);
                }
            }
            else if (dotSide >= 0.0f && fWidthDot < fHeightDot)
            {
                // Right edge. Y follows dotForward and x is inset by half the sprite width.
                resultLocalPos.y = standardHeight * 0.5f * dotForward;
                resultLocalPos.x = standardWidth * 0.5f - targetSprite.targetSprite.GetAtlasSprite().width * 0.5f;

                if (rotationSnap)
                {
                    // Turns the sprite so its up axis points toward +x, the side it sits on.
                    targetSprite.transform.localRotation = Quaternion.FromToRotation(Vector3.up, new Vector3(1.0f, 0.0f, 0.0f));
                }
            }
            else if (dotSide < 0.0f && fWidthDot < fHeightDot)
            {
                resultLocalPos.y = standardHeight * 0.5f * dotForward;
                resultLocalPos.x = -(standardWidth * 0.5f - targetSprite.targetSprite.GetAtlasSprite().width * 0.5f);

                if (rotationSnap)
                {
                    targetSprite.transform.localRotation = Quaternion.FromToRotation(Vector3.up, new Vector3(-1.0f, 0.0f, 0.0f));
                }
            }
            
            // Disabled so EffectMove does not override the manually computed edge position.
            if (effectMove != null)
            {
                effectMove.enabled = false;
            }
        }

        // 대상이 있는 알람
        else
        {
            if (effectMove != null)
            {
                effectMove.enabled = true;
                effectMove.MoveFarAway(true);
            }
            else
            {
                effectMove = targetSprite.AddEffectMove();
            }

            // Follows the target's transform, with direction reused as a positional offset instead
            // of a heading.
            effectMove.SetTarget(target.transform, false, false);
            effectMove.SetOffset(direction);
            effectMove.SetOffsetInScreen(new Vector3(0, 0.0f, 0.0f));
        }

        targetSprite.transform.localPosition = resultLocalPos;
        
        // An inactive sprite is activated and its scale tween restarted. An active one restarts
        // the tween only if it was not visible before this call.
        if (targetSprite.targetSprite.gameObject.activeInHierarchy == false)
        {
            targetSprite.targetSprite.gameObject.SetActive(true);
            
            TweenScale tweenScale = targetSprite.tweenScale;
            if (tweenScale != null)
            {
                tweenScale.Reset();
                tweenScale.Play();
            }
        }
        else if (bPrevVisible == false)
        {
            TweenScale tweenScale = targetSprite.tweenScale;
            if (tweenScale != null)
            {
                tweenScale.Reset();
                tweenScale.Play();   
            }
        }

        // Cancels any fade started by HideAlarmBody: alpha goes back to full and the fade tween is
        // disabled.
        targetSprite.targetSprite.alpha = 1.0f;
        TweenAlpha tweenAlpha = targetSprite.arrowTweenAlpha;
        if (tweenAlpha != null)
        {
            tweenAlpha.enabled = false;
        }
    }

    /// <summary>
    /// 알람 숨기기
    /// </summary>
    public void HideAlarmBody(AlarmSpriteData targetSprite, bool alphaHide = false)
    {
        if(targetSprite == null)
        {
            return;
        }

        // A fade runs once over 0.25 s from the current alpha to 0. The sprite keeps its position
        // and stays active.
        if (alphaHide)
        {
            TweenAlpha tweenAlpha = targetSprite.arrowTweenAlpha;
            if (tweenAlpha != null)
            {
                tweenAlpha.from = targetSprite.targetSprite.alpha;
                tweenAlpha.to = 0.0f;
                tweenAlpha.style = UITweener.Style.Once;
                tweenAlpha.duration = 0.25f;
                tweenAlpha.Reset();
                tweenAlpha.Play();
            }
        }
        else
        {
            // 이펙트 무브 숨기기
            EffectMove effectMove = targetSprite.effectMove;
            if (effectMove != null)
            {
                effectMove.MoveFarAway(true);
            }

            // This sets the world position, whereas HideTouchPad uses localPosition with the same
            // constant.
            targetSprite.transform.position = UI_HIDE_POS;
        }
    }

    /// <summary>
    /// 도움 요청 숨기기
    /// </summary>
    public void HelpMeGUIOut()
    {
        // Both alarm exits use the fade path, so showing again only needs ShowAlarmBody to restore
        // alpha.
        HideAlarmBody(helpMeAlarmData, true);
    }

    /// <summary>
    /// 적 알람 숨기기
    /// </summary>
    public void MonsterAlarmGUIOut()
    {
        HideAlarmBody(monsterAlarmData, true);
    }

    /// <summary>
    /// 스킬 버튼 눌리면 플레이어에게 보낸다.
    /// </summary>
    public void OnSkill(System.Object data)
    {
        ButtonData btnData = (ButtonData)data;

        // Releases are dropped here, so PressSkillButton is only ever called with true.
        if (!btnData.pressed)
            return;

        // param must box an Int32; unboxing any other type throws InvalidCastException before the
        // enum cast.
        ActionIndex actionIndex = (ActionIndex)(Int32)btnData.param;

        if(Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("OnSkill ActionIndex  : " + actionIndex);
        }

        currentStage.GetMyPlayer().PressSkillButton(actionIndex, btnData.pressed);
    }

    public void OnPartnerSkill(System.Object data)
    {
        InGameSkillManager.PartnerSkillBtn partnerSkillBtn = (InGameSkillManager.PartnerSkillBtn)data;
        AbstractSingleton<Logger>.Instance.DE_LOG("OnPartnerSkill ActionIndex  : " + partnerSkillBtn.actionIndex.ToString() + "partnerSkillBtn.logic : " + partnerSkillBtn.logic);

        if (partnerSkillBtn.logic != null)
        {
            // With no logic attached, the press is logged and otherwise ignored.
            partnerSkillBtn.logic.PressSkillButton(partnerSkillBtn.actionIndex);
        }
    }

    /// <summary>
    /// 평타버튼 처리
    /// </summary>
    public void OnAttack(System.Object data)
    {
        if (tutorialState == UI_STATE.INGAME)
            ChangeUIState(UI_STATE.INGAME);

        ButtonData btnData = (ButtonData)data;

        // Both presses and releases are forwarded, unlike OnSkill.
        currentStage.GetMyPlayer().PressAttackButton(btnData.pressed);
    }

    // 터치
    bool _IsTouchDown(int touchIndex)
    {
        bool Return = false;
        
        // If fewer touches exist than the index, the mouse button with the same index is used
        // instead (0 left, 1 right, 2 middle).
        if (Input.touchCount > touchIndex)
        {
            TouchPhase tp = Input.GetTouch(touchIndex).phase;

            Return = TouchPhase.Began == tp;
        }
        else
            Return = Input.GetMouseButtonDown(touchIndex);

        return Return;
    }

    // 터치ing
    bool _IsTouching(int touchIndex)
    {
        if (Input.touchCount > touchIndex)
        {
            // For a non-negative index this is always true once the branch is reached, whatever
            // the touch's phase.
            return (0 < Input.touchCount);
        }
        
        return Input.GetMouseButton(touchIndex);
    }

    // 터치up
    bool _IsTouchUp(int touchIndex)
    {
        if (Input.touchCount > touchIndex)
        {
            TouchPhase tp = Input.GetTouch(touchIndex).phase;

            // A cancelled touch counts as a release, the same as an ended one.
            return TouchPhase.Canceled == tp || TouchPhase.Ended == tp;
        }

        return Input.GetMouseButtonUp(touchIndex);
    }

    // 터치 위치
    Vector3 _GetTouchPoint(int touchIndex)
    {
        if (Input.touchCount > touchIndex)
        {
            // The touch position is a Vector2, so z becomes 0.
            return Input.GetTouch(touchIndex).position;
        }

        return Input.mousePosition;
    }

    /// <summary>
    /// 터치 패드 숨기기
    /// </summary>
    public void HideTouchPad(bool goToDefault = false)
    {
        // The default path delegates to OnDesTouch instead of moving the pad away. The ring is
        // hidden and the flag cleared either way.
        if (goToDefault)
        {
            OnDesTouch();
        }
        else
        {
            touchPad.cachedTransform.localPosition = UI_HIDE_POS;
        }

        touchPadRing.cachedTransform.localPosition = UI_HIDE_POS;
        isTouchPadActive = false;
    }
    public bool GetPressDownTouchPadDirectionOnWorld(out Vector3 dirOnWorld)
    {
        // 내 캐릭터 액션 컨트롤
        if (isTouchPadActive)
        {
            // Returns the direction most recently stored by CheckTouchPadMove, even if that call
            // returned false.
            dirOnWorld = touchPadDirOnWorld;
            return true;
        }

        dirOnWorld = Vector3.zero;
        return false;
    }

    /// <summary>
    /// 터치 조정 패드내 유무
    /// </summary>
    public bool IsInTouchPadArea(Vector3 point)
    {
        // 왼손잡이 설정 ON
        if (Preference.OPTION_LEFT_HAND == AbstractSingleton<Preference>.Instance.GetOptionLeftHand())
        {
            // Screen coordinates start at the bottom-left. The left-hand option uses the
            // lower-left quarter; otherwise the lower-right quarter is used.
            return 0 <= point.x && point.x <= fullScreenWidth * 0.5f && 0 <= point.y && point.y <= fullScreenHeight * 0.5f;
        }

        // 왼손잡이 설정 OFF
        return fullScreenWidth * 0.5f <= point.x && point.x <= fullScreenWidth && 0 <= point.y && point.y <= fullScreenHeight * 0.5f;
    }

    /// <summary>
    /// Screen 좌표 to World 좌표
    /// </summary>
    public Vector3 ConvertScreenToWorld(ref Vector3 ScrPos)
    {
        Vector3 DirOnWorld = Vector3.zero;

        if (mainCameraObj == null)
        {
            // With no camera, screen x and y map straight onto negated world x and z.
            DirOnWorld = new Vector3(-ScrPos.x, 0.0f, -ScrPos.y);
        }
        else
        {
            Transform cameraTransform = mainCameraObj.transform;

            Vector3 side = cameraTransform.right;
            side.y = 0.0f;
            side.Normalize();
            Vector3 forward = cameraTransform.forward;
            forward.y = 0.0f;
            forward.Normalize();

            // Screen x follows the camera's flattened right axis and screen y its flattened
            // forward axis. For a camera facing +z, (1,0) becomes (1,0,0).
            DirOnWorld = side * ScrPos.x + forward * ScrPos.y;
        }
        
        return DirOnWorld;
    }

    bool CheckTouchPadMove(float diffPoint, ref Vector3 point, ref Vector3 screenPos, out Vector3 direction, out float speed, bool force = false)
    {
        direction = Vector3.zero;
        speed = 1.0f;

        // The distance is taken before normalizing, so the ring clamp and the speed use the real
        // drag length.
        Vector3 vTouchPoint = screenPos - touchPadCenter;

        float magnitude = vTouchPoint.magnitude;
        vTouchPoint.Normalize();

        // 조정 다이얼을 이미지의 한계까지만 이동시킨다.
        touchPadRing.cachedTransform.localPosition = touchPad.cachedTransform.localPosition +
            vTouchPoint * Mathf.Min(magnitude, SOURCE_TOUCH_WIDTH * 0.5f);

        // 터치의 중심으로 부터 충분히 움직였으면 Touch On
        if (magnitude > TOUCH_START_DEADZONE)
        {
            touchPadRing.cachedTransform.localRotation = Quaternion.FromToRotation(Vector3.up, vTouchPoint);
            // Speed is the drag length over half SOURCE_TOUCH_WIDTH, clamped to [0.3, 1]. With a
            // half width of 100, a 50 drag gives 0.5, a 20 drag gives 0.3, and a 150 drag gives 1.
            speed = Mathf.Max(0.3f, Mathf.Min(1.0f, magnitude / (SOURCE_TOUCH_WIDTH * 0.5f)));
            
            direction = ConvertScreenToWorld(ref vTouchPoint);

            // Stored before the throttle check, so readers always see the latest direction even
            // when no report is made.
            touchPadDirOnWorld = direction;

            // A report is made when forced, when diffPoint exceeds the screen width in pixels, or
            // when more than FIXED_TIME_UNIT has passed since the last report. Only a report
            // resets the timer and lastReportedTouchPoint.
            if (force || diffPoint > Screen.width || AbstractSingleton<MainManager>.Instance.GetTime() - lastTouchPadMoveTime > FIXED_TIME_UNIT)
            {
                lastTouchPadMoveTime = AbstractSingleton<MainManager>.Instance.GetTime();

                lastReportedTouchPoint = point;               

                return true;
            }
            else
                return false;
        }

        // Inside the dead zone, direction stays zero, speed stays 1 and touchPadDirOnWorld keeps
        // its old value.
        return false;
    }
}
