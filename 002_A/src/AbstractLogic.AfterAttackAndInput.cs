/*
 * Handles what a character logic does once an attack finishes and when an action arrives from
 * input. AfterAttack checks the remembered target and the state, then either repeats the last
 * skill, queues an auto attack, moves to a forced position, chases an out-of-range target or drops
 * the target. SetActionFromInput resolves the input to a skill, may interrupt the current attack,
 * and tries to use the skill. If that fails mid-attack while a cancel window is still open, it
 * retries at once or schedules InvokePriorSkill, which feeds the action at the head of actionQueue
 * back into SetActionFromInput. actionQueue is shared state: AfterAttack fills it and
 * GetCurrentAction peeks at it.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameDB;

public partial class AbstractLogic : MonoBehaviour
{
    /// <summary>
    /// 공격 이후 
    /// </summary>
    protected void AfterAttack()
    {
        if (Logger.ENABLE_LOG)
            AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat("AfterAttack state=", name, " ", state));

        // Stays null unless the target is still active in the hierarchy, so the final branch below
        // treats a vanished target like an invalid one and calls AttackedTarget(false).
        AbstractLogic attackTargetTemp = null;

        //죽지않았다면
        if (attackTarget != null)
        {
            if (attackTarget.gameObject.activeInHierarchy == true)
            {
                attackTargetTemp = attackTarget;
                //삭제 대기 중이라면
                if (attackTargetTemp.isWillDestroy() == true)
                {
                    // The argument is true unless the attack mode is AUTO_OFF.
                    AttackedTarget(mAttackMode != AttackButtonMode.AUTO_OFF);
                }

            }
        }


        // Only one of these three branches runs, and DEAD is checked before the cancelled-skill
        // result.
        if (state == LogicState.DEAD)
        {
            if (movableObject)
                movableObject.EnableMove_DeadRange(true, true, true, true);

            // Input is resent only while the DEAD state has not been handled yet.
            if (IsStateHandled(state) == false)
                NetworkInputResend();
        }
        else if (lastSkillActionResult == ActionObject.SetActionResult.CANCEL_NONE_USE)
        {
            //공격후딜은 있지만 다른 강제 액션이 실행되지 않음. 취소됨.
            NetworkInputResend();
        }
        else if (state == LogicState.ATTACKING)
        {
            //공격중이었다면
            ResetAttackState();
        }

        // Everything below needs the in-game UI and is skipped in editor mode; in those cases only
        // the state handling above takes effect.
        if (inGameUIControl == null || AbstractSingleton<MainManager>.Instance.editor == true)
            return;

        //액션캔슬 관련
        ShowHardCancelTime(ActionIndex.NONE);
        AfterAttackBody();

        // One repeat is spent per finished attack and clamped at zero: 2 becomes 1, 0 stays 0.
        remainingAttackRepeats = Mathf.Max(0, remainingAttackRepeats - 1);

        //모션이 연계될때는 캔슬 없음
        if (state == LogicState.ATTACK_READY)
        {
            remainingAttackRepeats = 0;
            if (Logger.ENABLE_LOG)
                AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat("AfterAttack : no attack || state == ATTACK_READY ", name));

            return;
        }
        else if (state == LogicState.ATTACKING)
        {
            remainingAttackRepeats = 0;
            if (Logger.ENABLE_LOG)
                AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat("AfterAttack : no attack || state == ATTACKING ", name));

            return;
        }

        // A cancelable last skill clears the repeats. Otherwise, with repeats left, the queue is
        // reduced to the last skill alone so it runs again: remainingAttackRepeats 3 becomes 2 and
        // the queue becomes [lastSkillIndex].
        if (CheckCancelSkill(lastSkillIndex) == true)
        {
            remainingAttackRepeats = 0;
        }
        else if (remainingAttackRepeats > 0)
        {
            if (Logger.ENABLE_LOG)
                AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[] { "AfterAttack : restore triedAttack ", name, " ", remainingAttackRepeats, " ", lastSkillIndex }));

            actionQueue.Clear();
            actionQueue.Enqueue(lastSkillIndex);

            EnableMove_AttackDistanceForSkill(true, false);
            return;
        }

        if (lastSkillIndex == ActionIndex.SKILL_TO_MOVE_CANCEL)
        {
            isForceSelectedToSkill = false;
        }

        // Characters of ClassType NONE stop after a combo action, with no auto attack or move.
        if (networkObject.classType == ClassType.NONE)
        {
            if (ActionObject.IsComboActionIndex(lastSkillIndex))
                return;
        }

        if (mAttackMode != AttackButtonMode.AUTO_OFF)
        {
            if (mAttackMode == AttackButtonMode.AUTO_WAIT_REMOTE)
            {
                ChangeAttackButtonMode(AttackButtonMode.AUTO_ON);
            }

            // The auto attack is queued only when the queue is empty, so an action that is already
            // queued keeps priority.
            if (actionQueue.Count == 0)
                actionQueue.Enqueue(GetAutoAttackIndex(lastSkillIndex));

            if (isForceSelectedToSkill)
            {
                // The forced-move flag is consumed once, before the move is issued.
                isForceSelectedToSkill = false;

                if (movableObject)
                    movableObject.MoveTo(forceMovePosition, true);

                if (Logger.ENABLE_LOG)
                    AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat("AfterAttack : MoveTo : ", name));
            }

            EnableMove_AttackDistanceForSkill(true, false);
            return;
        }

        // In AUTO_OFF mode a forced selection moves toward forceMovePosition and returns without
        // reaching AfterAttackEnd.
        if (isForceSelectedToSkill)
        {
            MoveToAttackPosition(forceMovePosition, true, 0f, false);

            if (Logger.ENABLE_LOG)
                AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat("AfterAttack : isForceSelectedToSkill => MoveTo : ", name, " ", forceMovePosition));

            return;
        }

        // In range, only the local player's character re-enables attack-distance movement. Out of
        // range goes to OutOfRangeAfterAttack. A null or unattackable target is released with
        // AttackedTarget(false).
        if (attackTargetTemp != null && IsAttackableTarget(attackTargetTemp))
        {
            if (IsInAttackRange(attackTargetTemp))
            {
                if (networkObject != null && networkObject.IsMyCharacter())
                    EnableMove_AttackDistanceForSkill(true, false);
            }
            else
            {
                if (Logger.ENABLE_LOG)
                    AbstractSingleton<Logger>.Instance.DE_LOG("AfterAttack : OutOfRangeAfterAttack");

                OutOfRangeAfterAttack(attackTargetTemp);
            }
        }
        else
        {
            AttackedTarget(false);
        }

        // Every earlier return skips this hook; it runs only after the final target check.
        AfterAttackEnd();
    }

    /// <summary>
    /// Empty hook for subclasses, called at the end of AfterAttack.
    /// </summary>
    protected virtual void AfterAttackEnd()
    {
        
    }

    public ActionIndex GetCurrentAction()
    {
        // Peeks without dequeuing and returns NONE for an empty queue.
        if (actionQueue.Count == 0)
        {
            return ActionIndex.NONE;
        }
        return actionQueue.Peek();
    }

    /// <summary>
    /// 내캐릭터 인지 체크후 하드캔슬 = 조작불가 가능하도록 수정
    /// </summary>
    protected void EnableHardcancel_For_My_Character()
    {
        if (networkObject != null)
        {
            if (networkObject.IsMyCharacter() == true)
            {
                // Only the local player's character in the DEAD state gets isHardCancelEnabled
                // set; in every other case nothing changes.
                if (state == LogicState.DEAD)
                {
                    isHardCancelEnabled = true;
                    if (Logger.ENABLE_LOG)
                    {
                        AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat("하드캔슬 가능 시간 업데이트됨 ", name));
                    }
                }


            }
        }
    }

    private bool CheckMyCharacterSkill(ref Skills skillData)
    {
        // True for self-only skills, or when the BIT_SELF bit is set in the skill's target flags.
        if (IsSelfOnlySkill(ref skillData) == true)
            return true;

        return !(0 == (skillData.GetFlagTarget(Skills.FlagTarget.BIT_SELF) & Skills.FlagTarget.BIT_SELF));
    }

    public void SetActionFromInput(ActionIndex input, bool cancel = false)
    {
        if (input == ActionIndex.NONE)
        {
            return;
        }
        int datasheetid = networkObject != null ? actionObject.GetDatasheetid(input) : actionObject.GetDatasheetid(input);

        // A datasheet id of 0 returns before any cancel, invoke cancellation or state change.
        if (datasheetid == 0)
        {
            //ERROR
            return;
        }
        if (cancel == true)
            CancelByInput(true);

        // Any scheduled retry is dropped so that the new input replaces it.
        CancelInvoke("InvokePriorSkill");

        TraceAction("SetActionFromInput", (int)input);

        Skills tempData;
        GetSkillData(datasheetid, out tempData);
        var skillDataIsMine = CheckMyCharacterSkill(ref tempData);

        List<AbstractLogic> targetSelected = null;
        // Targets are gathered only when the UI is present; without it targetSelected stays null,
        // yet the skill branch below still runs.
        if (inGameUIControl)
        {
            targetSelected = Network.Instance.GetTargetsForSkill(networkObject, tempData, attackTarget);
        }   

        if( skillDataIsMine == true )
        {
            if( state == LogicState.ATTACK_READY || state == LogicState.ATTACKING )
            {
                // A self-side skill interrupts an attack in progress, unless stage auto attack is
                // on and no targets were found.
                if (stageObject.isAutoAttack == false || targetSelected != null)
                {
                    CancelAttack(true);
                }
            }
        }

        if (Logger.ENABLE_LOG)
            AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[] { " SetActionFromInput ", input, " ", targetSelected, " ", skillDataIsMine, " ", isUsingSkillAround }));

        // The forced flag isUsingSkillAround lets the skill run without selected
        // targets, and it is always cleared at the end of the method.
        if (targetSelected != null || !inGameUIControl || isUsingSkillAround)
        {
            var isSkilled = UseAttackSkill(skillDataIsMine, targetSelected);
            if (!isSkilled)
            {
                if (cancel == true)
                {
                    //공격 후 딜레이를 줄이기 위해 다른 스킬을 사용하면 캔슬되지 않음.
                    if (ActionObject.IsSkillActionIndexForCheckTarget(input) == true && state == LogicState.ATTACKING)
                    {
                        // The wait is a fixed delay for repeating attacks; otherwise it is the
                        // remaining cancel time. With canCancelTime 0.5 and 0.3 s elapsed, the
                        // retry is scheduled in 0.2 s; with 0.6 s elapsed the value is -0.1 and
                        // the retry happens now.
                        if (isRepeatingAttack || lastSkillData.attackData.canCancelTime > 0)
                        {
                            float checkPerTime;
                            if (isRepeatingAttack)
                            {
                                checkPerTime = SIMPLE_MANUAL_ATTACK_DELAY_TIME;
                            }
                            else
                            {
                                checkPerTime = (float)lastSkillData.attackData.canCancelTime - (AbstractSingleton<MainManager>.Instance.GetTime() - lastSkillStartTime);
                            }


                            if (Logger.ENABLE_LOG)
                                AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat("SetActionFromInput used old time=", checkPerTime, " ", input));


                            // 끝 지점에 입력을 했다
                            if (checkPerTime <= 0.0f)
                            {
                                // reservedAction is set to the last skill and the input is resent
                                // before the immediate retry.
                                reservedAction = lastSkillIndex;
                                NetworkInputResend();

                                isSkilled = UseAttackSkill(skillDataIsMine, targetSelected);
                            }
                            else
                            {
                                // Unity looks up the method by this string, so the name must stay
                                // in step with InvokePriorSkill and the CancelInvoke call above.
                                Invoke("InvokePriorSkill", checkPerTime);
                            }
                        }                        
                    }
                }
                if (isSkilled == false)
                {
                    
                    // Reached when the skill still failed after any immediate retry; a scheduled
                    // retry also lands here because isSkilled remains false.
                    EnableHardcancel_For_My_Character();

                    isForceSelectedToSkill = false;

                    if (Logger.ENABLE_LOG)
                        AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[] { " hard cancel enabled!!! = state = ", name, " ", state, " ", input }));
                }
            }

            if (isSkilled == false)
            {
                // Without a current target, the first selected target becomes the attack target.
                if (attackTarget == null && targetSelected != null)
                    SelectTargetObject(targetSelected[0], false);
            }
        }
        else
        {
            // Reached only with UI present, no targets found and the flag unset; the flag is
            // raised before UseSkillAround runs.
            isUsingSkillAround = true;
            ShowHardCancelTime(ActionIndex.NONE);

            UseSkillAround(skillDataIsMine);

        }
        // Cleared on every path that reaches the end of the method.
        isUsingSkillAround = false;
    }

    private void InvokePriorSkill()
    {
        if (Logger.ENABLE_LOG)
            AbstractSingleton<Logger>.Instance.DE_LOG("InvokePriorSkill");

        ActionIndex idx = GetCurrentAction();

        // Re-enters with cancel set, and only for skill indexes that check targets; the queue
        // entry is not removed here.
        if (ActionObject.IsSkillActionIndexForCheckTarget(idx))
            SetActionFromInput(idx, true);
    }

    public void HidePermanent()
    {
        // The flag is set before deactivating the object, and IsHiddenPermanently reports it
        // afterwards.
        isHiddenPermanently = true;

        gameObject.SetActive(false);

        if (Logger.ENABLE_LOG)
            AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat("HidePermanent ", name));

    }

    public bool IsHiddenPermanently()
    {
        return isHiddenPermanently;
    }
}
