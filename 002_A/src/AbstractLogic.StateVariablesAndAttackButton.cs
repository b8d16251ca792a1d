/*
 * Keeps a per-object dictionary of shared state variables and drives the attack button for this
 * logic object. Writing or removing two special keys has side effects: one selects or clears the
 * target, the other replaces the pending action. PressAttackButton is the entry point. Touch-down
 * moves the button mode out of Idle, may queue a continuous skill, and calls CommandAttackEnemy.
 * Touch-up resets the attack right away or one second later. CommandAttackEnemy tries a freshly
 * searched target, then the current target, then the previous target, and finally
 * AttackAroundBody, while CheckPartnerAttackAble uses a stored timestamp to pace partner attacks.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class AbstractLogic : MonoBehaviour
{
    // Variable share call
    public bool SetStateVariable(string key, object newValue)
    {
        if (key == null)
        {
            // A null key is never stored, but the method still reports true.
            return true;
        }

        // Update Variable
        var currentValue = GetStateVariable(key);
        // Both operands are typed object, so this compares references. Storing 1.5f twice boxes
        // two different objects and still returns true.
        var isValid = (currentValue != newValue);
        // The value is stored before the side effects below, so the key stays set even if one of
        // their casts throws.
        dicShareVariables[key] = newValue;

        if (KeyNames.tmpWindowTarget == key)
        {
            // newValue must be an AbstractLogic or null here, otherwise the cast throws.
            SelectTargetObject((AbstractLogic)newValue);
        }
        else if (KeyNames.tmpWindowCA == key)
        {
            // The queue is cleared so the action chosen through this key becomes the only pending
            // one. newValue must box an int.
            actionQueue.Clear();
            actionQueue.Enqueue((ActionIndex)(int)newValue);
        }
        return isValid;
    }

    public bool RemoveStateVariable(string key)
    {
        if (key == null)
        {
            return false;
        }

        // Update Variable
        bool isRemoved = dicShareVariables.Remove(key);

        if (KeyNames.tmpWindowTarget == key)
        {
            // Clearing the target key also stops any running skill effect.
            StopSkillEffect(false);
        }

        return isRemoved;
    }

    public object GetStateVariable(string key)
    {
        if (key == null)
        {
            return null;
        }

        object retvalue = null;
        // A missing key and a key stored with null both yield null.
        if (dicShareVariables.TryGetValue(key, out retvalue))
        {
            return retvalue;
        }
        return null;
    }

    public void SetHitable(bool hit)
    {
        if (hit)
        {
            // Only INVISIBLE is lifted back to NORMAL. DEAD and other states keep their state and
            // only get the culling change.
            if (LogicState.INVISIBLE == state)
            {
                var changed = ChangeState(LogicState.NORMAL);
            }

            var hitType = AnimationCullingType.AlwaysAnimate;
            if (actionObject != null)
            {
                actionObject.SetCullingType(hitType);
            }
            else
            {
                var anim = GetComponentInChildren<Animation>();
                if (anim != null)
                    anim.cullingType = hitType;
            }
        }
        else if (LogicState.DEAD != state)
        {
            var changed = ChangeState(LogicState.INVISIBLE);

            // BasedOnRenderers lets Unity skip animating while no renderer is visible.
            // AlwaysAnimate above keeps animating off-screen.
            var hitType = AnimationCullingType.BasedOnRenderers;
            if (actionObject != null)
            {
                actionObject.SetCullingType(hitType);
            }
            else
            {
                var anim = GetComponentInChildren<Animation>();
                if (anim != null)
                    anim.cullingType = hitType;
            }

            // Off screen event call!
            OnBecameInvisible();            
        }
    }

    private void CheckPartnerAttackAble()
    {
        // Runs only for the locally owned character in NORMAL state, and only once per new action
        // index reported by actionObject.
        if (networkObject != null)
        {
            if (networkObject.IsMyCharacter() && this.state == LogicState.NORMAL)
            {
                // Check Skill Availble
                if (currentActionIndexByActionObject != actionObject.GetCurrentActionIndex())
                {
                    var attackVolumn = MainManager.Instance.GetTime();
                    var continuousPeriod = parameter.continuousAttackPeriod;
                    // When the continuous-attack period is not shorter than AS, partner pacing is
                    // skipped entirely.
                    if (continuousPeriod >= parameter.AS)
                        return;

                    var storedVolumn = GetStateVariable(KeyNames.partnerAttackVolumn);
                    // With no stored timestamp the elapsed time equals continuousPeriod, which
                    // takes the else branch and plays at speed 1.
                    var attackElapse = storedVolumn != null ? attackVolumn - (float)storedVolumn : continuousPeriod;
                    float pinkTime = 0;

                    // Pink Line
                    if (attackElapse < continuousPeriod)
                    {
                        // Example: AS=1.0, continuousPeriod=0.6, elapsed 0.2 gives pinkTime 0.4
                        // and rate 0.8/0.4=2, so the animation plays at twice its time value.
                        pinkTime = continuousPeriod - attackElapse;
                        var actValue = parameter.AS - attackElapse;
                        var rate = actValue / (continuousPeriod - attackElapse);
                        actionObject.SetAnimationSpeed(actionObject.GetAnimationTime() * rate);
                    }
                    else
                    {
                        actionObject.SetAnimationSpeed(1f);
                    }

                    // Stores now-AS+pinkTime. In the example that is now-0.6. With pinkTime 0 it
                    // is now-AS, which never triggers the half-AS skip in PressAttackButton. That
                    // skip happens only when pinkTime exceeds AS/2.
                    var tmpUpdate = SetStateVariable(
                        KeyNames.partnerAttackVolumn,
                        (attackVolumn - parameter.AS + pinkTime));
                    // Remembers the action index so the same action is not paced twice.
                    currentActionIndexByActionObject = actionObject.GetCurrentActionIndex();
                }                
            }
        }
    }

    public void SetAttackButtonMode(AttackButtonMode mode)
    {
        this.mode = mode;
        if (mode == AttackButtonMode.Idle)
        {
            // Returning to Idle zeroes the release time, so the 0.5-second and LongTouchTime
            // checks measure from time zero.
            lastTouchDownTime = 0;
        }
    }


    private void UpdateLongTouchAttackMode()
    {
        float currentTime = MainManager.Instance.GetTime();
        // lastTouchDownTime is written on button release. Within LongTouchTime of the last
        // release, Normal becomes Long; after it, Long goes back to Normal. Other modes are
        // untouched.
        if ((currentTime - lastTouchDownTime) >= LongTouchTime)
        {
            if (AbstractLogic.AttackButtonMode.Long == mode)
            {
                SetAttackButtonMode(AttackButtonMode.Normal);
            }
        }
        else
        {
            if (AbstractLogic.AttackButtonMode.Normal == mode)
            {
                SetAttackButtonMode(AttackButtonMode.Long);
            }
        }        
    }
    


    // TouchDown은 Next Action의 예약이고
    // TouchUp은 Next Action을 
    public void PressAttackButton(bool isDown)
    {
        var currentTime = MainManager.Instance.GetTime();
        // A re-press cancels the delayed reset queued by the previous release, so quick taps keep
        // the attack going.
        CancelInvoke("ResetNowAttacking");
        m_IsDown = isDown;

        if (isDown)
        {
            // The early return leaves the mode unchanged, but m_IsDown has already been updated.
            if (CanCancelByInput() == false)
            {
                if (Logger.ENABLE_LOG)
                {
                    Logger.Instance.DE_LOG("PressAttackButton can't CancelByInput! : " + state);
                }
                // Skill Cast 불가 상태
                return;
            }

            if (mode == AttackButtonMode.Idle)
            {
                // 어떠한 Action 역시 이것이 Mode를 Idle에서 꺼내줘야 한다.
                PrepareAttackInput();
                CancelByInput();
                if (IsState(LogicState.NORMAL))
                {
                    // This return comes after PrepareAttackInput and CancelByInput, and it leaves
                    // the mode at Idle.
                    var tmp = GetStateVariable(KeyNames.partnerAttackVolumn);
                    if(tmp != null)
                    {
                        float attackVolumn = (float)tmp;
                        if (currentTime - attackVolumn < parameter.AS * 0.5f)
                        {
                            if (Logger.ENABLE_LOG)
                            {
                                Logger.Instance.LOG_ERROR("PressAbutton Skip by SelectTargetDelay" + (currentTime - attackVolumn));
                            }
                            return;
                        }
                    }
                }

                if (actionQueue.Count == 0)
                {
                    // A press within 0.5 seconds of the last release, with nothing queued, queues
                    // the next continuous skill.
                    if ((currentTime - lastTouchDownTime) < 0.5f)
                    {
                        actionQueue.Enqueue(UpdateContinuousSkillIndex(currentActionIndex));
                        DecideAction(ActionIndex.IDLE);
                    }
                }
                // Zeroing this removes the MIN_SEARCH_INTERVAL throttle for the next
                // AttackAroundBody call.
                lastTargetSelectTime = 0f;
                // With forceFindOnce true, CommandAttackEnemy returns false only when the state is
                // DEAD, so LongReady is reached only in that case.
                if (CommandAttackEnemy(true, true))
                {
                    SetAttackButtonMode(AttackButtonMode.Normal);
                }
                else
                {
                    SetAttackButtonMode(AttackButtonMode.LongReady);
                }
            }

            // A press soon after a release can turn the freshly set Normal mode into Long before
            // the partner check.
            UpdateLongTouchAttackMode();            
            if (mode == AttackButtonMode.Normal)
            {
                if (HasPartner())
                {
                    CheckPartnerAttackAble();
                }
            }            
        }
        else
        {
            lastTouchDownTime = currentTime;
            // Modes at or after Normal in the enum order keep attacking for one more second.
            // Earlier modes reset at once.
            if (mode >= AttackButtonMode.Normal)
            {
                // The method is invoked by name, so renaming ResetNowAttacking breaks this call
                // and the CancelInvoke above.
                base.Invoke("ResetNowAttacking", 1f);
            }
            else
            {
                ResetNowAttacking();
            }
            
        }
    }

    




    protected void ResetNowAttacking()
    {
        StopActionObject();
        SetAttackButtonMode(AttackButtonMode.Idle);
    }


    



    protected bool IsAttackableByAttackTargetFilter(AbstractLogic target)
    {
        // A target counts as attackable when CanGiveTargetEffect with the IDLE action does not
        // return INVALID.
        return (LogicState.INVALID !=
            CanGiveTargetEffect(target.GetNetworkObject(), ActionIndex.IDLE));
    }

    protected virtual void TrySelectTargetObject(AbstractLogic target)
    {
        if (IsAttackableByAttackTargetFilter(target))
        {
            SelectTargetObject(target);
        }
        else
        {
            // An unattackable Player-class target is redirected to its parent logic.
            if (target.GetNetworkObject().classType == ComponentType.Player)
            {
                PartnerLogic p = (PartnerLogic)target;
                if (p)
                {
                    SelectTargetObject(p.GetParentLogic());
                }
            }
        }
    }

    public bool CommandAttackEnemy(bool changeState = true, bool forceFindOnce = false)
    {
        if (changeState)
        {
            if (LogicState.DEAD == state)
            {
                return false;
            }
        }

        if (Logger.ENABLE_LOG)
        {
            Logger.Instance.DE_LOG("CommandAttackEnemy called by " + this.name);
        }

        float searchRange = attackSearchRange;

        // The ranged-attack action is decided before the target search.
        DecideAction(ActionIndex.RANGE_ATTACK);

        NetworkObject newtarget = AIStateFindEnemyForPlayer.GetTarget(networkObject, attackSearchRange,
            attackTarget, null, CAMERA_ANGLE_SEARCH_ATTACK, false, false);

        if (newtarget != null)
        {
            if (newtarget.GetLogic() != attackTarget)
            {
                if (Logger.ENABLE_LOG)
                {
                    Logger.Instance.DE_LOG("Command " + attackTarget + "->" + newtarget.name);
                }
                SelectTargetObject(newtarget.GetLogic());
            }
        }

        if (attackTarget != null)
        {
            if (IsAttackableByAttackTargetFilter(attackTarget))
            {
                if (UpdateAttackableState(attackTarget))
                {
                    // Both outcomes return true. Only when StartSkillEffect returns false are the
                    // nav range and facing updated.
                    if (StartSkillEffect(changeState) == false)
                    {
                        UpdateNavAttackRange(searchRange);
                        UpdateAttackTargetDirection();
                        return true;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            {
                StopSkillEffect(false);
            }
        }

        // The previous target is reselected only if it passes the same filter and attackable-state
        // checks.
        if (preAttackTarget != null)
        {
            if (IsAttackableByAttackTargetFilter(preAttackTarget))
            {
                if (UpdateAttackableState(preAttackTarget))
                {
                    SelectTargetObject(preAttackTarget);
                    if (StartSkillEffect(changeState) == false)
                    {
                        UpdateNavAttackRange(searchRange);
                        UpdateAttackTargetDirection();
                        return true;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            {
                PreAttackTargetFailCallback();
            }
        }
        
        // A forced single search reports success without falling back to the area search.
        if (forceFindOnce)
            return true;
        
        return AttackAroundBody(changeState);
    }

    protected virtual void UseSkillAround(bool changeState = true)
    {
        // Unlike AttackAroundBody, this search applies the camera-angle limit and runs without a
        // time throttle.
        var target = Network.Instance.GetAttackableByPlayer(GetCenterPosition().position, attackSearchRange,
            this.networkObject, CAMERA_ANGLE_SEARCH_ATTACK);

        if (target)
        {
            CancelByForceOverride(target.GetLogic());
        }
        else
        {
            StopSkillEffect(false);
        }

        if (attackTarget == null)
        {
            StartSkillEffect(changeState);
        }
    }

    

    



    protected virtual bool AttackAroundBody(bool changeState = true)
    {
        if (Logger.ENABLE_LOG)
        {
            Logger.Instance.DE_LOG("AttackAroundBody called by " + this.name);
        }

        if (inGameUIControl)
        {
            // The area search runs only with in-game UI control and at most once per
            // MIN_SEARCH_INTERVAL.
            if (MainManager.Instance.GetTime() - lastTargetSelectTime > MIN_SEARCH_INTERVAL)
            {
                lastTargetSelectTime = MainManager.Instance.GetTime();
                NetworkObject target = Network.Instance.GetAttackableByPlayer(GetCenterPosition().position, attackSearchRange,
                    this.networkObject);
                if (target)
                {
                    CancelByForceOverride(target.GetLogic());
                }
                else
                {
                    StopSkillEffect(false);
                }
            }        
        }        
        
        if (attackTarget == null)
        {
            StartSkillEffect(changeState);
        }

        // Always returns false, so CommandAttackEnemy reports failure whenever this fallback is
        // reached.
        return false;
    }

    public virtual void InToServer()
    {
        // In client-only mode the object becomes visible locally with NORMAL state instead of
        // announcing itself to the server.
        if (MainManager.Instance.clientOnly)
        {
            OnBecameVisible();
            SetNetworkState((int)LogicState.NORMAL, parameter ? parameter.ToInt() : 0);       
        }
        else
            Network.Instance.SendComponentIn(
                networkObject.classType, NUID.ToInt(networkObject.networkID), gameObject, (int)LogicState.NORMAL,
                networkObject.classID, parameter ? parameter.ToInt() : 0);
    }

    public virtual void OutFromServer()
    {
        // Fires the invisible event before deactivating and destroying the client object.
        OnBecameInvisible();
        this.gameObject.SetActive(false);
        stageObject.DestroyClientObject(networkObject, false, false);
    }

    public virtual void SetAutoAttack(bool auto)
    {
    }

    public Vector3 GetNetworkPosition()
    {
        // A dead object reports its mesh position when it has one, otherwise its center position.
        if (state == LogicState.DEAD)
        {
            if (meshObj != null)
            {
                return meshObj.transform.position;
            }
        }

        return GetCenterPosition().position;
    }
}
