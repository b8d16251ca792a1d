/*
 * Runs a two-tab achievement popup (in-game and activity) whose "Bubble" panel is moved on and off
 * screen by ShowingProcess. After the show move, EndMovingBGForShow reloads every achievement from
 * the achievement manager, splits the achievements into two lists by Achievement_Type, sorts both
 * lists and refreshes the star and gem reward labels. It then selects a tab, and SetSelectedTab
 * highlights that tab and pushes its filtered list into the scroll manager. Claiming a reward goes
 * through a network request whose callback shows a gain popup and rebuilds the lists on the same
 * tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementUIControl : AbstractGlobalInstance<AchievementUIControl> 
{
	private Transform    cachedSelf;
	private UILabel      cachedRewardStarNumLabel;
	private UILabel      cachedRewardGemNumLabel;
	private AchievementUIScrollManager scrollUIManager;
	private bool showedMenu = false;
	
	/// <summary>
	/// Label tint for unselected tabs; ON_COLOR below marks the selected tab.
	/// </summary>
	private readonly Color OFF_COLOR = new Color (49.0f/255.0f, 115.0f/255.0f, 163.0f/255.0f);
	private readonly Color ON_COLOR = new Color (241.0f/255.0f, 250.0f/255.0f, 255.0f/255.0f);
	
	private List<GameObject> tabObjects = new List<GameObject>();
	private List<UILabel> tabLabels = new List<UILabel>();
	private List<GameDB.Achievement> ingameAchievements = new List<GameDB.Achievement>();
	private List<GameDB.Achievement> activityAchievements = new List<GameDB.Achievement>();  
	/// <summary>
	/// SetSelectedTab ignores a request for the index already held here, so callers set this to
	/// NONE first when they need the list rebuilt.
	/// </summary>
	private int selectedTabIndex = GameDefine.INVALID_INDEX;

	void Awake()
	{
		cachedSelf = transform.FindChild("Bubble");
		Transform tabTF = cachedSelf.FindChild("Tabs");
		// Tab children are named "0" and "1", so a tab's child name doubles as its index into both
		// lists.
		for (int i = 0; i < 2; ++i)
		{
			tabObjects.Add(tabTF.FindChild(i.ToString() + "/HighlightedBase").gameObject);
			tabLabels.Add(tabTF.FindChild(i.ToString() + "/Label").GetComponent<UILabel>());
		}
		
		cachedRewardStarNumLabel = cachedSelf.FindChild("Reward/Achivement/StarNum").GetComponent<UILabel>();
		cachedRewardStarNumLabel.gameObject.SetActive(false);
		
		cachedRewardGemNumLabel = cachedSelf.FindChild("Reward/GemNum").GetComponent<UILabel>();
		cachedRewardGemNumLabel.gameObject.SetActive(false);
		
		scrollUIManager = transform.FindChild("AchievementScrollPanel").GetComponent<AchievementUIScrollManager>();
		scrollUIManager.gameObject.SetActive(false);

		// Achievement, Activity
		cachedSelf.FindChild("Reward/Achivement/Label").GetComponent<UILabel>().text = GameDB.GetLocalizedString("TEXT_UI_ACHIEVEMENT");
		tabLabels[(int)GameDefine.ACHIEVEMENT_TAB.ACHIEVEMENT].text = GameDB.GetLocalizedString("TEXT_UI_HASHTAG_INGAME");
		tabLabels[(int)GameDefine.ACHIEVEMENT_TAB.ACTIVITY].text = GameDB.GetLocalizedString("TEXT_UI_HASHTAG_OUTGAME");
	}
	
	public void TouchTab(GameObject sender)
	{
		// The sender GameObject's name is used as the tab index, so tab buttons must be named by
		// number.
		SetSelectedTab(sender.name);
	}
	
	public void SetSelectedTab(string tabName)
	{
		// int.Parse throws on a name that is not a number.
		int selectTabIdx = int.Parse(tabName);
		if (selectedTabIndex == selectTabIdx)
			return;
		
		selectedTabIndex = selectTabIdx;
		
		// init ui
		foreach (GameObject tabObj in tabObjects)
		{
			tabObj.SetActive(false);
		}
		foreach (UILabel tabName_ in tabLabels)
		{
			tabName_.color = OFF_COLOR;
		}
		
		tabObjects[selectTabIdx].SetActive(true);
		tabLabels[selectTabIdx].color = ON_COLOR; 
		
		if (this.selectedTabIndex == (int)GameDefine.ACHIEVEMENT_TAB.ACHIEVEMENT)
		{
			SetAchievementList((int)GameDefine.ACHIEVEMENT_ACTIVITY.INGAME);
		}
		else if (this.selectedTabIndex == (int)GameDefine.ACHIEVEMENT_TAB.ACTIVITY)
		{
			SetAchievementList((int)GameDefine.ACHIEVEMENT_ACTIVITY.OUTGAME);	
		}
	}
	
	public void SetAchievementList(int selectIdx)
	{		
		List<GameDB.Achievement> tempAchievements;
		if (selectIdx == (int)GameDefine.ACHIEVEMENT_ACTIVITY.OUTGAME)
		{
			tempAchievements = activityAchievements;
		}
		else
		{
			tempAchievements = ingameAchievements;
		}
		
		// The scroll list is emptied and reset first, then refilled, and its count is only
		// published by SetTotalItemNum after the loop.
		scrollUIManager.InitScrollManager();
		foreach (GameDB.Achievement data in tempAchievements)
		{
			// BASIC or LATENT entries that are neither cleared nor delivered and still have value
			// 0 are hidden; for example, an in-progress BASIC with value 0 is skipped, while the
			// same entry with value 3 is shown.
			if (((data.ObjectType == (int)GameDefine.ACHIEVEMENT_OBJECT_TYPE.BASIC) || (data.ObjectType == (int)GameDefine.ACHIEVEMENT_OBJECT_TYPE.LATENT))
				&& ((data.status != (int)GameDefine.ACHIEVEMENT_STATUS.CLEARED) && (data.status != (int)GameDefine.ACHIEVEMENT_STATUS.DELIVERED) && (data.value == 0)))
			{
				continue;
			}			
			
			scrollUIManager.AddContents(data);
		}
		
		scrollUIManager.SetTotalItemNum();
	}
	
	public void SetAchievementDatas()
	{
		activityAchievements.Clear();
		ingameAchievements.Clear();
		// Without an achievement manager, both lists stay empty and the reward labels keep their
		// previous values.
		if (null != MainManager.Instance.achievementManager)
		{
			Dictionary<string, GameDB.Achievement> tempAchievements = MainManager.Instance.achievementManager.GetAchievementDic();
			foreach (KeyValuePair<string, GameDB.Achievement> data in tempAchievements)
			{
				// Every type other than OUTGAME goes to the in-game list.
				if (data.Value.Achievement_Type == (int)GameDefine.ACHIEVEMENT_ACTIVITY.OUTGAME)
				{
					activityAchievements.Add(data.Value);
				}
				else
				{
					ingameAchievements.Add(data.Value);
				}
			}
			
			activityAchievements.Sort(SortCallback);
			ingameAchievements.Sort(SortCallback);
			
			SetRewardStarCount();
			SetRewardGemCount();
		}
	}
	
	public void SetRewardStarCount()
	{
		int starCnt = (int)GameDefine.IN_GAME_VALUE.ZERO;
				
		if (null != MainManager.Instance.achievementManager)
		{
			// The count comes from the manager's init data keyed "Star", and the label is shown
			// only when the count is above zero.
			starCnt = MainManager.Instance.achievementManager.StarAchievementRewardCntInInitData("Star");
		}
		
		cachedRewardStarNumLabel.text = starCnt.ToString();

		AbstractSingleton<Logger>.Instance.DE_LOG("Star achievement count : " + starCnt);
		
		cachedRewardStarNumLabel.gameObject.SetActive((starCnt > (int)GameDefine.IN_GAME_VALUE.ZERO));
	}
	
	public void SetRewardGemCount()
	{
		int gemCnt = (int)GameDefine.IN_GAME_VALUE.ZERO;
		
		if (null != MainManager.Instance.achievementManager)
		{
			// Same lookup as for stars, keyed "Gem".
			gemCnt = MainManager.Instance.achievementManager.StarAchievementRewardCntInInitData("Gem");
		}
		
		cachedRewardGemNumLabel.text = gemCnt.ToString();
		
		AbstractSingleton<Logger>.Instance.DE_LOG("Gem achievement count : " + gemCnt);
	
		cachedRewardGemNumLabel.gameObject.SetActive((gemCnt > (int)GameDefine.IN_GAME_VALUE.ZERO));
	}
	
	/// <summary>
	/// Entries with equal status sort by higher ObjectType first; otherwise CLEARED goes first and
	/// DELIVERED last, checking first before second. For example, CLEARED against in-progress
	/// returns -1, and in-progress against DELIVERED returns -1. Two different statuses that are
	/// neither CLEARED nor DELIVERED compare equal.
	/// </summary>
	public int SortCallback(GameDB.Achievement first, GameDB.Achievement second)
	{
		// 1. state
		if (first.status == second.status)
		{
			// 2. object type
			if (first.ObjectType > second.ObjectType)
			{
				return -1;
			}
			else if (first.ObjectType < second.ObjectType)
			{
				return 1;
			}	
		}
		else 
		{
			if (first.status == (int)GameDefine.ACHIEVEMENT_STATUS.CLEARED)
			{
				return -1;
			}
			else if (first.status == (int)GameDefine.ACHIEVEMENT_STATUS.DELIVERED)
			{
				return 1;
			}
			
			if (second.status == (int)GameDefine.ACHIEVEMENT_STATUS.CLEARED)
			{
				return 1;
			}
			else if (second.status == (int)GameDefine.ACHIEVEMENT_STATUS.DELIVERED)
			{
				return -1;
			}
		}
		return 0;
	}
	
	public void RootUIShown()
	{
		ShowingProcess(true);
	}
	
	public void TouchCloseButton(GameObject sender)
	{
		ShowingProcess(false);
	}
	
	public void ShowingProcess(bool isShow)
	{
		// showedMenu blocks a second show or hide call until an end handler clears it.
		if (this.showedMenu) // it is changing now
			return ;
		
		this.showedMenu = true;
		
		if (null != scrollUIManager)
		{
			scrollUIManager.gameObject.SetActive(false);
		}
		
		// Positions scale with the screen; on a 1920x1080 screen, OFF_HEIGHT is 1620, ON_YPOS is
		// 135 and OFF_XPOS is -96, using integer division.
		var OFF_HEIGHT = Screen.height * 1.5f;
		var OFF_YPOS = Screen.height - (Screen.height / 20);
		var OFF_XPOS = - (Screen.width / 20);
		var ON_YPOS = (Screen.height / 8);
		
		float moveYPos = isShow ? OFF_HEIGHT : ON_YPOS;
		float gradeMoveYPos = isShow ? ON_YPOS : OFF_HEIGHT;
		
		Vector3 moveValP1 = new Vector3(OFF_XPOS, moveYPos, (float)GameDefine.IN_GAME_VALUE.ZERO);
		Vector3 moveValP2 = new Vector3(OFF_XPOS, gradeMoveYPos, (float)GameDefine.IN_GAME_VALUE.ZERO);
		cachedSelf.GetComponent<TweenPosition>().enabled = true;
		// The panel jumps straight to its target: ON_YPOS when showing, OFF_HEIGHT when hiding.
		cachedSelf.localPosition = moveValP2;
		// SendMessage calls the matching end handler on this GameObject's components straight
		// away.
		gameObject.SendMessage(isShow ? "EndMovingBGForShow" : "EndMovingBGForHide");
	}
	
	public void EndMovingBGForShow()
	{		
		showedMenu = false;	
		scrollUIManager.gameObject.SetActive(true);
		SetAchievementDatas();
		
		int valInt;
		// If the label text does not parse, valInt is 0, which leads to the activity tab.
		bool result = int.TryParse(cachedRewardStarNumLabel.text, out valInt);		
		
		// The first opening picks the achievement tab when stars are waiting and the activity tab
		// otherwise; later openings keep the previous tab.
		int curSelectedIdx = (selectedTabIndex == (int)GameDefine.ACHIEVEMENT_TAB.NONE) 
			? ((valInt > (int)GameDefine.IN_GAME_VALUE.ZERO) ? (int)GameDefine.ACHIEVEMENT_TAB.ACHIEVEMENT : (int)GameDefine.ACHIEVEMENT_TAB.ACTIVITY) 
			: selectedTabIndex;
		selectedTabIndex = (int)GameDefine.ACHIEVEMENT_TAB.NONE;
		SetSelectedTab(curSelectedIdx.ToString());
	}
	
	public void EndMovingBGForHide()
	{
		showedMenu = false;	
		
		LobbyUIControl uiControl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		
		// Unity's bool conversion also treats a destroyed instance as absent.
		if (uiControl)
			uiControl.AchievementUIShown(false);
	}
	
	public void TouchGetButton(GameDB.Achievement achievementData)
	{
		if (null != MainManager.Instance.achievementManager)
		{
			// The reply is routed by method name to GetRewardCallback on this GameObject.
			MainManager.Instance.achievementManager.NetworkGetAchievementReward(achievementData.ID, new CallbackHandler(gameObject, "GetRewardCallback"));
		}
	}

    public void GetRewardCallback(object data)
    {
        // The cast throws if the callback data is of any other type.
        AchievementRewardCommand.AchievementRewardCommandResult rewardResult = (AchievementRewardCommand.AchievementRewardCommandResult)data;
        
        if (rewardResult.result == (int)CommonCommandResult.RESULT_OK)
        {
            int ingameRewardType = AchievementRewardCommand.AchievementRewardCommandResult.GetRewardTypeForGacha((int)rewardResult.rewardType);
            
            // The popup appears only when the server reward type maps to an in-game reward type.
            if (ingameRewardType != (int)GameDefine.REWARD_TYPE.INVALID_REWARD_TYPE)
            {
                MainManager.Instance.GetCommonGUIControl().ShowGainItemPopup(ingameRewardType,
                    rewardResult.amount,
                    rewardResult.itemGot, 
                    GameDB.GetLocalizedString("TEXT_UI_BTN_OK"),
                    null,
                    (int)GameDefine.GACHA_BALLOON_TYPE.GAIN_REWARD,
                    (int)GameDefine.IN_GAME_VALUE.INVALID_INDEX,
                    null);
            }
        }
        
        // The lists and labels are rebuilt whatever the result, and the tab is forced to redraw by
        // resetting the stored index.
        SetAchievementDatas();
		int tempSelectedTabIdx = this.selectedTabIndex;
		selectedTabIndex = (int)GameDefine.ACHIEVEMENT_TAB.NONE;
        SetSelectedTab(tempSelectedTabIdx.ToString());
    }
}
