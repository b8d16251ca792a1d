/*
 * Runs a single-player arena battle against a computer-controlled rival. StartGame builds the
 * rival's profile from the chosen PvP target, or else from a generated profile of the local
 * player's class that takes the local player's level, skills, inventory size, items and fusion
 * values. It then places the rival at the show position, registers it with the network and
 * switches on its auto attack after a delay. EndGame stores the outcome in bWin, shows the result
 * popup and music, and schedules SendFinishPacketInvoke, which reports that outcome. The server
 * reply then opens the result screen on success or returns to the lobby.
 */
using UnityEngine;

//싱글 PVP 전투 처리하는 스테이지.
public class SinglePVPStageObject : ScenarioStage
{
	//준비된 상태 정보.
	private Player myPlayerInfo;
	
	//상대 플레이어.
	private AbstractLogic opponentPlayer;
	
	/// <summary>
	/// Written by EndGame and read later by the delayed SendFinishPacketInvoke, so the report
	/// carries the outcome of the battle that just ended.
	/// </summary>
	private bool bWin;
	
	public override string GetBGMFileName()
	{
		return CONSTANTS.BGM_DUNGEON_UNLIMITED;
	}
	
	/// <summary>
	/// Each of these overrides returns true and does nothing else.
	/// </summary>
	public override bool ChangeLeftMyEquipPet()
	{
		return true;
	}

	public override bool ChangeRightMyEquipPet()
	{
		return true;
	}

	public override bool ChangeLeftPlayerEquipPet()
	{
		return true;
	}

	public override bool ChangeRightPlayerEquipPet()
	{
		return true;
	}
	
	public override bool SummonMyEquipPet()
	{
		return true;
	}

	public override bool SummonPlayerEquipPet()
	{
		return true;
	}

	public override bool SkillAttackOnOff()
	{
		return true;
	}

	public override bool StartStage()
	{
		return true;
	}
	
	public override void StartGame()
	{
		//내 플레이어의 위치 업데이트.
		Network.Instance.SetMyPlayerIn(MainManager.Instance.stageObject.GetMyPlayer().GetNetworkObject());
		
		GameObject playerShowPos = GameObject.Find(CONSTANTS.STR_PLAYER_SHOW_POS);
		
		// This local shadows the field of the same name, so the lines below use the this. prefix
		// to write the field, which ends up holding the rival's profile.
		Player myPlayerInfo = Network.Instance.GetMyInfo();
		
		if (MainManager.Instance.PvPTarget == null)
		{
			this.myPlayerInfo = MainManager.GetAnyPlayerInfo(
				myPlayerInfo.byClass, 
				0,	//낮은 레벨, 높은 레벨
				0,	//플레이어 레벨
				CONSTANTS.PVP_DEFAULT_SPAWN,
				false,
				null
			);
			// A new stage id keeps the spawned copy apart from the local player, so both can be
			// registered as network objects without clashing.
			this.myPlayerInfo.uuid = MainManager.Instance.stageObject.GetNewNetworkID();
			// The generated profile only supplies class-based defaults. These assignments give the
			// rival the local player's level and build, so both sides are evenly matched.
			this.myPlayerInfo.level = myPlayerInfo.level;	//레벨 바꾼다.
			this.myPlayerInfo.skillIDs = myPlayerInfo.skillIDs;
			this.myPlayerInfo.invensize = myPlayerInfo.invensize;
			this.myPlayerInfo.items = myPlayerInfo.items;
			this.myPlayerInfo.fusion_id = myPlayerInfo.fusion_id;
			this.myPlayerInfo.fusion_exp = myPlayerInfo.fusion_exp;
		}
		else
		{
			// A chosen rival is used as given, but it still takes a new stage id.
			this.myPlayerInfo = MainManager.Instance.PvPTarget;
			this.myPlayerInfo.uuid = MainManager.Instance.stageObject.GetNewNetworkID();
		}

		GameObject player = MainManager.CreateOtherPlayer( this.myPlayerInfo, false, false, false, false );
		player.transform.position = playerShowPos.transform.position;
		player.transform.rotation = playerShowPos.transform.rotation;
		opponentPlayer = player.GetComponent<AbstractLogic>();
		// The rival's network state starts with CONSTANTS.MAX_BATTLE_HP.
		opponentPlayer.SetNetworkState( 0, CONSTANTS.MAX_BATTLE_HP );
		// Attack crystals are switched off on both sides, not only on the rival.
		opponentPlayer.bUseAttackCrystal = false;
		MainManager.Instance.stageObject.GetMyPlayer().bUseAttackCrystal = false;
		
		// The rival is registered before its AI starts, so it is a known stage object once it
		// begins attacking.
		Network.Instance.RegisterStageObject(opponentPlayer.GetNetworkObject());
		
		// Invoke looks up the method by its string name, so renaming RunAIInvoke would silently
		// stop the rival from ever attacking.
		Invoke( "RunAIInvoke", CONSTANTS.SK_COMBO_WAIT_TIME );
		
		// The rival takes the RIGHT team colour and the local player takes the LEFT one.
		opponentPlayer.SetOverlapEffect( true, (Color)( AbstractSingleton<GameDB>.Instance.GetOtherData().PVPColorList[ ( int )TEAM_INDEX.RIGHT ] ), CONSTANTS.BATTLE_START_NETWORK_SET_WAIT_TIME );
		MainManager.Instance.stageObject.GetMyPlayer().SetOverlapEffect( true, (Color)( AbstractSingleton<GameDB>.Instance.GetOtherData().PVPColorList[ ( int )TEAM_INDEX.LEFT ] ), CONSTANTS.BATTLE_START_NETWORK_SET_WAIT_TIME );
	}
	
	public override bool EndGame(bool bWin)
	{
		this.bWin = bWin;
		
		CameraSmoothRotate cameraScript = MainManager.Instance.stageObject.GetGameCamera().GetComponent<CameraSmoothRotate>();
		cameraScript.CloseUpToTarget(false);
		
		// The lookup uses the rival profile's uuiddb, and the result is sent to tracking in both
		// branches.
		int opponentUuidDB = Network.Instance.FindArenaOpponent(myPlayerInfo.uuiddb);
		
		// On a win the result action plays on the local player; on a loss it plays on the rival.
		if(bWin)
		{
			MainManager.Instance.gameUI.propMessagePopupManager.ShowPropPopup( InGameUIControl.PROP_TYPE.ARENA_RESULT, CONSTANTS.STR_ARENABATTLE_END_WIN,
				string.Empty,
				CONSTANTS.TEXT_ARENABATTLE_FINISH_CLOSE_TIMER_NOR, CONSTANTS.TEXT_ARENABATTLE_FINISH_CLOSE_TIMER_NOR,
				CONSTANTS.TEXT_ARENABATTLE_FINISH_CLOSE_TIMER_NOR, false, 0 );

			AbstractSingleton<Sound>.Instance.PlayBGM(CONSTANTS.SOUND_RESULT_WIN, 0f, false, false, false);

			//UpSight 이벤트 전송
			UpsightControl.TrackPvPWin( opponentUuidDB );

			//승리팩업 결투로그 작성
			MainManager.Instance.stageObject.GetMyPlayer().GetActionObject().SetAction(ActionIndex.PVP_RESULT, false, false, 0f, false, 0f, null, 0f, 0f, 0, null, 0f);
		}
		else
		{
			MainManager.Instance.gameUI.propMessagePopupManager.ShowPropPopup( InGameUIControl.PROP_TYPE.ARENA_RESULT, CONSTANTS.STR_ARENABATTLE_END_FAIL,
				string.Empty,
				CONSTANTS.TEXT_ARENABATTLE_FINISH_CLOSE_TIMER_NOR, CONSTANTS.TEXT_ARENABATTLE_FINISH_CLOSE_TIMER_NOR,
				CONSTANTS.TEXT_ARENABATTLE_FINISH_CLOSE_TIMER_NOR, false, 0 );

			AbstractSingleton<Sound>.Instance.PlayBGM(CONSTANTS.SOUND_RESULT_LOSE, 0f, false, false, false);
		
			//UpSight 이벤트 전송
			UpsightControl.TrackPvPLose( opponentUuidDB );
			//패배팝업 결투로그 작성
			opponentPlayer.GetActionObject().SetAction(ActionIndex.PVP_RESULT, false, false, 0f, false, 0f, null, 0f, 0f, 0, null, 0f);
		}

		// The finish report is delayed so the result popup and music can play first.
		Invoke( "SendFinishPacketInvoke", CONSTANTS.STAGE_CLEAR_END_WARNING_WAIT_TIME );
		
		return true;
	}

	void RunAIInvoke()
	{
		opponentPlayer.SetAutoAttack(true);
	}

	void SendFinishPacketInvoke()
	{
		//아레나 결과 보내기.
		int battleResult;
		if(bWin)
		{
			battleResult = (int)CONSTANTS.ARENA_BATTLE_RESULT_WIN;
		}
		else
		{
			battleResult = (int)CONSTANTS.ARENA_BATTLE_RESULT_LOSE;
		}
		
		
		// The callback is found by name on this gameObject, so SendArenaFinishCallback must keep
		// that exact name.
		Network.Instance.SendArenaFinish((byte)battleResult, new CallbackHandler(gameObject, "SendArenaFinishCallback", false));
	}
	
	void SendArenaFinishCallback(object data)
	{
		ArenaBattleFinishCommand.ArenaBattleFinishCommandResult result = (ArenaBattleFinishCommand.ArenaBattleFinishCommandResult)data;
		
		// Any result other than success skips the result screen and goes straight to the lobby.
		if(result.result == CONSTANTS.NETWORK_PROTOCOL_SUCCESS)
		{
			MainManager.Instance.gameUI.ShowArenaBattleResultGUI(result);
		}
		else
		{
			GoToLobbyInvoke();
		}
	}
	
	void GoToLobbyInvoke()
	{
		// The previous stage difficulty is restored before the lobby loads.
		RestoreHardLevel();
		MainManager.Instance.LoadLobbyScene( false );
	}
	
	void RestoreHardLevel()
	{
		MainManager.Instance.stageHardLevel = MainManager.Instance.prevStageHardLevel;
	}
}
