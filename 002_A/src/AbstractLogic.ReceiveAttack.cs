/*
 * Handles an incoming skill action on this logic object. ReceiveAttack looks up the skill's table
 * row through GetSkillDBData and adjusts its attack rate. It then drives the action object's
 * animation, moves, teleports or snaps the object, and starts RunDestroyProcess coroutines. The
 * skill row and attack data travel together in one SFullSkillData value passed by ref, so changes
 * made by helpers are seen by later steps. Fields kept across calls (lastSkillIndex,
 * lastSkillData, remainingAttackRepeats, isRepeatingAttack) decide whether a call starts a new
 * skill or continues a repeat. A repeat-count check is then invoked by name after a delay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// simple abstract logic class.<br/>
/// it has responds about these.<br/>
/// actionObject, movingObject, animation, battle.<br/>
/// </summary>
public partial class AbstractLogic : MonoBehaviour
{
    /// <summary>
    /// Fills skillData from the GameDB singleton and returns that lookup's flag. The AR and
    /// attribute adjustments below run whatever the lookup returned.
    /// </summary>
    public bool GetSkillDBData( int skillID , out GameDB.Skills skillData )
    {
        bool isResult = AbstractSingleton<GameDB>.Instance.GetData( skillID, out skillData );
        // A row whose AR equals the default marker takes this object's own parameter.AR. Every row
        // then gets the static number added, so a marker row with parameter.AR 10 ends at 10 plus
        // that constant.
        if( skillData.AR == PreGlobal.SKILL_ATTACKRATE_DEFAULT )
        {
            skillData.AR = parameter.AR;
        }
        skillData.AR += PreGlobal.SKILL_ATTACKRATE_STATICNUMBER;
        // Attribute1 is overwritten only for a PC_Client network object whose classID equals the
        // Monster state value.
        if( NetworkObject.TeamType.PC_Client == networkObject.classType && ( int )MovableObject.State.Monster == networkObject.classID )
        {
            skillData.Attribute1 = PreGlobal.SKILL_ATTRIBUTE_MONSTER_BUG_FIXED;
        }
        return isResult;
    }
 
    /// 전용 액션 실행여부 확인.
    protected virtual bool IsAvailableDoHitMatAction( ActionIndex actionIndex )
    {
        // Returns true only when an action object exists, it is in Ready state, and the static
        // ActionObject check allows this index. A missing object or any other state gives false.
        if( actionObject != null )
        {
            if( actionObject.GetActionState() == ActionState.Ready )
            {
                return ActionObject.IsAvailableDoAction( actionIndex );
            }
        }

        return false;
    }
    
    
    /// 피격 모션 재생 조건 확인.
    protected bool IsAvailableDoHitMat( ref GameDB.Skills skillData )
    {
        // Hit-motion playback is allowed only for skills whose Type1 equals the AttackHitMat
        // castable type.
        return skillData.Type1 == ( int )GameDB.Global.CASTABLE_TYPE.AttackHitMat ? true : false;
    }

    
    /// <summary>
    /// Returns the index stored when ReceiveAttack last started a new skill; continuing repeats of
    /// the same skill do not change it.
    /// </summary>
    public ActionIndex GetLastSkillIndex()
    {
        return lastSkillIndex;
    }
    
    
    /// <summary>
    /// attack speed test
    /// </summary>
    private void PrevProcSkillDataForAttackSpeedTest( ActionIndex actionIndex, ref GameDB.Skills skillData )
    {
        // Only for PC clients repeating the same skill with more than one repeat configured, AR is
        // multiplied by five, so AR 2 becomes 10. ReceiveAttack calls this only on its
        // continuing-repeat branch.
        if( networkObject.classType == NetworkObject.TeamType.PC_Client )
        {
            if( lastSkillIndex == actionIndex && skillData.AttackRepeatCount > 1 )
            {
                skillData.AR *= 5;
            }
        }
    }
    
    
    /// <summary>
    /// pos and q1 are the reported position and rotation, skillNum is cast to ActionIndex, and hits
    /// gives per-target hit types. A dead object returns at once, before any stored state changes.
    /// </summary>
    public void ReceiveAttack(  Vector3 pos, Quaternion q1, int skillNum, List<AbstractLogic> targets, List<HitType> hits )
    {
        if( Logger.ENABLE_LOG )
        {
            AbstractSingleton<Logger>.Instance.DE_LOG( "Call - ReceiveAttack - " + name ) ;
        }   
        
        //에러로그
        if(true == IsDead())
        {
            AbstractSingleton<Logger>.Instance.DE_LOG( "Invalid ReceiveAttack you are Die - " + name );
            return;
        }



        // fullSkillData starts as a fresh value. If actionObject is missing it is never filled
        // from the table, and all later steps use its defaults.
        ActionIndex actionIndex                 = ( ActionIndex )skillNum;
        SFullSkillData fullSkillData            = new SFullSkillData();
        ActionObject.SetActionResult tmpResult  = ActionObject.SetActionResult.None;

        if( actionObject )
        {
        // The action index maps to a game skill number, which keys the table lookup; the lookup's
        // return flag is not checked.
        int tbl_n = actionObject.GetGameSkillNO( actionIndex );
        this.GetSkillDBData( tbl_n , out fullSkillData.skillData );

            // Targets are passed into SetAction only when the skill's target flag includes
            // Available; otherwise null is passed.
            bool isAvailableTargetFlag = ( fullSkillData.skillData.GetFlagTarget( GameDB.Skills.FlagTarget.Available ) & 
                                             GameDB.Skills.FlagTarget.Available ) == GameDB.Skills.FlagTarget.Available ? true : false;

            // The first target's GameObject is the action's target; a null or empty list gives
            // null.
            GameObject targetObject     = ( targets != null && targets.Count > 0 ) ? targets[ 0 ].gameObject : null;
            
            float rangeRate = PreGlobal.SKILL_ATTACK_DISTANCERATE_DEFAULT;
            
            // 사정거리에 따른 데미지 변화
            if( targets != null && targets.Count == 1 )
            {
                if( targets[ 0 ] != null && NetworkObject.TeamType.PC_Client == networkObject.classType )
                {
                    float distance = Vector3.Distance( targets[ 0 ].GetTransform().position, GetTransform().position );
                    rangeRate      = Mathf.Max( PreGlobal.SKILL_ATTACK_DISTANCERATE_DEFAULT, Mathf.Min( PreGlobal.SKILL_ATTACK_DISTANCERATE_MAX, 
                                                                                                        distance / PreGlobal.SKILL_ATTACK_DISTANCERATE_VALUE ) );
                }
            }

            
            float delayTime = PreGlobal.SKILL_ANIMATION_DELAY_DEFAULT;
            // Hit-mat actions pass parameter.AS and the default animation delay, then read the
            // real mat delay back so GetAttackData uses it. Other actions keep the default delay.
            if( IsAvailableDoHitMatAction( actionIndex ) )
            {
                tmpResult = actionObject.SetAction( actionIndex,
                                                            PreGlobal.ACTIONOBJECT_SETACTION_AVAILABLE_DEFAULT,
                                                            PreGlobal.ACTIONOBJECT_SETACTION_INVALID_DEFAULT,
                                                            PreGlobal.ACTIONOBJECT_SETACTION_ROTATETIME_DEFAULT,
                                                            PreGlobal.ACTIONOBJECT_SETACTION_STUN_DEFAULT,
                                                            parameter.AS,
                                                            targetObject,
                                                            fullSkillData.skillData.AR,
                                                            PreGlobal.ACTIONOBJECT_SETACTION_CASTTIME_DEFAULT,
                                                            PreGlobal.ACTIONOBJECT_SETACTION_SKILLNO_DEFAULT,
                                                            isAvailableTargetFlag ? targets : null,
                                                            PreGlobal.SKILL_ANIMATION_DELAY_DEFAULT );
                delayTime = actionObject.GetMatDelay();
            }
            else
            {
                // For MATSKILL the skill's Duration fills the slot the hit-mat branch fills with
                // attack speed. This branch also passes the row's CastTime and rangeRate where the
                // other passes defaults.
                float MatSkill = ( actionIndex == ActionIndex.MATSKILL) ? fullSkillData.skillData.Duration : PreGlobal.SKILL_DURATION_DEFAULT; //주로 Self Skill Mat중 폭풍연주인 음유시인의 노래같은거
                tmpResult = actionObject.SetAction(   actionIndex,
                                                        PreGlobal.ACTIONOBJECT_SETACTION_AVAILABLE_DEFAULT,
                                                        PreGlobal.ACTIONOBJECT_SETACTION_INVALID_DEFAULT,
                                                        PreGlobal.ACTIONOBJECT_SETACTION_ROTATETIME_DEFAULT,
                                                        PreGlobal.ACTIONOBJECT_SETACTION_STUN_DEFAULT,
                                                        MatSkill,
                                                        targetObject,
                                                        fullSkillData.skillData.AR,
                                                        fullSkillData.skillData.CastTime,
                                                        PreGlobal.ACTIONOBJECT_SETACTION_SKILLNO_DEFAULT, 
                                                        isAvailableTargetFlag ? targets : null,
                                                        rangeRate );
            }
            
            // Attack data is filled for the chosen delay, then its attack rate is set to rangeRate
            // so distance scaling reaches the damage data.
            bool isAttackSucess = actionObject.GetAttackData( actionIndex, ref fullSkillData.attackData, delayTime );
            
            fullSkillData.attackData.SetAttackRate( rangeRate );
        }

        // The stored result stays None when there is no action object.
        lastSkillActionResult      = tmpResult;
        float currentTime                      = AbstractSingleton<MainManager>.Instance.GetTime();


        if( ActionObject.IsAvailableDoAction( actionIndex ) )
        {
            bool isPlaySkillSuccess = PlaySkillEffect( PreGlobal.AnimationName.SKILL_SGD, currentTime );
        }

        // The start time is recorded for every call that passes the dead check, whether it begins
        // a new skill or continues a repeat.
        lastSkillStartTime      = currentTime;

        // A different skill, or one whose repeats have run out, starts fresh. Cached data, both
        // reserved action fields and the repeat counter are reset from the new row, and
        // isRepeatingAttack is set when the count exceeds the minimum.
        if( lastSkillIndex != actionIndex || remainingAttackRepeats == 0 )
        {
            lastSkillIndex  = actionIndex;
            lastSkillData  = fullSkillData;
            cac3e8e74b261294c3fc88f52027f7cb1  = ( ActionIndex )PreGlobal.ACTIONINDEX_NONE;
            reservedAction  = ( ActionIndex )PreGlobal.ACTIONINDEX_NONE;
            remainingAttackRepeats  = fullSkillData.skillData.AttackRepeatCount;
            isRepeatingAttack  = remainingAttackRepeats > PreGlobal.LOGIC_SKILL_ATTACK_REPEAT_COUNT_MIN;

            // ReadySkill runs after the cached fields are set, so it sees the new skill's data.
            ReadySkill();

            if( Logger.ENABLE_LOG )
            {
                AbstractSingleton<Logger>.Instance.DE_LOG( "SKILL - " + name + " - " + actionIndex + 
                                                        " - " + remainingAttackRepeats +
                                                        " - " + mAttackMode );
            }

            // The combo follow-up is checked only in single attack-button mode.
            if( mAttackMode == AttackButtonMode.Single )
            {
                if( CheckUseComboSkill() )
                {
                    _UseComboSkill();
                }
            }
        }
        else
        {
            // Continuing hits of the same skill only take the attack speed test adjustment;
            // lastSkillData is not replaced on this path.
            PrevProcSkillDataForAttackSpeedTest( actionIndex, ref fullSkillData.skillData );
        }
        
        // single target
        if( targets == null || targets.Count == 0 )
        {
            if( movableObject != null )
            {
                // sqrMagnitude is compared directly, so the invalid-distance constant is in
                // squared units. Positions closer than it cause no movement.
                if( ( pos - GetTransform().position ).sqrMagnitude > PreGlobal.LOGIC_SKILL_DISTANCE_INVALID_DEFAULT )
                {
                    if( fullSkillData.attackData.moveDuration > PreGlobal.LOGIC_SKILL_ATTACKDATAFROM_TIME_DEFAULT )
                    {
               
                        movableObject.SetJumpMove( ( float )fullSkillData.attackData.moveFrame,
                                                     ( float )fullSkillData.attackData.moveDuration,
                                                     fullSkillData.attackData.GetPlaybackSpeed(),
                                                     ( float )fullSkillData.attackData.moveDistance,
                                                     null,
                                                     fullSkillData.attackData.moveCurve,
                                                     PreGlobal.MAXLIMIT_PERCENTAGE );
                    }
                    else
                    {
                        bool isTeleportSuccess = movableObject.SetTeleport2Pos( pos,
                                                                                  PreGlobal.MOVABLEOBJECT_TELEPORTABLE_DEFAULT,
                                                                                  PreGlobal.MOVABLEOBJECT_TELEPORT_TARGET_DEFAULT,
                                                                                  parameter.RUN * PreGlobal.MMO_MOVE_MOTION_THRESHOLD,
                                                                                  PreGlobal.MOVABLEOBJECT_BACKOFF_ATTACK_DEFAULT,
                                                                                  ( float )fullSkillData.attackData.moveFrame,
                                                                                  PreGlobal.MOVABLEOBJECT_BLINK_DEFAULT );
                    }
                }
            }
        }
        else
        {
            // With targets, remote or network-less objects snap to the reported pos and q1; the
            // local character keeps its own transform.
            if( networkObject == null || networkObject.IsMyCharacter() == false )
            {
                GetTransform().position   = pos;
                GetTransform().rotation   = q1;

                if( movableObject != null && targets != null )
                {
                    // The hit count default constant is used as a list index, and this count check
                    // keeps that index in range before rotating toward that target.
                    if( targets.Count > PreGlobal.ACTIONOBJECT_HITCOUNT_DEFAULT )
                    {

                        movableObject.SetRotateTarget( targets[ PreGlobal.ACTIONOBJECT_HITCOUNT_DEFAULT ].GetTransform().position,
                                                        PreGlobal.USE_ROTATE_SPEED_TRUE );
                    }
                }
            }
        }
        
        // The buff or debuff status effect plays only when the skill row passes the check.
        if( CheckAvailableStatusEffect( ref fullSkillData.skillData ) )
        {
            bool result = PlayStatusEffect( LogicState.BuffDebuff );
        }
         
        AddSkillEffect( ref fullSkillData.skillData, GameDB.Skills.FlagTarget.TargetOnly, PreGlobal.SKILL_EFFECT_ADD_DEFAULT );

        // delay starts at the default and is replaced only by the change-result branch further
        // down.
        var delay = PreGlobal.LOGIC_RECEIVEATTACK_INVOKE_DELAY_DEFAULT;
        // Click-hold skills get one untargeted RunDestroyProcess plus a moving-attack AI group.
        // Multi-target hits get one coroutine per target, and all other cases get one untargeted
        // coroutine.
        if( fullSkillData.skillData.CastType == PreGlobal.FLAG_SKILL_DATA_CASTTYPE_CLICK_HOLD )
        {
            Coroutine corou = StartCoroutine( "RunDestroyProcess", new RunDestroyProcessParam( PreGlobal.ACTIONINDEX_NONE, null, 
                                                                 actionIndex, ref fullSkillData, 
                                                                 HitType.Normal, null, null ) );
            CreateMovingAttackAI( ref fullSkillData );
        }
        else if( targets != null && targets.Count > 1 )
        {
            if( IsAvailableDoHitMat( ref fullSkillData.skillData ) )
            {
                SelectTargetObject( targets[ 0 ], PreGlobal.USE_ROTATE_TRUE );
            }

            // idx advances by the hit count default each pass and indexes hits, falling back to
            // Normal when hits has no entry there. Every coroutine also receives the first
            // target's GameObject.
            int idx = PreGlobal.ACTIONINDEX_NONE;
            for( int i = 0; i < targets.Count; ++i )
            {
                AbstractLogic targetLogic = targets[ i ];

                HitType hitType = hits.Count > idx ? hits[ idx ] : HitType.Normal;
                Coroutine corou = StartCoroutine( "RunDestroyProcess", new RunDestroyProcessParam( idx, targetLogic.gameObject, actionIndex, 
                                                                     ref fullSkillData, hitType, targets[ 0 ].gameObject, 
                                                                     null ) );
                idx += PreGlobal.ACTIONOBJECT_HITCOUNT_DEFAULT;
            }
            
            // The AfterReceiveAttack hook is reached only on the multi-target path.
            AfterReceiveAttack( actionIndex, targets );
        }
        else
        {
            Coroutine corou = StartCoroutine( "RunDestroyProcess", new RunDestroyProcessParam( PreGlobal.ACTIONINDEX_NONE, null, actionIndex, 
                                                                 ref fullSkillData, HitType.Normal, null, null ) );
        }


        // add time
        if( tmpResult == ActionObject.SetActionResult.Change &&
            fullSkillData.skillData.AttackRepeatCount <= PreGlobal.LOGIC_SKILL_ATTACK_REPEAT_COUNT_MIN )
        {
            // Only a Change result on a skill with no more than the minimum repeats overrides
            // delay. Duration 0.4 plus frame 0.1 gives 0.5 plus the time default when moving to
            // target; otherwise the repeat delay default is used.
            if( fullSkillData.attackData.moveToTarget == true )
            {
                delay = ( float )fullSkillData.attackData.moveDuration + 
                        ( float )fullSkillData.attackData.moveFrame;
                delay += PreGlobal.LOGIC_SKILL_ATTACKDATAFROM_TIME_DEFAULT;
            }
            else
            {           
                delay = PreGlobal.LOGIC_SKILL_ATTACK_REPEAT_DELAY_DEFAULT;
            }
        }
        
        // The repeat-count check is scheduled by name via Invoke only when delay exceeds the
        // threshold; otherwise nothing is scheduled here.
        if( delay > PreGlobal.LOGIC_TIME_THRESHOLD_DEFAULT )
        {    
            if(Logger.ENABLE_LOG)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG( "Call CheckAttackRepeatCount (DelayTime) - " + name + " - " + delay );
            }

            Invoke( PreGlobal.FUNCTION_NAME_LOGIC_CHECKATTACKREPEATCOUNT, delay );
        }        
    }

    
    /// <summary>
    /// 이동형 공격 수행.
    /// </summary>
    private void CreateMovingAttackAI( ref SFullSkillData fullSkillData )
    {
        // The outer CheckMovingSkillAttack group holds a RepeatMovingSkillAttack group. That group
        // holds a command carrying the skill data and a time transition, and only the outer group
        // is registered at the end.
        AIStateGroup statusSetGroup = new AIStateGroup( this, AIStateIndex.CheckMovingSkillAttack );

        AIStateGroup repeatSkillAttackGroup = new AIStateGroup( this, AIStateIndex.RepeatMovingSkillAttack );
        statusSetGroup.AddStateObject( repeatSkillAttackGroup );

        AIStateCommandCheckMovingSkillAttack commandCheckMovingSkillAttack  = new AIStateCommandCheckMovingSkillAttack( this, ref fullSkillData );
        repeatSkillAttackGroup.AddStateObject( commandCheckMovingSkillAttack );
        
        AIStateTransitionTime transitionTime = new AIStateTransitionTime( PreGlobal.AIStae_MOVINGATTACK_INTERVAL_MAX );
        // The transition's target is the repeat group itself, so the command is revisited after
        // each max moving-attack interval.
        transitionTime.AddStateObject( repeatSkillAttackGroup, PreGlobal.CALL_COMMANDMETHOD_TRUE, PreGlobal.CALL_COMMANDMETHOD_FALSE );
        repeatSkillAttackGroup.AddTransitionObject( transitionTime );

        AddAIStateGroup( statusSetGroup );
    }

    
    /// ReceiveAttack 로직이 전부 수행된 후 후처리용으로 사용함.
    protected virtual void AfterReceiveAttack( ActionIndex attackAction, List<AbstractLogic> targets )
    {
    }
    
    
    /// <summary>
    /// Reads overpowered from parameter; with no parameter it returns the false constant.
    /// </summary>
    public bool GetIsPlayOverPowerdSkillMotion()
    {
        if( parameter != null )
        {
            return parameter.overpowered;
        }
        
        return PreGlobal.IS_PLAY_SET_FALSE;
    }
    
    /// <summary>
    /// Sets only the isOverpowered field; GetIsPlayOverPowerdSkillMotion reads
    /// parameter.overpowered, not this field.
    /// </summary>
    public void _SetOverPower( bool overpowered )
    {
        isOverpowered = overpowered;
    }
    
}
