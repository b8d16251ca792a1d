/*
 * Handles a partner character's combat and control. Hits are resolved in BeAttacked, where the
 * server sends the damage over the network before it is applied locally. Target effects are
 * allowed or blocked by game mode and target type, and the current action and its targets are
 * chosen from input, skill targeting or the current attack target. SetBackupAI swaps in a stored
 * AI, or first shows selection markers. CheckSelection, polled every Update, waits for a click on
 * one of them and calls SetBackupAI again with the forced flag. The pending action and the
 * selection map are shared between these steps, and HideSelection clears both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PartnerLogic : CharacterLogic
{
	public override void BeAttacked(AbstractLogic attacker, ActionIndex attackAction, ref AbstractLogic.SFullSkillData fullSkillData, HitType hit)
	{
		// Only a non-client-only instance counts as the server; only the server sends damage over
		// the network and picks the damage UI type.
		bool isServer = MainManager.Instance.clientOnly == false;

		if(hit == HitType.Evasion)
		{
			// 스킬 회피
			DisplayDamage(DamageType.Evasion, damageUIDisplayer);
		}
		else
		{
			int damage = attacker.GetComponent<Parameter>().GetAtkMotionDmg(parameter, ref fullSkillData.skillData, hit);
			// Damage from the attacker's parameters is adjusted here, and the flag is true only
			// when the attack action is Skill_Dodging.
			int realDamage = GetRealDamage(damage, attacker, attackAction == ActionIndex.Skill_Dodging);
			bool refusedSendDamage = false;
			
			if(isServer)
			{
				int attackerID = attacker.GetComponent<NetworkObject>().networkID;
				// If the send reports a refusal, the damage is not applied locally on this
				// instance.
				refusedSendDamage = Network.Instance.SendComponentDamage(networkObject.classType, NUID.ConvertToHost(networkObject.networkID), transform.position, combatLogicType, NUID.ConvertToHost(attackerID), (int)attackAction, damage, realDamage, fullSkillData.skillData.ID);
			}

			if(refusedSendDamage == false)
			{
				DamageType damageType = DamageType.Standard;
				// On clients the type stays Standard.
				if(isServer) GetDamageUIType(attackAction, hit, out damageType, ref fullSkillData);
		
				ReceiveDamage(realDamage, damage, damageType, isServer, !exCombatState);
			}

			// Runs for every non-evasion hit, even when the local damage was skipped.
			OnBeenAttacked(attacker, attackAction, ref fullSkillData, hit, isServer);
		}
	}

	public override int CanGiveTargetEffect(NetworkObject target, int targetEffect)
	{
		// If the base check returns zero or less, the method returns 0.
		int canAdd = base.CanGiveTargetEffect(target, targetEffect);

		if(canAdd > 0)
		{
			if (IsGoodEffect(targetEffect))
			{
				if(target.classType == NetworkObject.ClassType.Player)
				{
					// Player targets are blocked in TeamDeathMatch and TerritoryBattle for both
					// good and bad effects, and allowed in other modes.
					return (MainManager.Instance.gameMode == GameMode.TeamDeathMatch || MainManager.Instance.gameMode == GameMode.TerritoryBattle) ? 0 : canAdd;
				}
				return canAdd;
			}
			else if(target.classType == NetworkObject.ClassType.Player)
			{
				return (MainManager.Instance.gameMode == GameMode.TeamDeathMatch || MainManager.Instance.gameMode == GameMode.TerritoryBattle) ? 0 : canAdd;
			}
			else if(target.classType == NetworkObject.ClassType.Monster)
			{
				MonsterLogic monsterLogic = target.GetLogic() as MonsterLogic;
				if(monsterLogic.CanBeAttacked()) return canAdd;
				return 0;
			}
			else
			{
				// Bad effects on targets that are neither player nor monster give -4; good effects
				// on such targets pass with canAdd.
				return -4;
			}
		}

		return 0;
	}

	protected override bool CanAddSkillEffect() { return true; }

	protected override ActionIndex getCurrentActionOnTarget(ref List<AbstractLogic> actionTargets)
	{
		ActionIndex actionIndex = ActionIndex.Skill_NormalAttack_0;
		// Without UI control the action stays Skill_NormalAttack_0; otherwise the action index
		// from input, when present, replaces it.
		object actionIndexFromInput = (inGameUIControl != null) ? inGameUIControl.GetActionIndex() : null;
		if(actionIndexFromInput != null)
			// 키입력에 의한 경우
			actionIndex = (ActionIndex)actionIndexFromInput;

		if(ActionObject.IsSkill(actionIndex))
		{
			if (actionTargets == null)
			{
				// The list is reused across calls, so a caller holding the returned list sees it
				// cleared on the next call.
				if(autoSkillTargetList == null) 
					autoSkillTargetList = new List<AbstractLogic>();
				else
					autoSkillTargetList.Clear();

				// skill
				int skill_Id = actionObject.GetSkillIndex(actionIndex);
				GameDB.Skills _skill_data;
				bool result = GetSkillData(skill_Id, out _skill_data);

				// logic
				if(inGameUIControl != null)
				{
					List<AbstractLogic> _logics = Network.Instance.GetTargetsForSkill(networkObject, _skill_data, attackTarget);

					if(_logics != null)
					{
						if(_logics.Count > 0)
							autoSkillTargetList.AddRange(_logics);
					}
				}

				// An empty result becomes null, so control falls through to the attack-target
				// fallback below.
				actionTargets = (autoSkillTargetList.Count > 0) ? autoSkillTargetList : null;
			}

			if (actionTargets != null)
			{
				Logger.Instance.DE_LOG("############## CanProcessAction skill targets : " + actionTargets.Count);
				return actionIndex;
			}
		}

		// 컴퓨터에 의해 자동으로 공격이 나가는 경우 : 이때 공격 대상은 현재 지정된 공격 대상
		if(attackTarget)
		{
			if (IsAttackableTarget(attackTarget))
			{
				if(actionTargets == null)
				{
					if (autoSkillTargetList == null)
						autoSkillTargetList = new List<AbstractLogic>();
					else
						autoSkillTargetList.Clear();

					autoSkillTargetList.Add(attackTarget);

					actionTargets = autoSkillTargetList;
				}
				return actionIndex;
			}
		}

		// With no UI control the action index is still returned, with null targets; with UI
		// control, None is returned.
		actionTargets = null;
		if(inGameUIControl == null) 
			return actionIndex;

		return ActionIndex.None;
	}

	// 기본 일반공격 연계 횟수에 따라 연계 시간 연장을 고려한다.
	public int GetNormalAttackRepeatCount()
	{
		// The Builder class always reports zero repeats.
		if(otherParameter.Class == CombatLogic.CharacterClass.Builder)
		{
			return 0;
		}
		
		return normalAttackRepeatCount;
	}
	
	public override void RestoreAI()
	{
		SetAI(partnerRootGroup);
	}

	// action이 호출될때 매번 호출된다.
	protected override void DoSkill(ActionIndex attackAction, List<AbstractLogic> targets, bool runCoolTime = false)
	{
		if(inGameUIControl != null)
		{
			// The partner cooldown starts only for skill actions that have targets or a forced
			// cooldown, and only when the owner is the local player's character.
			if(targets != null || runCoolTime == true) // 사용 영역이 있을 경우에만 보여준다.
			{
				if(ActionObject.IsSkill(attackAction))
				{
					if(ownerPlayerLogic != null)
					{
						if(ownerPlayerLogic.GetComponent<NetworkObject>().IsMyCharacter())
						{
							inGameUIControl.SkillManager.StartPartnerSkillCoolDown(this);
						}
					}
				}
			}
		}
	}

	// 백업된 AI를 스킬로 인해 교체하고 싶을때
	public void SetBackupAI(ActionIndex actionIndex, bool checkForceSelection = false)
	{
		Logger.Instance.DE_LOG("SetBackupAI : " + actionIndex + " to " + name);

		pendingSelectionAction = ActionIndex.None;

		// Drops any scheduled CheckSelection from an earlier ShowSelection.
		CancelInvoke("CheckSelection");
		BackupAIData backupAIData;
		if(backupAIDataMap.TryGetValue(actionIndex, out backupAIData))
		{
			// With a nonzero flag and no force, the action is stored and markers are shown. A
			// later click calls this method again with force set, which takes the else branch,
			// hides the markers and applies the AI.
			if (checkForceSelection == false && backupAIData.skillEffectFlagForSelection != 0)
			{
				pendingSelectionAction = actionIndex;
				ShowSelection(backupAIData.skillEffectFlagForSelection);
			}
			else
			{
				HideSelection();
				SetAI(backupAIData.ai);
			}
		}
		else
		{
			Logger.Instance.LOG_WARNING("BackupAIData not exist in dictionary : " + actionIndex + " to " + name);
		}
	}

	private void ShowSelection(int skillEffectFlagForSelection)
	{
		if(selectionTargets == null) selectionTargets = new Dictionary<GameObject, NetworkObject>();

		Logger.Instance.DE_LOG("ShowSelection:" + skillEffectFlagForSelection);

		// Range checking applies only in SinglePlay.
		bool checkRange = MainManager.Instance.gameMode == GameMode.SinglePlay;

		stageObject.HideAllSelectionGUIs();
		selectionTargets.Clear();

		List<NetworkObject> networkObjs = Network.Instance.GetNearObjects(ownerPlayerLogic.transform.position, GAMEDB_RANGE_INFINITY, ComponentType.None, checkRange);

		if(networkObjs != null)
		{
			int selectionGUIIndex = 0;
			foreach(var networkObj in networkObjs)
			{
				// When the flag includes TAMING, objects with the dummy taming probability or that
				// cannot be attacked get no marker.
				if((skillEffectFlagForSelection & (int)COMBAT_TYPE.TAMING) != 0)
				{
					if(networkObj.GetLogic().GetParameter().Taming_Prob == CommonConst.TAMING_PROB_DUMMY || networkObj.GetLogic().CanBeAttacked() == false)
						continue;
				}

				GameObject selectionGUI = stageObject.ShowSelectionGUI(ref selectionGUIIndex, networkObj);	// 상대방 오브젝트 위
				// Each marker object maps to its network object, so a raycast hit can be turned
				// back into a target.
				selectionTargets[selectionGUI.gameObject] = networkObj;
			}
		}

		// Runs one extra check after 0.1 seconds, alongside the check made every Update.
		Invoke("CheckSelection", 0.1f);
	}

	// 설정한 패턴이 관련된 타겟을 선택했는지 체크한다.
	private void CheckSelection()
	{
		if(selectionTargets != null)
		{
			if(selectionTargets.Count > 0)
			{
				if(Input.GetMouseButtonDown(0))
				{
					// Only colliders on the Selection layer within 50 units can be hit.
					int layerMask = 1 << LayerMask.NameToLayer("Selection");	// 타겟 리스트만 검출되도록 충돌 채크

					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit raycastHit;

					if(Physics.Raycast(ray, out raycastHit, 50, layerMask))
					{
						NetworkObject networkObject;

						if(selectionTargets.TryGetValue(raycastHit.collider.gameObject, out networkObject))
						{
							if(pendingSelectionAction != ActionIndex.None)
							{
								AbstractSingleton<Sound>.Instance.PlayTouchSound();
								// Force is true here, so the stored AI is applied instead of
								// showing the selection again.
								SetBackupAI(pendingSelectionAction, true);
							}
						}
						else
						{
							Logger.Instance.LOG_WARNING("There's a no finding object : " + name + ":" + raycastHit.collider.name);
						}
					}

				}
			}
		}
	}

	private void HideSelection()
	{
		pendingSelectionAction = ActionIndex.None;
		stageObject.HideAllSelectionGUIs();
		if(selectionTargets != null)
		{
			selectionTargets.Clear();
		}
	}

	protected override void Update()
	{
		base.Update();

		CheckSelection();
	}

	private void ShowFailedChat()
	{
		if(failedChatTexts != null)
		{
			if(failedChatTexts.Count > failedChatIndex)
			{
				// The post-increment shows each text once, in order; once the list runs out,
				// nothing more is shown.
				string desc = failedChatTexts[failedChatIndex++];
				
				if (!string.IsNullOrEmpty(desc))
				{
					GameObject instancedPref = ShowSpeechBubble(desc);
				}
			}
		}
	}

	private void GoToStartPoint()
	{
		Vector3 worldPos = stageObject.currentInfo.transform.position;
		Vector3 targetPos = GetPatrolPoint(worldPos);
		
		// Disappear is scheduled only while the object is active in the hierarchy.
		if (gameObject.activeInHierarchy)	//▶ 리타이어 처리로 인해 생긴 코드 삽입.
			Invoke ("Disappear", DISAPPEAR_DELAY_2);
	}
	
	private void Disappear() 
	{
		StartCoroutine (DisappearBody ());
	}
	
	IEnumerator DisappearBody() 
	{
		// Shows the localized message filled with gorillageName, then the coroutine waits two
		// seconds.
		inGameUIControl.ShowMessageBox(string.Format (GameDB.GetLocalizedString ("Match_Gorilla"), gorillageName));
		
		yield return new WaitForSeconds (2.0f); 
	}
}
