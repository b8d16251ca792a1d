/*
 * Stages a monster's entrance and builds its AI state graphs. InvokeAppear plays an entrance sound
 * chosen by boss rank and then starts one of three paths. With a cut-scene controller, the monster
 * appears at once and PrepareCutScene runs when the controller's scene calls back. For a boss
 * outside a running cut scene, the player is halted and the camera closes up, then timed Invoke
 * calls run PrepareCutScene, AppearCutScene and CloseCutScene. Otherwise the monster simply fades
 * in. The last two methods link AIStateGroup nodes through distance and time transitions into
 * default behaviour graphs.
 */
using UnityEngine;

public partial class MonsterLogic : AbstractLogic {
	// 등장 연출
	void InvokeAppear()
	{
		// Set once any entrance sound has played, so the named-monster sound below is used only as
		// a fallback.
		bool doBreak = false;

		if (IsBossMonster())
		{
			if (mobData.isBossmob == 2)
			{
				AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_BOSS4_APPEAR, 0, 0);
				doBreak = true;
			}
			else if (mobData.isBossmob == 3)
			{
				AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_BOSS5_APPEAR, 0, 0);
				doBreak = true;
			}
			else if (mobData.isBossmob == 4)
			{
				AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_BOSS6_APPEAR, 0, 0);
				doBreak = true;
			}
		}
		else
		{
			// Every non-boss monster plays this sound and sets the flag. The named check below can
			// therefore only be reached by a boss whose isBossmob is not 2, 3 or 4.
			AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_VICE_BOSS_APPEARED, 0, 0);
			doBreak = true;
		}

		if (!doBreak)
		{
			if (IsNamedMonster())
			{
				AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_BOSS_APPEAR, 0, 0);
				doBreak = true;
			}
		}
		
		if (cutSceneController != null)
		{
			gameObject.SetActive(true);
			SetAppear("Appear", ApperaType.Fade, ActionIndex.R001);

			// Monsters with this AI_ID skip the camera's post-scene rotation.
			if (mobData.AI_ID != 800012)
			{
				Camera gameCamera = stageObject.GetGameCamera();
				CameraSmoothRotate camera = gameCamera.GetComponent<CameraSmoothRotate>();
				if (camera != null)
				{
					camera.RotateAfterCutEnd(true, this);
				}
			}
			// PrepareCutScene is not called here; it runs through this callback when the
			// controller's scene reaches it.
			cutSceneController.PlayLookNPCScene(new CallbackHandler(gameObject, "PrepareCutScene", true));
		}
		else
		{
			if (IsBossMonster())
			{
				// If a cut scene is already running, the boss falls through and fades in
				// immediately like any other monster.
				if (!stageObject.IsNowCutScene())
				{
					stageObject.NowCutScene(true);

					AbstractLogic player = stageObject.GetMyPlayer();
					player.Stop();
					player.Move(false, ActionIndex.N001, false);
					player.InvokeMessage("Idle", 0f);
					
					Camera gameCamera = stageObject.GetGameCamera();
					CameraSmoothRotate camera = gameCamera.GetComponent<CameraSmoothRotate>();
					if (camera != null)
					{
						// The close-up angle is the boss root's yaw plus 90 degrees, so a yaw of
						// 180 frames the boss from 270.
						camera.CloseUpToBoss(true, gameObject, GetRootObject().eulerAngles.y+90);
					}					
					
					inGameUIControl.ShowModelCharacterName("", "");
					// The return below skips the SetActive and SetAppear calls further down. The
					// boss stays hidden until AppearCutScene runs, about one second later after
					// the two 0.5 s delays.
					Invoke("PrepareCutScene", 0.5f);
					ClearRuningState(true);
					return;
				}
			}
			gameObject.SetActive(true);
			SetAppear("Appear", ApperaType.Fade, ActionIndex.R001);
		}

		ClearRuningState(true);
	}

	void BossCutSceneClosed()
	{
		// 카메라 흔들림 등의 카메라 주인 재설정
		CameraDependency(this);
		RefreshHPBar();
	}
	void PrepareCutScene()
	{
		inGameUIControl.ShowModelCharacterName(mobName, inGameUIControl.currentActiveTribeIcon);
		Invoke("AppearCutScene", 0.5f);
	}

	void AppearCutScene()
	{
		gameObject.SetActive(true);
		SetAppear("Appear", ApperaType.Fade, ActionIndex.R001);

		actionObject.PlayAction(ActionIndex.R001);
		float du = actionObject.GetActionTotalTime(ActionIndex.R001);
		// The scene closes one second after the appear action ends. A 2.5 s R001 action closes it
		// at 3.5 s.
		Invoke("CloseCutScene", du+1f);
	}

	void CloseCutScene()
	{
		Camera camera = stageObject.GetGameCamera();
		CameraSmoothRotate rotateControl = camera.GetComponent<CameraSmoothRotate>();
		if (rotateControl != null)
		{
			rotateControl.CloseUpToBoss(false);

			// The camera height is set only after the close-up is released and only when the stage
			// reports a boss monster.
			if (stageObject.IsBossMonster())
			{
				rotateControl.height = 80;
			}
		}

		AbstractLogic player = stageObject.GetMyPlayer();
		player.InvokeMessage("Idle", 0f);
		// Clearing the cut-scene flag lets a later boss entrance start its own close-up path
		// again.
		stageObject.NowCutScene(false);

		// 카메라 흔들림 등의 카메라 주인 재설정
		CameraDependency(this);
		RefreshHPBar();
	}

	void ActivateAI()
	{
		SetAIStateMachine(rootStateGroup);
	}

	// 평상시 상태 플래그 생성 AI
	void AIstateMakeSetDefault()
	{
		// 최상위 그룹.
		AIStateGroup stateRoot = new AIStateGroup(this, "Monster_Root");

		AIStateGroup stateGroupIdle = new AIStateGroup(this, "Idle_State");

		AIStateGroup stateGroupIdleWhenSuddenAttack = new AIStateGroup(this, "IdleWhenSuddenAttack");
		
		stateRoot.MakeLinkState(stateGroupIdle);

		AIStateTransitionDistance distanceTransition = new AIStateTransitionDistance(AIStateTransitionDistance.DistanceType.WITHIN, sightVal, false, 1.0f, false);
		// While idle, any target within sightVal switches the monster to the sudden-attack group.
		distanceTransition.AddLinkStateAndCheckWhether( stateGroupIdleWhenSuddenAttack, false, 0f);

		stateGroupIdle.MakeLinkStateAsDynamicInstanceAndTransition(distanceTransition);

		// 갑자기 공격 상테일 때는 평상시.
		stateGroupIdleWhenSuddenAttack.AddAIState(new AIStateCommandSuddenAttack(this));

		AddNextDefaultStateGroup(stateRoot);
	}
	
	// 평상시 상태 플래그 생성 AI
	void AIstateMakeSetDefault2()
	{
		// 최상위 그룹.
		monsterRootGroup = new AIStateGroup(this, "Monster_Root");
		
		// 부가적으로 AI 반응을 비활성화 하는 상태머신.
		AIStateActive activeState = new AIStateActive(this, "ActiveState", false);
		
		// 최초에 AI를 활성화하는 상태머신.
		AIStateGroup initActiveStateGroup = new AIStateGroup(this, "CommandActivate");
		// Entered whenever the outer distance transition fires; the recovery transition below
		// leads back to activeState.
		initActiveStateGroup.AddAIState( new AIStateCommandAIActivate(this, false) );

		// 처음에 초기화된 AI 활성화 상태를 벗어나 기존의 AI로 돌아가게함.
		monsterRootGroup.MakeLinkState(activeState);

		// AI를 활성화시키는 상태로 돌아가기 위한 전이 조건.
		AIStateTransitionDistance recoveryAIActivation = new AIStateTransitionDistance(
			AIStateTransitionDistance.DistanceType.WITHIN,
			30f, // 안쓰는 값.
			true, 1f, false);
		recoveryAIActivation.AddLinkStateAndCheckWhether(activeState, false);
		initActiveStateGroup.MakeLinkStateAsDynamicInstanceAndTransition( recoveryAIActivation );

		// 최초 AI 활성화 상태로 들어가기 위한 전이조건.
		AIStateTransitionDistance distanceTransition = new AIStateTransitionDistance(
			AIStateTransitionDistance.DistanceType.WITHIN,
			30f, // 안쓰는 값.
			false, 30f, false);

		distanceTransition.AddLinkStateAndCheckWhether(initActiveStateGroup, false);
		
		// 이전의 상태가 이 상태로 들어오게하려면 상태머신이 AI작동을 끄게함.
		activeState.MakeLinkStateAsDynamicInstanceAndTransition( distanceTransition );

		AIStateGroup idleWaitStateGroup = new AIStateGroup(this, "Idle_Wait");
		initActiveStateGroup.MakeLinkState(idleWaitStateGroup);
		
		AIStateGroup aiWakeUpStateGroup = new AIStateGroup(this, "WakeUp");
		
		// Kept in a field rather than a local. It receives the AS value and the game-wide initial
		// attack time from GameDB.
		resetInitAttackTimeCommand = new AIStateCommandResetAttackTime(this, AS, (float)AbstractSingleton<GameDB>.Instance.GetOtherData().monsterInitAttackTime);

		aiWakeUpStateGroup.AddAIState(resetInitAttackTimeCommand);

		// 시작 상태.
		AIStateIdle nextStartStateGroup = new AIStateIdle(this, "Idle", false, ActionIndex.R001, false);

		// AS로 전환됐을때.
		AIStateAttack nextCombatStateGroup = new AIStateAttack(this, "CombatState", false, false);

		idleWaitStateGroup.MakeLinkState(aiWakeUpStateGroup);

		// 쉬다가 깨어남.
		AIStateTransitionTime SleepTime = new AIStateTransitionTime(10f);
		SleepTime.AddLinkStateAndCheckWhether(nextStartStateGroup);
		aiWakeUpStateGroup.MakeLinkStateAsDynamicInstanceAndTransition(SleepTime);
		
		// 전투대기 쉬었다가 공격.
		AIStateTransitionTime combatDelayTime = new AIStateTransitionTime(0.5f);
		combatDelayTime.AddLinkStateAndCheckWhether(nextCombatStateGroup);
		nextStartStateGroup.MakeLinkStateAsDynamicInstanceAndTransition(combatDelayTime);
		
		// 전투 종료후 딜레이 태움.
		afterAttackDelayTransition = new AIStateTransitionTime(AS);
		afterAttackDelayTransition.AddLinkStateAndCheckWhether(nextStartStateGroup, false);
		nextCombatStateGroup.MakeLinkStateAsDynamicInstanceAndTransition(afterAttackDelayTransition);
	}
}
