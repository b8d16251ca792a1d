/*
 * Builds two partner AI state graphs from state groups, commands and timed or conditional
 * transitions. The revival branch hangs off a group the caller supplies: it chases a revive
 * target, snaps to it, revives it, then retreats, and all these steps share the "ReviveTarget"
 * variable. The retreat branch chases the owner, forces an attack on the owner once in range,
 * shows a chat balloon and restores the AI, and is stored in backupAIDataMap under the skill's
 * action index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 파트너로직
/// - 아군
/// - NPC 플레이어인 경우도 이 로직으로 진행
/// </summary>
public partial class PartnerLogic : CharacterLogic
{
    /// <summary>
    /// _skill.ID is the only member read here; _movingTime and _oldAnimation_Run are passed
    /// unchanged to the revive command.
    /// </summary>
    void CreateAI_Chase_WithRevival(AIStateGroup _CurrentAIGroup, ref GameDB.Skills _skill, float _movingTime, int _oldAnimation_Run)
    {
        ActionIndex actionIndex = CheckAction(_skill.ID);
        Logger.Instance.DE_LOG("CreateAI_Chase_WithRevival ActionIndex : " + actionIndex + " Character : " + gameObject.name);

        AIStateGroup stateCheckRevival = new AIStateGroup(this, "CheckRevival");
        {
            //(TransitionCheck)부활대상이 있는지 체크
            AIStateTransitionCheckRevival transitionPlayer = new AIStateTransitionCheckRevival(ownerPlayerLogic, 10.0f);
            // When this check passes with the owner and 10.0f, the caller's group moves into
            // stateCheckRevival.
            transitionPlayer.Init(stateCheckRevival, false, 0);
            _CurrentAIGroup.AddTransition(transitionPlayer);
        }
        //부활대상이면
        {
            // Leads back to the caller's group based on the "ReviveTarget" variable, which the
            // enter command below fills in.
            AIStateTransitionCheckVariable changeState = new AIStateTransitionCheckVariable("ReviveTarget", false, false);
            changeState.Init(_CurrentAIGroup, false, 0);
            stateCheckRevival.AddTransition(changeState);
        }
        
        // Runs on entering the group, so "ReviveTarget" is set before stateChase reads it.
        stateCheckRevival.AddEnterCommand(new AIStateCommandSetReviveTarget(this, ownerPlayerLogic, "ReviveTarget"));

        //타겟 좌표로 이동
        AIStateChaseTarget stateChase = new AIStateChaseTarget(this, "StartChaseTarget", "ReviveTarget", 1.0f, false, AIStateChaseTarget.ChaseType.NearRange);
        // Only the chase is added as a child; the teleport, revive and chase-end groups are
        // reached only through the transitions chained below.
        stateCheckRevival.AddState(stateChase);

        //타겟 도착해서 하는 행동
        AIStateGroup stateTeleport = new AIStateGroup(this, "CheckTeleport");
        {
            //(Action)부활대상의 위치로 이동
            stateTeleport.AddCommand(new AIStateCommandRevivalPosition(this, "ReviveTarget"));
            stateTeleport.AddCommand(new AIStateCommandLookAt(this, "ReviveTarget", AIStateCommandLookAt.LookAtMode.Target));
            stateTeleport.AddCommand(new AIStateCommandAction(this, AICharacterLogic.ACTION_SKILLCANCEL, false));
            stateTeleport.AddCommand(new AIStateCommandShowCommonEffect(this, "ReviveTarget", "Target"));
        }

        AIStateGroup stateReviveStart = new AIStateGroup(this, "TryReviveTarget");
        {
            //(Action)부활대상 되살림
            stateReviveStart.AddCommand(new AIStateCommandReviveTarget(this, "ReviveTarget", _movingTime, _oldAnimation_Run));
        }

        AIStateGroup stateChaseEnd = new AIStateGroup(this, "CheckChaseEnd");
        {
            //(Action)따라갈 대상이 사라지면, 따라가는 중지 조건을 초기화
            stateChaseEnd.AddCommand(new AIStateCommandRetreatPartner(this));
            // Clearing "ReviveTarget" after the retreat means the next revival check starts
            // without the old target.
            stateChaseEnd.AddCommand(new AIStateCommandResetVariable(this, "ReviveTarget", false));
        }

        //타겟 도착 체크
        AIStateTransitionCheckMoved transitionCheckMove = new AIStateTransitionCheckMoved();
        transitionCheckMove.Init(stateTeleport, false, 0);
        stateChase.AddTransition(transitionCheckMove);

        
        // Timers chain 0.1 s in stateTeleport and then 0.3 s in stateReviveStart, so the chase end
        // runs about 0.4 s after arrival.
        AIStateTransitionTime transitionTime = new AIStateTransitionTime(0.1f);
        {
            //부활 대상 되살림
            transitionTime.Init(stateReviveStart, false, 0);
        }
        stateTeleport.AddTransition(transitionTime);

        
        AIStateTransitionTime transitionChaseEnd = new AIStateTransitionTime(0.3f);
        {
            transitionChaseEnd.Init(stateChaseEnd, false, 0);
        }
        stateReviveStart.AddTransition(transitionChaseEnd);
        
        // Each build replaces failedChatTexts with a new list of two GameDB texts.
        failedChatTexts = new List<string>();
        failedChatTexts.Add(GameDB.Instance.GetText(1015039));
        failedChatTexts.Add(GameDB.Instance.GetText(1015040));
    }
    /// <summary>
    /// Here actionIndex drives the enemy check, the forced skill and the backup map key.
    /// </summary>
    void CreateAI_RetreatToOwner(ref GameDB.Skills _skill)
    {
        ActionIndex actionIndex = CheckAction(_skill.ID);
        Logger.Instance.DE_LOG("CreateAI_RetreatToOwner ActionIndex : " + actionIndex + " Character : " + gameObject.name);


        // Visual scripting
        //여기에 첫 시작 상태를 넣는다.
        AIStateGroup stateTraceStart = new AIStateGroup(this, "TraceStart");
        {
            AIStateGroup statePartnerChase = new AIStateGroup(this, "Rest");
            {
                statePartnerChase.AddCommand(new AIStateCommandSkillCoolDown(this));
            }

            // Target of the enemy-attack check: it restores the AI and cancels the cooldown
            // started in "Rest".
            AIStateGroup stateDestroy = new AIStateGroup(this, "Destroy");
            {
                //(Action)AI 를 초기화
                stateDestroy.AddEnterCommand(new AIStateCommandRestoreAI(this));
                stateDestroy.AddEnterCommand(new AIStateCommandCancelSkillCoolDown(this));
            }
            stateTraceStart.AddState(statePartnerChase);

            // Created before stateAttackPartner because that group's enter command must refer to
            // this same transition object.
            AIStateTransitionCheckAttackEnemy transitionCheckEnemyAttack = new AIStateTransitionCheckAttackEnemy(ownerPlayerLogic, 0.5f, 0.5f, actionIndex, true, 60.0f);
            transitionCheckEnemyAttack.Init(stateDestroy, false, 0);
            statePartnerChase.AddTransition(transitionCheckEnemyAttack);

            //오너 캐릭 추적
            AIStateChaseTarget chase = new AIStateChaseTarget(this, "OwnerChase", AIStateChaseTarget.ChaseType.NearRange, _skill.AR * 0.8f);
            // Stops at 80% of the skill range, so AR 10 gives 8, below the AR of 10 given to the
            // distance transitions below.
            statePartnerChase.AddState(chase);

            AIStateGroup stateAttackPartner = new AIStateGroup(this, "Attack");
            {
                //(Action)파트너 타게팅 설정
                stateAttackPartner.AddEnterCommand(new AIStateCommandSetAttackTarget(this, ownerPlayerLogic.GetComponent<NetworkObject>(), true, AIStateCommandSetAttackTarget.TargetType.Owner, null));

                //(Action) 지정 스킬로 변경!
                stateAttackPartner.AddEnterCommand(new AIStateCommandSetSkill(this, actionIndex));

                // Switches off the enemy-attack check once the forced attack starts, so the
                // partner is not sent to stateDestroy in the middle of it.
                stateAttackPartner.AddEnterCommand(new AIStateCommandDeactivateCondition(this, transitionCheckEnemyAttack));

                //(State) 파트너 공격 , 강제변경
                AIStateAttack partnerAttackDist = new AIStateAttack(this, "AttackDist", true, true);
                stateAttackPartner.AddState(partnerAttackDist);

            }

            string[] voiceList = new string[3];
            voiceList[0] = GameDB.Instance.GetText(1015041);
            voiceList[1] = GameDB.Instance.GetText(1015042);
            voiceList[2] = GameDB.Instance.GetText(1015043);

            // Shares the name "RestoreOwnerAI" with the next group; the 0.3 s transition below
            // links the two.
            AIStateGroup stateSetOwner = new AIStateGroup(this, "RestoreOwnerAI");
            {                                 
                stateSetOwner.AddCommand(new AIStateCommandAction(this, AICharacterLogic.ACTION_SKILLCANCEL, false));
                stateSetOwner.AddCommand(new AIStateCommandShowChatBalloon(this, voiceList));
            }

            AIStateGroup stateRestoreOwnerAI = new AIStateGroup(this, "RestoreOwnerAI");
            {
                //(Action)Owner의 AI를 복원시킨다
                stateRestoreOwnerAI.AddCommand(new AIStateCommandRestoreAI(this));

            }

            //순간이동 거리 체크
            AIStateTransitionDistance transitionChaseTargetDistance = new AIStateTransitionDistance(_skill.AR, false, 60.0f, ownerPlayerLogic);
            // Both distance checks use AR, 60.0f and the owner and differ only in the boolean; one
            // enters the attack and the other re-enters the chase.
            transitionChaseTargetDistance.Init(stateAttackPartner, false, 0);
            chase.AddTransition(transitionChaseTargetDistance);

            AIStateTransitionDistance transitionChaseTargetDistance1 = new AIStateTransitionDistance(_skill.AR, true, 60.0f, ownerPlayerLogic);
            transitionChaseTargetDistance1.Init(chase, false, 0);
            chase.AddTransition(transitionChaseTargetDistance1);

            //대기 시간 체크
            AIStateTransitionTime transitionTime = new AIStateTransitionTime(0.2f);
            {
                // Once the attack begins, the chat balloon comes after 0.2 s and the AI restore
                // 0.3 s after that.
                transitionTime.Init(stateSetOwner, false, 0);
            }
            stateAttackPartner.AddTransition(transitionTime);

            AIStateTransitionTime transitionTimeInDestroy = new AIStateTransitionTime(0.3f);
            {
                transitionTimeInDestroy.Init(stateRestoreOwnerAI, false, 0);
            }
            stateSetOwner.AddTransition(transitionTimeInDestroy);
        }        

                

        // Indexer assignment replaces any earlier backup for this action index instead of adding
        // another entry.
        backupAIDataMap[actionIndex] = new BackupAIData(stateTraceStart, 0);

        CreateAIGenericSkill(ref _skill, actionIndex, 0);
    }
}
