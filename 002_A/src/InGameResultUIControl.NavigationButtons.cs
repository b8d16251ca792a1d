/*
 * Handles the result screen's button touches, the next-stage button layout and the animated
 * clear-rate gauge. Every touch handler first returns when buttonsEnabled is false. TouchHome sets
 * isInputLocked when it closes the stage, which blocks further home touches until TouchDimLayer or
 * StageReadyUIClose clears it. SetNextMapData reads the current and next maps from GameDB, places
 * the buttons, then calls ShowStageResult. ProcessBack closes the topmost open popup for a back
 * input.
 */
using System.Collections;
using UnityEngine;

public partial class InGameResultUIControl : MonoBehaviour {

	#region Callback
	public void TouchHome(GameObject sender)
	{		
		if ( !buttonsEnabled) return;

		if (isInputLocked) return;

		// While the stage-ready panel is active, a home touch shows that panel again instead of
		// leaving; otherwise input is locked and the stage closes with the win flag.
		if((stageReadyUIControl != null) && stageReadyUIControl.gameObject.activeInHierarchy)
		{
			stageReadyUIControl.Show( 
			                         (int)GameDB.GachaTicketType.MIRACLE_SHUFFLE > 0, 
			                         (int)GameDB.GachaTicketType.PLASMA_GACHA > 0, 
			                         (int)GameDB.GachaTicketType.BLUE > 0);
		}
		else			
		{
			isInputLocked = true;
			AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance().CloseStage(IsWin);
		}
	}

	void SetNextMapData()
	{		
		int currChapterID = AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().mapID;
		// Zero means there is no next map, so if either lookup below fails the next-stage button
		// is hidden.
		nextMapID = 0;

		GameDB.Maps currMap;
		if( AbstractSingleton<GameDB>.Instance.GetData(currChapterID, out currMap) )
		{
			GameDB.Maps nextMap;
			if( AbstractSingleton<GameDB>.Instance.GetData(currMap.NextID, out nextMap) )
			{
				nextMapID = currMap.NextID;
				ShowNextStageButton(true);
			}

			GameDB.Maps lastStageMapData;
			// If the player's lastStage map has a lower HardLevel than the next map, a popup shows
			// text 11116 as its title and text 11126 formatted with the next map's difficulty
			// text.
			if( AbstractSingleton<GameDB>.Instance.GetData(Network.Instance.GetMyInfo().lastStage, out lastStageMapData) )
			{
				if( lastStageMapData.HardLevel < nextMap.HardLevel )
				{
					int nextLevel = 1;
					// The difficulty text id is HardLevel plus one, so HardLevel 2 reads text id
					// 3.
					string message = string.Format(AbstractSingleton<GameDB>.Instance.GetText(11126), 
					                               AbstractSingleton<GameDB>.Instance.GetText(nextLevel + nextMap.HardLevel));
					AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(AbstractSingleton<GameDB>.Instance.GetText(11116),message,false,null,null);		
				}
			}
		}
		
		if( nextMapID == 0 )
			ShowNextStageButton(false);

		ShowStageResult();
	}

	void ShowNextStageButton(bool show)
	{
		nextStageButton.localPosition = show? new Vector3(0f, -25f, 0f) : InGameUIControl.UI_HIDE_POS;
		// The stage-list button sits at x 400 when the next-stage button is shown and at x -290
		// when it is hidden.
		resultPanel.FindChild("StageList_Btn").transform.localPosition = new Vector3(show? 400f : -290f, -390f, 0f);
	}

	void ShowStageListButton(bool show)
	{
		replayButton.localPosition = show? new Vector3(-220, -576f, 0) : InGameUIControl.UI_HIDE_POS;
		homeButton.localPosition = show? new Vector3(215, -585f, 0) : new Vector3(500, 0, 0);
		rateRoot.localPosition = show? new Vector3(-220, -48, 0) : new Vector3(-600, 0, 0);
	}

	public void TouchGoLabButton(GameObject sender)
	{
		if ( !buttonsEnabled) return;

		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true, sender.transform, false);
		// isApply is true only on a loss with remainPenguin not zero; a win always passes false.
		bool isApply = IsWin ? false : (remainPenguin != 0);
		AbstractSingleton<MainManager>.Instance.LoadLabScene(labData, null, isApply, false);
	}

	public void TouchGoCommandCenter(GameObject sender)
	{		
		if ( !buttonsEnabled) return;

		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true, sender.transform, false);
		AbstractSingleton<MainManager>.Instance.LoadCommandCenter(false, c2e2f9dc1f44f838c0f2114bdb3a67d41);
	}

	public void TouchDimLayer(GameObject sender)
	{
		if ( !buttonsEnabled) return;

		AbstractSingleton<Logger>.Instance.LOG_ERROR("Test!!");
		// Clears the lock that TouchHome sets and shows the stage-ready panel again.
		isInputLocked = false;
		if(null != stageReadyUIControl)
		{
			stageReadyUIControl.Show(
				(int)GameDB.GachaTicketType.MIRACLE_SHUFFLE > 0, 
				(int)GameDB.GachaTicketType.PLASMA_GACHA > 0, 
				(int)GameDB.GachaTicketType.BLUE > 0);
		}
	}

	public void StageReadyUIClose(GameObject sender)
	{
		if ( !buttonsEnabled) return;

		isInputLocked = false;
		if(null != stageReadyUIControl)
		{
			stageReadyUIControl.Show(
				(int)GameDB.GachaTicketType.MIRACLE_SHUFFLE > 0, 
				(int)GameDB.GachaTicketType.PLASMA_GACHA > 0, 
				(int)GameDB.GachaTicketType.BLUE > 0);
		}
	}
	#endregion

	IEnumerator SetPercentGuage()
	{
		float speed = 0.05f;

		UISprite _rateUISprite = resultPanel.transform.FindChild("Stage_Rate_New").GetComponent<UISprite>();
		UILabel _rateLabel = resultPanel.transform.FindChild("Result_Rate_Text_New").GetComponent<UILabel>();
		_rateLabel.gameObject.SetActive(true);
		// The gauge starts at remainPenguin and counts up to the stage clearRate; fillAmount maps
		// a percent to the 0 to 1 range, so 45 gives 0.45.
		int curPercent = remainPenguin;
		int clearPercent = (int)GameDataManager.Instance.stageData.clearRate;
		TweenAlpha percentTween = _rateUISprite.GetComponent<TweenAlpha>();
		percentTween.enabled = false;

		_rateLabel.text = string.Format(LocalizeData.Instance.GetText(LocalizeKey.KEY_11325), curPercent);
		_rateUISprite.fillAmount = curPercent * 0.01f;
		yield return new WaitForSeconds(speed);

		string withPenguin = string.Empty;
		// The condition text is filled only on a win or with penguins left, and only when
		// clearFastTime is below Rank2; in every other case it is emptied.
		if( IsWin || remainPenguin > 0)
		{
			if(GameDataManager.Instance.stageData.clearFastTime < InGameData.ClearRank.Rank2 )
				withPenguin = AbstractSingleton<GameDB>.Instance.GetText(174);
		}

		resultPanel.FindChild("Stage_Pos_Info_Back/Result_Condition_Text").GetComponent<UILabel>().text = withPenguin;
		percentTween.enabled = false;
		
		while(curPercent < clearPercent)
		{
			// Each step adds one, clamped between 0 and clearPercent, then waits 0.05 s, so
			// counting from 40 to 45 takes five steps, about 0.25 s. A start at or above
			// clearPercent skips the loop.
			curPercent = Mathf.Min(clearPercent, Mathf.Max(0, curPercent+1));
			_rateLabel.text = string.Format(LocalizeData.Instance.GetText(LocalizeKey.KEY_11325), curPercent);
			_rateUISprite.fillAmount = curPercent * 0.01f;
			yield return new WaitForSeconds(speed);
		}
		// The alpha tween is turned on only after counting ends, starting from full alpha.
		percentTween.enabled = true;
		percentTween.alpha = 1;
	}
	
	void Update()
	{
		
	}

	public bool ProcessBack()
	{
		// Side popups close first, then the stage-ready panel's top popup, then the panel itself;
		// false means nothing was closed.
		if(this.CloseLeftPopup()) return true;
		if(this.CloseRightPopup()) return true;

		if((stageReadyUIControl != null) && stageReadyUIControl.gameObject.activeInHierarchy)
		{
			if(stageReadyUIControl.CloseTopPopup()) return true;	
		}

		if((stageReadyUIControl != null) && stageReadyUIControl.gameObject.activeInHierarchy)
		{
			this.StageReadyUIClose(null);
			return true;	
		}

		return false;
	}
}
