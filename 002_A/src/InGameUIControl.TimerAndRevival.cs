/*
 * Runs the end-of-stage UI flow: updating the timer display, returning to the main match view, and
 * handling the home, replay and revival buttons, several of which call the Network singleton and
 * continue in a named callback method. The shared isButtonBusy flag ignores repeat presses while
 * one is being handled; revival clears it again in NetworkRevivalResultBody or on a zero reply,
 * while home and replay leave it set. ShowGstarResult schedules ShowGstarResultInvoke after 1.2
 * seconds, which hides match UI and spawns the result prefab with the stage's score and play time.
 */
using System;
using UnityEngine;

public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl>
{
	public void UpdateTimer(string aniInTimerText, string aniLoopTimerText)
	{
		// SetTime below needs timerUIControl to exist by then, so the timer GUI is turned on first
		// when the control is missing or inactive.
		if (null == this.timerUIControl || !this.timerUIControl.gameObject.activeSelf)
		{
			this.SetTimerGUIState(true);
		}
		this.timerUIControl.SetTime(aniInTimerText, aniLoopTimerText);
	}

	public void ViewMainMatch(bool isTutorial, bool isRecording = true)
	{
		// Any recording in progress is stopped before the match view is shown again.
		if (this.recordingUI != null)
		{
			this.recordingUI.GetComponent<RecordingUIControl>().TouchStop(null);
		}
		if (isTutorial)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("View tutorial ui " + isRecording);
			this.ShowTutorialCountDownMatchScene(true, isRecording);
		}
		else
		{
			this.mainGUIObject.SetActive(true);
			this.SetViewingMainMatch(true, false);
			this.SkillManager.ApplyActive(true);
		}
	}

	public void PlayerRevival()
	{
		// Revival re-enters the non-tutorial match view, drops any received result and reports the
		// continue popup to the stage with false.
		this.ViewMainMatch(false, true);
		this.receivedResult = null;
		this.currentStage.ContinuePopupResult(false);
	}

	public void NetworkFinish(bool isIntro)
	{
		if (!isIntro)
		{
			// The finish is sent with zeroed fields and no callback, so the scene change below
			// does not wait for a reply.
			Network.Instance.SendStageFinish(0, 0, 0, 0, null, 0, null, false, 0, null);
			UpsightControl.SendStageFinish(this.currentStage.mapID);
		}
		// A Main result opens popup 0; every other result loads the lobby scene for that result.
		if (this.stageResult == MainManager.LastStageResult.Main)
		{
			AbstractSingleton<MainManager>.Instance.OpenPopup(0, null, false, false);
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.LoadLobbySceneForStageResult(this.stageResult);
		}
	}

	public void NetworkRetry(bool isIntro)
	{
		UpsightControl.SendStageRetry(this.currentStage.mapID);
		AbstractSingleton<Logger>.Instance.DE_LOG("NetworkRetry");
		// Outside the intro, re-entry waits for the stage-finish callback FinishedAndReplay; in
		// the intro the stage is entered again at once in the same game mode.
		if (!isIntro)
		{
			this.currentStage.ContinuePopupResult(false);
			Network.Instance.SendStageFinish(0, 0, 0, 0, null, 0, null, false, 0, new CallbackHandler(base.gameObject, "FinishedAndReplay", false));
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.EnterStage(AbstractSingleton<MainManager>.Instance.gameMode);
		}
	}

	private void FinishedAndReplay(object data)
	{
		// The callback data is unboxed straight to int, so it must arrive as a boxed int.
		int index = (int)data;
		AbstractSingleton<Logger>.Instance.DE_LOG("FinishedAndReplay " + index);
		AbstractSingleton<MainManager>.Instance.EnterStage(AbstractSingleton<MainManager>.Instance.gameMode);
	}

	public void TouchHomeButton(GameObject sender)
	{
		if (this.isButtonBusy)
		{
			return;
		}
		// The pending pause is cancelled and the flag set before NetworkFinish, so a second press
		// returns early.
		this.currentStage.CancelInvokePause();
		this.isButtonBusy = true;
		this.NetworkFinish(false);
	}

	public void TouchReplayButton(GameObject sender)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("TouchReplayButton");
		if (this.isButtonBusy)
		{
			return;
		}
		this.currentStage.CancelInvokePause();
		this.isButtonBusy = true;
		this.NetworkRetry(false);
	}

	public void TouchRevivalButton(GameObject sender)
	{
		if (this.isButtonBusy)
		{
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.clientOnly)
		{
			// Client-only mode skips the shop: 1 is a nonzero reply, which counts as a paid
			// revival.
			this.NetworkRevivalResult(1);
			return;
		}
		bool flag = false;
		// PerRevival returns the revival count and sets flag for a free revival, which skips the
		// purchase; otherwise the count picks the shop entry, e.g. count 1 looks up GetShopData(2,
		// 1, 0).
		int num = this.currentStage.PerRevival(out flag);
		AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[]
		{
			"Current revival count : ",
			num,
			" ",
			flag
		}));
		if (flag)
		{
			this.NetworkRevivalResultBody(flag);
			return;
		}
		GameDB.SShopData sshopData = AbstractSingleton<GameDB>.Instance.GetShopData(2, num, 0);
		// ID 0 means no entry; this and the two checks below return without setting isButtonBusy,
		// so the button stays usable.
		if (sshopData.ID == 0)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("Revival item is not found :: " + num);
			return;
		}
		Currency priceType = (Currency)sshopData.PriceType;
		if (priceType == Currency.None)
		{
			return;
		}
		if (!Network.Instance.CanBuy(priceType, sshopData.Price, true))
		{
			return;
		}
		// The flag stays set until NetworkRevivalResult handles the purchase reply.
		this.isButtonBusy = true;
		CallbackHandler callback = new CallbackHandler(base.gameObject, "NetworkRevivalResult", false);
		Network.Instance.SendShopBuyItem(sshopData.ID, 0, callback);
	}

	private void NetworkRevivalResultBody(bool isFree)
	{
		this.isButtonBusy = false;
		if (isFree)
		{
			UpsightControl.SendPlayerRevivalFree(this.currentStage.mapID);
		}
		else
		{
			UpsightControl.SendPlayerRevivalPaid(this.currentStage.mapID);
		}
		this.PlayerRevival();
	}

	private void NetworkRevivalResult(object data)
	{
		int n =  (int)data;

		// Any nonzero reply counts as a paid revival; zero only releases the button.
		if (n != 0)
		{
			this.NetworkRevivalResultBody(false);
		}
		else
		{
			this.isButtonBusy = false;
		}
	}

	/// <summary>
	/// On a win, any earlier queued result display is cancelled before a new one is scheduled; the
	/// Invoke below queues the display only on a loss.
	/// </summary>
	public void ShowGstarResult(bool win)
	{
		this.isStageWon = win;
		if (win)
		{
			base.CancelInvoke("ShowGstarResultInvoke");
			base.Invoke("ShowGstarResultInvoke", 1.2f);
			AbstractSingleton<Sound>.Instance.PlayBGM(CONSTANTS.SOUND_RESULT_WIN, 1, true, false, false);
		}
		else
		{
			AbstractSingleton<Sound>.Instance.PlayBGM(CONSTANTS.SOUND_RESULT_LOSE, 1, true, false, false);
		}
		if (!win)
		base.Invoke("ShowGstarResultInvoke", 1.2f);
	}

	private void ShowGstarResultInvoke()
	{
		this.MakeMainGUIVisible(MainGUI.TimerMatch, false);
		this.MakeMainGUIVisible(MainGUI.TutorialCountDownMatch, false);
		// The skill bar is moved off-screen to UI_HIDE_POS rather than deactivated.
		this.SkillManager.transform.localPosition = InGameUIControl.UI_HIDE_POS;
		this.mainGUIs[0].transform.FindChild("start_bonus_button").gameObject.SetActive(false);
		GameObject gameObject = UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load("UI/Prefabs/InGame/GstarResult", typeof(GameObject), false, null)) as GameObject;
		// The prefab is anchored to the Player/Camera child's camera and placed under mainGUIs[0]
		// with unit scale and zero offset.
		gameObject.GetComponent<UIAnchor>().uiCamera = base.transform.FindChild("Player/Camera").GetComponent<Camera>();
		gameObject.transform.parent = this.mainGUIs[0].transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.GetComponent<InGameGstarResult>().SetScore(this.currentStage.GetScore(), this.currentStage.GetPlayTime());
	}
}
