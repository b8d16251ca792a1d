/*
 * Opens and closes the lobby's modal panels (mail, options, achievements, arena ready, unlimited
 * dungeon, stage-fail guide) by creating each prefab on first use under this object and reusing it
 * afterwards. The shared isPanelOpen flag blocks showing a second panel while one is open, and
 * every show or hide toggles the body UI the opposite way through ShowBodyUIParent. Network
 * replies arrive through CallbackHandler post-process codes and land in handlers such as
 * NetworkFriendRequestList and RefreshMailCountResult. ShowHomeBar and ShowHomeMainMenu recompute
 * the home screen's "new" badges from the player's data. RefreshUpdate holds back the next refresh
 * while a covering popup or GUI is visible.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl>
{
	//
	// methods
	//
	
	public void ShowMailListUI(bool isShow)
	{
		// Showing is refused while a panel is already open, and any call, including a hide, is
		// ignored outside the title scene. For example, isPanelOpen true with isShow true returns,
		// while isPanelOpen true with isShow false falls through and closes.
		if ( (isPanelOpen == isShow && isShow == true) || currentSceneType != SceneType.Title )
			return;
		
		isPanelOpen			= isShow;
		
		AbstractSingleton<Logger>.Instance.DE_LOG("ShowMailListUI : " + isShow);

		if ( null == mailBoxUIControl )
		{
			// On the first call the prefab is instantiated, parented here with unit scale at the
			// local origin, and left inactive so that the SetActive below alone decides
			// visibility.
			GameObject l_object = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_MAIL_BOX_UI, typeof(GameObject), false, null)) as GameObject;
			
			l_object.transform.parent			= transform;
			l_object.transform.localScale		= Vector3.one;
			l_object.transform.localPosition	= new Vector3(0, 0, 0);
			l_object.SetActive(false);
			
			mailBoxUIControl	= l_object.GetComponent<MailBoxUIControl>();
		}
		
		if ( null != mailBoxUIControl )
		{
			mailBoxUIControl.gameObject.SetActive(isShow);
			
			if ( true == isShow )
				mailBoxUIControl.MailListShown();
		}
		
		// The body UI is hidden while the panel is visible and restored when it closes.
		ShowBodyUIParent(isShow == false);

		// Closing the mailbox requests the mail list again with the immediate flag set, so the
		// unread badge reflects mail handled in the panel.
		if ( false == isShow )
			RefrashMailCount( true );
	}
	
	public void ShowOptionBG(bool isShow)
	{
		if ( (isPanelOpen == isShow && isShow == true) || currentSceneType != SceneType.Title )
			return;
		
		isPanelOpen			= isShow;

		// The options panel is kept as a bare GameObject and is not deactivated after creation;
		// the SetActive call below sets its state.
		if ( null == settingUI )
		{
			settingUI				= Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_OPTION_UI, typeof(GameObject), false, null)) as GameObject;
			settingUI.transform.parent		= transform;
			settingUI.transform.localScale	= Vector3.one;
			settingUI.transform.localPosition	= new Vector3(0, 0, 0);
		}
		
		if ( null != settingUI )
		{
			settingUI.SetActive(isShow);
		}

		ShowBodyUIParent(isShow == false);
	}
	
	public void ShowAchievementUI(bool isShow)
	{
		if ( (isPanelOpen == isShow && isShow == true) || currentSceneType != SceneType.Title )
			return;
		
		isPanelOpen			= isShow;
		
		if ( null == achievementUIControl )
		{
			GameObject l_object = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ACHIEVEMENT_UI, typeof(GameObject), false, null)) as GameObject;
			
			l_object.transform.parent			= transform;
			l_object.transform.localScale		= Vector3.one;
			l_object.transform.localPosition	= new Vector3(0, 0, 0);
			l_object.SetActive(false);
			
			achievementUIControl	= l_object.GetComponent<AchievementUIControl>();
		}
		
		if ( null != achievementUIControl )
		{
			achievementUIControl.gameObject.SetActive(isShow);
			
			if ( true == isShow )
				achievementUIControl.RootUIShown();
		}

		// The close sound plays on both show and hide.
		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_DOCTOR_GUI_CLOSE);
		
		ShowBodyUIParent(isShow == false);
	}

	public void ShowArenaReadyUI(bool isShow)
	{
		// Unlike the earlier panels, a hide is accepted in any scene and always clears
		// isPanelOpen; only showing checks the open flag and the scene.
		if(isShow == true && (isPanelOpen == true || currentSceneType != SceneType.Title))
			return;
		
		isPanelOpen = isShow;
		
		if(arenaBattleReadyUIControl == null)
		{
			GameObject go = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ARENA_BATTLE_READY_UI, typeof(GameObject), false, null)) as GameObject;
			go.transform.parent = transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(0f, 0f, 0f);
			go.SetActive(false);
			arenaBattleReadyUIControl = go.GetComponent<ArenaBattleReadyUIControl>();
		}
		
		if(arenaBattleReadyUIControl != null)
		{
			arenaBattleReadyUIControl.gameObject.SetActive(isShow);
			if(isShow == true)
				arenaBattleReadyUIControl.RootUIShown();
		}

		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_DOCTOR_GUI_CLOSE);
		
		ShowBodyUIParent(isShow == false);
	}
	
	private void ShowDungeonUnlimitedUICallback(System.Object data)
	{
		// The payload is unboxed as an int, so a value of any other type throws. Only 0 reopens
		// the panel; any other result leaves it closed.
		int result = (int)data;
		
		if( result == 0)
			ShowDungeonUnlimitedUI( true );
	}

	public void ShowDungeonUnlimitedUI (bool isShow)
	{
		if(isShow == true && (isPanelOpen == true || currentSceneType != SceneType.Title))
			return;
		
		isPanelOpen = isShow;
		
		if(m_DungeonUnlimitedReadyUIControl == null)
		{
			GameObject go 								= Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_DUNGEON_UNLIMITED_UI, typeof(GameObject), false, null)) as GameObject;
			go.transform.parent 						= transform;
			go.transform.localScale 					= Vector3.one;
			go.transform.localPosition 					= new Vector3(0f, 0f, 0f);
			go.SetActive(false);
			m_DungeonUnlimitedReadyUIControl 			= go.GetComponent<DungeonUnlimitedReadyUIControl>();
		}
		
		if(m_DungeonUnlimitedReadyUIControl != null)
		{
			m_DungeonUnlimitedReadyUIControl.gameObject.SetActive(isShow);
			if(isShow == true)
				m_DungeonUnlimitedReadyUIControl.RootUIShown();
		}

		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_DOCTOR_GUI_CLOSE);
		
		ShowBodyUIParent(isShow == false);
	}

	public void ShowStageFailGuidePopup(bool show)
	{
		if(show == true && (isPanelOpen == true || currentSceneType != SceneType.Title))
			return;
		
		isPanelOpen = show;
		
		if(stageFailGuidePopup == null)
		{
			GameObject go 								= Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_STAGE_FAIL_GUIDE_POPUP, typeof(GameObject), false, null)) as GameObject;
			go.transform.parent 						= transform;
			go.transform.localScale 					= Vector3.one;
			go.transform.localPosition 					= new Vector3(0f, 0f, 0f);
			go.SetActive(false);
			stageFailGuidePopup			= go.GetComponent<StageFailGuidePopupUI>();
			// The closed callback is registered only once, at creation, so later reopenings of the
			// same popup reuse it.
			stageFailGuidePopup.SetClosedCallback(new CallbackHandler(gameObject, PostProcess.CLOSED_STAGE_FAIL_POPUP, false));
		}
		
		if(stageFailGuidePopup != null)
		{
			stageFailGuidePopup.gameObject.SetActive(show);
			if(show == true)
				stageFailGuidePopup.RootUIShown();
		}
		
		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_DOCTOR_GUI_CLOSE);
		
		ShowBodyUIParent(show == false);
	}
	
	public void ClosedStageFailPopup(System.Object data)
	{
		// Closing goes through the normal hide path, which clears isPanelOpen and restores the
		// body UI before CheckPopupBody runs.
		ShowStageFailGuidePopup(false);

		CheckPopupBody();
	}

	public void ShowHomeBar(bool isShow, bool isRefreshTopBar = true)
	{
		// Hiding is allowed in any scene; only showing is limited to the title scene.
		if(currentSceneType != SceneType.Title && isShow == true )
			return;
		
		AbstractSingleton<Logger>.Instance.DE_LOG("ShowHomeBar : " + isShow);
		
		if ( true == isRefreshTopBar )
			CommonUITopBar.GetGlobalInstance().RefreshUI(isShow);
		
		homeUIControl.ToggleHUD(isShow);

		// The main-menu badges are recomputed on both show and hide.
		ShowHomeMainMenu();
	}

	public void ShowHomeMainMenu()
	{		
		// A friend's lobby skips all badge updates and the friend-list request.
		if ( isFriendLobby == true )
			return;

		Player l_my	= Network.Instance.GetMyInfo();
		
		// The adventure badge is on when a new partner was gained, or else when any partner has a
		// skill for which CheckNextSkillNotLearn is true. The inner break leaves the skill loop
		// and the outer check then leaves the partner loop, so the scan stops at the first match.
		bool showNewSkill = l_my.gainNewPartner;
		
		if ( false == showNewSkill )
		{
			foreach ( Player l_partner in l_my.partners )
			{
				foreach ( ushort l_skillid in l_partner.skillIDs )
				{
					if ( false == l_partner.CheckNextSkillNotLearn(l_skillid) )
						continue;
					
					showNewSkill		= true;
					break;
				}
				
				if ( true == showNewSkill )
					break;
			}
		}
		
		homeUIControl.ShowAdventureMenu(showNewSkill);

		bool showSkillNew = l_my.CheckNotLearnSkill();
		
		if ( false == showSkillNew )
		{
			showSkillNew = l_my.CheckNewLearnSkill();
		}

		// The inventory badge is set by skill flags or by any item marked new. When showSkillNew
		// is already true, the item list is not scanned.
		bool isNewItem = showSkillNew;

		if (!isNewItem) 
		{
			foreach(CommonItem item in l_my.items)
			{
				if(item.isNewItem)
				{
					isNewItem = true;
					break;
				}
			}
		}

		homeUIControl.ShowInventoryNew( isNewItem );

		// The achievement alert is refreshed only when the achievement manager exists.
		if ( null != AbstractSingleton<MainManager>.Instance.achievementManager )
			homeUIControl.RefreshHomeFameButtonUI(AbstractSingleton<MainManager>.Instance.achievementManager.CheckAchievementAlert());

		CallbackHandler l_callback = new CallbackHandler(gameObject, PostProcess.HOMEUICONTROL_SHOWFRIENDUI, true);
		// The requested friend list comes back under the HOMEUICONTROL_SHOWFRIENDUI code.
		Network.Instance.SendFriendRequestedList( true, l_callback );
		
		AbstractSingleton<Logger>.Instance.DE_LOG("ShowHomeMainMenu : " + l_my.gainNewPartner + ", " + isNewItem);
	}
	
	public void NetworkFriendRequestList( System.Object data )
	{
		Dictionary<long, CommonFriend> l_dic		= (Dictionary<long, CommonFriend>)data;
		
		// A non-empty list shows the request icon and toggles the friend menu button with false;
		// an empty list leaves the button untouched.
		homeUIControl.ShowRequestedFriendIcon( ( l_dic.Count > 0 ) );
		
		if ( l_dic.Count > 0 )
		{
			homeUIControl.ToggleMenuButton( HomeUIControl.MENU_BUTTON_TYPE.FRIEND, false );
		}
	}
	
	private void RefreshMailCountResult(System.Object data)
	{
		List<CommonMail> mails = (List<CommonMail>)data;
		
		AbstractSingleton<Logger>.Instance.DE_LOG("RefreshMailCountResult : " + mails.Count);
		// The unread count is the full length of the returned list, with no filtering done here.
		homeUIControl.RefreshUnreadMailNum(mails.Count);

	}

	public void RefrashMailCount(bool isRefreashRightNow = false)
	{
		// The mail list result returns under REFRESH_MAIL_COUNT and updates the unread badge.
		CallbackHandler l_callback = new CallbackHandler(gameObject, PostProcess.REFRESH_MAIL_COUNT, false);
		Network.Instance.SendGetMailList(isRefreashRightNow, l_callback);
	}

	void RefreshUpdate()
	{
		// Checks run in order: the plasma fusion UI, any common GUI, then the attendance,
		// limited-sale and package-sale popups. The first one shown calls RefreshSelf and returns,
		// and null popups are skipped. RefreshNext runs only when none are shown.
		if ( null != 	plasmaFusionUIControl &&
		     		plasmaFusionUIControl.IsShown() )
		{
			RefreshSelf();
			return;
		}
		
		if ( AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().IsAnyGUIShown() )
		{
			RefreshSelf();
			return;
		}
		
		if ( 	null != 	attendancePopup			&&
		    	attendancePopup.IsShown() )
		{
			RefreshSelf();
			return;
		}
		
		if ( 	null != 	limitedSalePopup			&&
		    	limitedSalePopup.IsShown() )
		{
			RefreshSelf();
			return;
		}
		
		if ( 	null != 	packageSalePopup			&&
		    	packageSalePopup.IsShown() )
		{
			RefreshSelf();
			return;
		}

		RefreshNext();
	}

	public void Callback(bool result)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("Callback : " + result.ToString());
	}

	public void MountMonsterCageRegardUI()
	{
		// The parent is found by object name, and when it is absent only a log entry is written
		// and no model is created.
		GameObject parent = GameObject.Find("DUNGEON");

		if (parent != null) 
		{
			GameObject model = MainManager.CreateMonsterCageRegard ();

			// The new model is reset to its parent's local origin with no rotation and unit scale.
			model.transform.parent 			= parent.transform;
			model.transform.localPosition 	= Vector3.zero;
			model.transform.localRotation	= Quaternion.identity;
			model.transform.localScale 		= Vector3.one;
		} 
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("??? 던전 ???");
		}
	}
}
