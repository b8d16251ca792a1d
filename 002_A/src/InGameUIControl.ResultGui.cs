/*
 * Drives the in-game touch pad and the end-of-stage result flow. CheckTouchPad is called once per
 * touch index: it maps the touch into a centred 480-unit coordinate space, then either opens the
 * pad, forwards drags to CheckTouchPadMove, or hides the pad on release. ChangeResultScene
 * snapshots the player's level, experience, fusion, ticket and partner values, registers the
 * achievement callback, sends the stage-finish request and starts ShowResultSequence.
 * ShowResultGUI later passes those snapshots and the server's StageFinishResult to the result
 * panel. It also flushes any achievement rewards that ReceiveAchievementReward queued while that
 * panel was inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl> {
	/// <summary>
	/// Returns true only when the touch is consumed: a release that hides an active pad, a press
	/// while the touch action preference is 1, or a drag that CheckTouchPadMove accepts.
	/// </summary>
	public bool CheckTouchPad(int touchIndex, out Vector3 direction, out float speed, out int up1Down2) {
		// The outputs are reset first, so every early return reports zero direction, speed 1 and
		// the NONE pad type.
		direction = Vector3.zero;
		speed = 1f;
		up1Down2 = (int)TOUCHPAD_TYPE.NONE;
		if (touchIndex < 0)
			return false;
		
		// A release is handled before any position work, so a lifted finger never produces
		// movement.
		if (isTouchPadActive) {
			if (_IsTouchUp (touchIndex)) {
				HideTouchPad (false);
				up1Down2 = (int)TOUCHPAD_TYPE.NONE;
				return true;
			}
		}
		//確認觸控占面中的觸控位置
		Vector3 touchPoint = _GetTouchPoint(touchIndex);
		// This is the sum of the x and y distances from the last reported point, and it is passed
		// on to CheckTouchPadMove.
		float differFromCenter = Mathf.Abs(touchPoint.x - lastReportedTouchPoint.x) + Mathf.Abs(touchPoint.y - lastReportedTouchPoint.y);
		
		//依解析度計算方向
		Vector3 pos = Vector3.zero;

		float width = Screen.width;
		float height = Screen.height;
		float[] res = new float[2];
		res[0] = width / 480f;
		res[1] = height / 320f;
		// In the first branch both axes are divided by the screen width, so 480 units span the
		// width. For example, on a 960x640 screen a touch at (720, 320) becomes
		// ((720-480)/960*480, 0) = (120, 0).
		if (res[0] > res[1] || width / height <= 1.5f) {
			//寬大於高，以寬計算
			pos = new Vector3((touchPoint.x - Screen.width / 2f) / Screen.width * 480, (touchPoint.y - Screen.height / 2f) / Screen.width * 480, 0);
		} 
		else {
			//高大於寬，以高計算
			pos = new Vector3((touchPoint.x - Screen.width / 2f) / Screen.height * 480, (touchPoint.y - Screen.height / 2f) / Screen.height * 480, 0);
		}
		
		// A press only activates the pad when it lands inside the pad area; presses elsewhere
		// return false.
		if (_IsTouchDown(touchIndex)) {
			//按下時，判斷是否為第一按下
			bool onComsumed = false;
				
			//確定目前落點是案在觸控面板範圍內～

			if (IsInTouchPadArea(touchPoint)) {
				hasTouchedPad = true;
				up1Down2 = (int)TOUCHPAD_TYPE.DOWN;
				isTouchPadActive = true;

				// In mode 1 the pad stays at GetTouchPadPosition, is invisible, and its first move
				// is evaluated on this press. In any other mode the pad recentres under the finger
				// and the method returns false.
				if (AbstractSingleton<Preference>.Instance.getTouchAction() == 1) {
					touchPadCenter = GetTouchPadPosition();
					touchPad.cachedTransform.localPosition = touchPadCenter;
					touchPad.alpha = 0f;
					lastReportedTouchPoint = touchPad.cachedTransform.localPosition;
					CheckTouchPadMove(differFromCenter, ref touchPoint, ref pos, out direction, out speed, true);
					onComsumed = true;
				} else {
					touchPadCenter = pos;
					touchPad.cachedTransform.localPosition = pos;
					touchPadRing.cachedTransform.localPosition = pos;
					
					//觸控面
					TweenAlpha ta = touchPad.GetComponent<TweenAlpha>();
					// The tweens are reset before they play, so each press restarts the pad
					// fade-out from 1 and the ring fade-in from 0.
					if (!ta.enabled) {
						ta.enabled = true;
					}
					ta.alpha = 1f;
					ta.from = 1f;
					ta.to = 0f;
					ta.style = UITweener.Style.Once;
					ta.Reset();
					ta.Play();
					
					//觸控圈
					TweenAlpha ta2 = touchPadRing.GetComponent<TweenAlpha>();
					ta2.alpha = 0f;
					ta2.from = 0f;
					ta2.to = 1f;
					ta2.style = UITweener.Style.Once;
					ta2.Reset();
					ta2.Play();
				}
			}
			
			return onComsumed;
		} else if (isTouchPadActive) {
			// While the pad is active, a held touch is forwarded as a move. A touch that is
			// neither held nor released returns false.
			if (_IsTouching(touchIndex)) {
				return CheckTouchPadMove(differFromCenter, ref touchPoint, ref pos, out direction, out speed, false);
			} else {
				return false;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// The GainExp columns are read as cumulative thresholds. If row 4 holds 300 and row 3 holds
	/// 200, level 4 needs 100. Level 1 uses a freshly constructed PC_Exp as its lower bound. The
	/// player flag chooses between the player and partner columns.
	/// </summary>
	public static int GetPlayerLevelUpNeedExp(bool player, int level) {
		GameDB.PC_Exp nextExp;
		AbstractSingleton<GameDB>.Instance.GetData(level, out nextExp);
		
		GameDB.PC_Exp nowExp;
		if (level > 1) {
			AbstractSingleton<GameDB>.Instance.GetData(level - 1, out nowExp);
		} else {
			nowExp = new GameDB.PC_Exp();
		}
		
		if (player) {
			return nextExp.GainExp - nowExp.GainExp;
		} else {
			return nextExp.PartnerGainExp - nowExp.PartnerGainExp;
		}
	}
	
	/// <summary>
	/// Returns progress into the current level. With exp 250 and a previous-level threshold of 200,
	/// the result is 50.
	/// </summary>
	public static int GetPlayerLevelUpNextNeedExp(bool player, int level, int exp) {
		GameDB.PC_Exp needExp;
		if (level > 1) {
			AbstractSingleton<GameDB>.Instance.GetData(level - 1, out needExp);
		} else {
			needExp = new GameDB.PC_Exp();
		}
		
		if (player) {
			return exp - needExp.GainExp;
		} else {
			return exp - needExp.PartnerGainExp;
		}
	}
	
	/// <summary>
	/// Progress is measured against the span between the previous threshold and this level's
	/// threshold, then clamped to 0..1. With exp 250 inside a 200..300 span, the result is 0.5.
	/// </summary>
	public static float GetPlayerLevelUpPercent(bool player, int level, int exp) {
		GameDB.PC_Exp nextExp;
		AbstractSingleton<GameDB>.Instance.GetData(level, out nextExp);
		
		GameDB.PC_Exp needExp;
		if (level > 1) {
			AbstractSingleton<GameDB>.Instance.GetData(level - 1, out needExp);
		} else {
			needExp = new GameDB.PC_Exp();
		}
		
		float percent = 0f;
		if (player) {
			percent = (float)(exp - needExp.GainExp) / (float)(nextExp.GainExp - needExp.GainExp);
		} else {
			percent = (float)(exp - needExp.PartnerGainExp) / (float)(nextExp.PartnerGainExp - needExp.PartnerGainExp);
		}
		return Mathf.Max(0f, Mathf.Min(1f, percent));
	}
	
	public void ChangeResultScene(bool win) {
		isStageWon = win;
		AbstractLogic player = currentStage.GetMyPlayer();
		
		player.SetInCombat(false);
		SetAutoPlay(isAutoToggleOn);
		player.InvincibleMode(false);
		
		// Disabling MovableObject stops the player from moving while the result sequence runs.
		MovableObject movableObject = player.GetComponent<MovableObject>();
		if(movableObject) {
			movableObject.enabled = false;
		}

		//儲存結算計算資料
		Player myself = Network.Instance.GetMyInfo();
		
		// These snapshots are taken before SendStageFinish, and ShowResultGUI passes them on as
		// the pre-stage values.
		_oldLevel = myself.level;
		_oldExp = myself.exp;
		_oldClearRate = 0;
		_oldFusionID = myself.fusion_id;
		_oldFusionExp = myself.fusion_exp;
		_oldTicketNum = myself.ticket;
		
		//儲存進入關卡前的partner資訊
		long[] combatPartnerIds = null;
		// _oldPartnerInfos is rebuilt only when the stage start result carries joinPartnerIDs;
		// otherwise it keeps its earlier value.
		if(currentStage != null && currentStage.GetStageStartResult() != null) {
			combatPartnerIds = currentStage.GetStageStartResult().joinPartnerIDs;
		}
		
		if(combatPartnerIds != null) {
			_oldPartnerInfos = new List<Player>();
			foreach(Player p in myself.partners) {
				foreach(long l in currentStage.GetStageStartResult().joinPartnerIDs) {
					if(p.uuiddb == l) {
						// Copying the fields into a new Player keeps the snapshot apart from later
						// changes to myself.partners. An ID listed twice is added twice.
						Player partner = new Player();
						partner.byClass = p.byClass;
						partner.uuiddb = p.uuiddb;
						partner.level = p.level;
						partner.exp = p.exp;
						_oldPartnerInfos.Add(partner);
					}
				}
			}
		}

		LobbyAreaStageListCommand.StageScoreData scoreData;
		// _oldClearRate stays 0 when no score data exists for this map.
		if(Network.Instance.GetStageScoreData(currentStage.mapID, out scoreData)) {
			_oldClearRate = scoreData.clearRate;
		}
		
		//需紀錄戰鬥前英雄們的資訊，不考慮離隊成員(暫不提供離隊按鈕)
		if(myself.partners != null) {
			foreach(Player p in myself.partners) {
				if(p.status == 1) { //作戰成員
					// Entries are keyed by uuiddb, so a later stage overwrites the same partner's
					// level and progress fraction.
					_oldPartnerLvExps[p.uuiddb] = new PartnerLvExp(p.level, GetPlayerLevelUpPercent(Definitions.IsPlayerClass(p.byClass), p.level, p.exp));
				}
			}
		}
		
		AbstractSingleton<Logger>.Instance.DE_LOG("lastLv: " + _oldLevel + " - lastExp: " + _oldExp + " - lastDoctorLv: " + _oldClearRate);
		
		// The callback is registered before the finish request, so reward packets from this stage
		// reach ReceiveAchievementReward.
		CallbackHandler ch = new CallbackHandler(gameObject, "ReceiveAchievementReward", false);
		Network.Instance.SetPacketCallback(PROTOCOL.INF_STG_ACHIEVEMENT_REWARD, ch);
		
		//成功時，上傳戰鬥資訊，失敗時不傳任何戰鬥資訊，並詢問retry or not?
		if(win) {
			if(currentStage.IsTutorialLastMap()) {
				Network.Instance.SendTutorialRequest((byte)TUTORIAL_FLAG.COMPLETE, null);
			}
			
			// The reported PEB is capped at the maxPEB allowed by the stage start result.
			int total = Mathf.Min(currentStage.GetStageStartResult().maxPEB, currentStage.CalculatePEB());
			Network.Instance.SendStageFinish((int)GAME_RESULT.WIN, currentStage.GetScore(), currentStage.GetPlayTime(), currentStage.GetGainGold(), currentStage.GetBossItems(), total, null, currentStage.GetMissionsCode().Count > 0, -1, null);
		} else {
			// A loss sends zeros and no boss items.
			Network.Instance.SendStageFinish((int)GAME_RESULT.LOSE, 0, 0, 0, null, 0, null, false, 0, null);
		}

		//轉換場景
		StartCoroutine(ShowResultSequence(win));
	}
	
	void ReceiveAchievementReward(object data) {
		AchievementRewardCommand.AchievementRewardCommandResult completeData = (AchievementRewardCommand.AchievementRewardCommandResult)data;
		// Only a result of 0 is used. Rewards that arrive before the result panel is active are
		// queued for ShowResultGUI.
		if (completeData.result == 0) {
			GameObject gameObject = mainGUIs[(int)MainGUI.RESULT];
			if(gameObject.activeInHierarchy) {
				gameObject.GetComponent<InGameResultUIControl>().AddAchievementReward(completeData);
			} else {
				pendingAchievementRewards.Add(completeData);
			}
		}
	}
	//天魔王
	public void ShowDungeonUnlimitedResultGUI(object data){
		AbstractSingleton<Logger>.Instance.DE_LOG("InGameUIControl::ShowDungeonUnlimitedResultGUI");
		ShowResult(true);
		GameObject uiObj = mainGUIs[(int)MainGUI.RESULT];
		uiObj.GetComponent<InGameResultUIControl>().SetDungeonUnlimitedResultData(data);
	}
	//競技場
	public void ShowArenaBattleResultGUI(object data){
		ShowResult(true);
		GameObject uiObj = mainGUIs[(int)MainGUI.RESULT];
		uiObj.GetComponent<InGameResultUIControl>().SetArenaBattleResultData(data);
	}
	public bool ResultReceived() {
		// Becomes true once ShowResultGUI has stored a result, even if that call returned early.
		return (receivedResult != null) ? true : false;
	}
	
	public void ShowResultGUI(StageFinishResult result) {
		AbstractSingleton<Logger>.Instance.DE_LOG("InGameUIControl...ShowResultGUI");

		receivedResult = result;
		// The result is stored before this check, so a later call can display it once resultReady
		// is set.
		if (!resultReady) {
			return;
		}

		if(receivedResult == null) {
			return;
		}
		AbstractLogic player = currentStage.GetMyPlayer();
		ShowResult(true);
		GameObject uiObj = mainGUIs[(int)MainGUI.RESULT];
		PlayerLogic pLogic = player.GetComponent<PlayerLogic>();
		AbstractSingleton<Logger>.Instance.DE_LOG("_player.GetPlayerCardGetExpPercent()..." + pLogic.GetKillCount());
		Player myself = Network.Instance.GetMyInfo();
		int fromLv = myself.level;
		int fromExp = myself.exp;
		
		//若伙伴，有超過2個，則代表新獲得同伴
		if(receivedResult.partnerList != null) {
			if(receivedResult.partnerList.Count > 2) {
				myself.gainNewPartner = true;
			}
		}
		
		var list = myself.GetJoinCombatPartners();
		
		bool relationExist = (list.Length > 0) ? true : false;
		// The carrier HP is cast to int, which truncates any fraction.
		int oldHP = (int)currentStage.GetCarrierHP();

		// _oldPartnerInfos is filled in ChangeResultScene from joinPartnerIDs.
		uiObj.GetComponent<InGameResultUIControl>().SetResultData(fromLv, _oldLevel, myself.fusion_id, _oldFusionID, myself.fusion_exp, _oldFusionExp, fromExp, _oldExp, _oldPartnerInfos.ToArray(), _oldTicketNum, result, pLogic.GetKillCount(), relationExist, stageSuccess, receivedResult.PEB, receivedResult.doctorID, tutorialState == UI_STATE.STATE_REVIVE, _oldClearRate, oldHP);

		//獲得戰鬥中成就獎勵
		foreach(AchievementRewardCommand.AchievementRewardCommandResult completeData in pendingAchievementRewards) {
			uiObj.GetComponent<InGameResultUIControl>().AddAchievementReward(completeData);
		}
		// Clearing after the flush ensures each queued reward is added to the panel only once.
		pendingAchievementRewards.Clear();
	}
}
