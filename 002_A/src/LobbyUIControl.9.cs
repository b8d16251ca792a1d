using UnityEngine;
using System.Collections.Generic;

public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl>
{
	//
	// methods
	//
	
	public void ShowMailListUI(bool isShow)
	{
		// Guard shared by the panel toggles: a show is refused while another panel already holds
		// the shared open flag, and every call is refused outside the Title scene, so a hide
		// request is also ignored there.
		if ( (c2f549e3dc4c0d2aeacbaf1ddc910ee4d == isShow && isShow == true) || cefbb214ce76235d6dc8c189574025465 != SceneType.Title )
			return;
		
		// One flag covers all of these panels, so hiding any panel clears it for every panel, not
		// just the one being hidden.
		c2f549e3dc4c0d2aeacbaf1ddc910ee4d			= isShow;
		
		AbstractSingleton<Logger>.Instance.DE_LOG("ShowMailListUI : " + isShow);

		if ( null == c3f348d5e7a9c4efe86ab1cc4944ebf24 )
		{
			// The panel prefab is created once, on first use, and reused afterwards. It starts
			// inactive so the SetActive below is the only place that shows it.
			GameObject l_object = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_MAIL_BOX_UI, typeof(GameObject), false, null)) as GameObject;
			
			l_object.transform.parent			= transform;
			l_object.transform.localScale		= Vector3.one;
			l_object.transform.localPosition	= new Vector3(0, 0, 0);
			l_object.SetActive(false);
			
			c3f348d5e7a9c4efe86ab1cc4944ebf24	= l_object.GetComponent<MailBoxUIControl>();
		}
		
		// Checked again because the prefab may lack the component, which leaves the field null and
		// makes creation retry on the next call.
		if ( null != c3f348d5e7a9c4efe86ab1cc4944ebf24 )
		{
			c3f348d5e7a9c4efe86ab1cc4944ebf24.gameObject.SetActive(isShow);
			
			// MailListShown runs only after activation, so the panel's objects are live when it
			// fills the list.
			if ( true == isShow )
				c3f348d5e7a9c4efe86ab1cc4944ebf24.MailListShown();
		}
		
		// The lobby body is hidden while a panel is open and shown again when it closes.
		ShowBodyUIParent(isShow == false);

		// Closing the mailbox asks for an immediate mail-count refresh, so the badge reflects mail
		// read inside the panel.
		if ( false == isShow )
			RefrashMailCount( true );
	}
	
	public void ShowOptionBG(bool isShow)
	{
		if ( (c2f549e3dc4c0d2aeacbaf1ddc910ee4d == isShow && isShow == true) || cefbb214ce76235d6dc8c189574025465 != SceneType.Title )
			return;
		
		c2f549e3dc4c0d2aeacbaf1ddc910ee4d			= isShow;

		if ( null == c617736bf2eb61d33311616b558d4a358 )
		{
			// Unlike the other panels, this stays active straight after creation until the
			// SetActive below runs.
			c617736bf2eb61d33311616b558d4a358				= Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_OPTION_UI, typeof(GameObject), false, null)) as GameObject;
			c617736bf2eb61d33311616b558d4a358.transform.parent		= transform;
			c617736bf2eb61d33311616b558d4a358.transform.localScale	= Vector3.one;
			c617736bf2eb61d33311616b558d4a358.transform.localPosition	= new Vector3(0, 0, 0);
		}
		
		if ( null != c617736bf2eb61d33311616b558d4a358 )
		{
			c617736bf2eb61d33311616b558d4a358.SetActive(isShow);
		}

		ShowBodyUIParent(isShow == false);
	}
	
	public void ShowAchievementUI(bool isShow)
	{
		if ( (c2f549e3dc4c0d2aeacbaf1ddc910ee4d == isShow && isShow == true) || cefbb214ce76235d6dc8c189574025465 != SceneType.Title )
			return;
		
		c2f549e3dc4c0d2aeacbaf1ddc910ee4d			= isShow;
		
		if ( null == c06f81be740df1421ee4be92556557282 )
		{
			GameObject l_object = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ACHIEVEMENT_UI, typeof(GameObject), false, null)) as GameObject;
			
			l_object.transform.parent			= transform;
			l_object.transform.localScale		= Vector3.one;
			l_object.transform.localPosition	= new Vector3(0, 0, 0);
			l_object.SetActive(false);
			
			c06f81be740df1421ee4be92556557282	= l_object.GetComponent<AchievementUIControl>();
		}
		
		if ( null != c06f81be740df1421ee4be92556557282 )
		{
			c06f81be740df1421ee4be92556557282.gameObject.SetActive(isShow);
			
			if ( true == isShow )
				c06f81be740df1421ee4be92556557282.RootUIShown();
		}

		// The same close sound plays when these panels are opened as well as when they are closed.
		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_DOCTOR_GUI_CLOSE);
		
		ShowBodyUIParent(isShow == false);
	}

	public void ShowArenaReadyUI(bool isShow)
	{
		// Here only a show is refused when the flag is set or the scene is not Title, so a hide
		// always goes through and clears the flag.
		if(isShow == true && (c2f549e3dc4c0d2aeacbaf1ddc910ee4d == true || cefbb214ce76235d6dc8c189574025465 != SceneType.Title))
			return;
		
		c2f549e3dc4c0d2aeacbaf1ddc910ee4d = isShow;
		
		if(c1e688bb03604457a29152fbc0905022c == null)
		{
			GameObject go = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ARENA_BATTLE_READY_UI, typeof(GameObject), false, null)) as GameObject;
			go.transform.parent = transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(0f, 0f, 0f);
			go.SetActive(false);
			c1e688bb03604457a29152fbc0905022c = go.GetComponent<ArenaBattleReadyUIControl>();
		}
		
		if(c1e688bb03604457a29152fbc0905022c != null)
		{
			c1e688bb03604457a29152fbc0905022c.gameObject.SetActive(isShow);
			if(isShow == true)
				c1e688bb03604457a29152fbc0905022c.RootUIShown();
		}

		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_DOCTOR_GUI_CLOSE);
		
		ShowBodyUIParent(isShow == false);
	}
	
	/// <summary>
	/// Result code 0 reopens the endless-dungeon panel; any other value leaves it closed.
	/// </summary>
	private void ShowDungeonUnlimitedUICallback(System.Object data)
	{
		int result = (int)data;
		
		if( result == 0)
			ShowDungeonUnlimitedUI( true );
	}

	public void ShowDungeonUnlimitedUI (bool isShow)
	{
		if(isShow == true && (c2f549e3dc4c0d2aeacbaf1ddc910ee4d == true || cefbb214ce76235d6dc8c189574025465 != SceneType.Title))
			return;
		
		c2f549e3dc4c0d2aeacbaf1ddc910ee4d = isShow;
		
		if(c34865430629995a49cf1a0509636291e == null)
		{
			GameObject go 								= Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_DUNGEON_UNLIMITED_UI, typeof(GameObject), false, null)) as GameObject;
			go.transform.parent 						= transform;
			go.transform.localScale 					= Vector3.one;
			go.transform.localPosition 					= new Vector3(0f, 0f, 0f);
			go.SetActive(false);
			c34865430629995a49cf1a0509636291e 			= go.GetComponent<DungeonUnlimitedReadyUIControl>();
		}
		
		if(c34865430629995a49cf1a0509636291e != null)
		{
			c34865430629995a49cf1a0509636291e.gameObject.SetActive(isShow);
			if(isShow == true)
				c34865430629995a49cf1a0509636291e.RootUIShown();
		}

		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_DOCTOR_GUI_CLOSE);
		
		ShowBodyUIParent(isShow == false);
	}

	public void ShowStageFailGuidePopup(bool show)
	{
		if(show == true && (c2f549e3dc4c0d2aeacbaf1ddc910ee4d == true || cefbb214ce76235d6dc8c189574025465 != SceneType.Title))
			return;
		
		c2f549e3dc4c0d2aeacbaf1ddc910ee4d = show;
		
		if(cfec69ce3b7252089c2e6f5405330bff6 == null)
		{
			GameObject go 								= Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_STAGE_FAIL_GUIDE_POPUP, typeof(GameObject), false, null)) as GameObject;
			go.transform.parent 						= transform;
			go.transform.localScale 					= Vector3.one;
			go.transform.localPosition 					= new Vector3(0f, 0f, 0f);
			go.SetActive(false);
			cfec69ce3b7252089c2e6f5405330bff6			= go.GetComponent<StageFailGuidePopupUI>();
			// The close callback is registered once, at creation, so repeated shows never add it
			// twice.
			cfec69ce3b7252089c2e6f5405330bff6.SetClosedCallback(new CallbackHandler(gameObject, PostProcess.CLOSED_STAGE_FAIL_POPUP, false));
		}
		
		if(cfec69ce3b7252089c2e6f5405330bff6 != null)
		{
			cfec69ce3b7252089c2e6f5405330bff6.gameObject.SetActive(show);
			if(show == true)
				cfec69ce3b7252089c2e6f5405330bff6.RootUIShown();
		}
		
		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_DOCTOR_GUI_CLOSE);
		
		ShowBodyUIParent(show == false);
	}
	
	/// <summary>
	/// After the guide popup closes, CheckPopupBody decides what the lobby shows next.
	/// </summary>
	public void ClosedStageFailPopup(System.Object data)
	{
		ShowStageFailGuidePopup(false);

		CheckPopupBody();
	}

	public void ShowHomeBar(bool isShow, bool isRefreshTopBar = true)
	{
		// Hiding the home bar is allowed in any scene; showing it only in Title.
		if(cefbb214ce76235d6dc8c189574025465 != SceneType.Title && isShow == true )
			return;
		
		AbstractSingleton<Logger>.Instance.DE_LOG("ShowHomeBar : " + isShow);
		
		// Pass false when the top bar is refreshed elsewhere, which avoids a second RefreshUI.
		if ( true == isRefreshTopBar )
			CommonUITopBar.GetGlobalInstance().RefreshUI(isShow);
		
		cafd6ba0a3079a3abe02e744842db0c65.ToggleHUD(isShow);

		ShowHomeMainMenu();
	}

	/// <summary>
	/// Badges are not updated in a friend's lobby, so that player's data never drives them.
	/// </summary>
	public void ShowHomeMainMenu()
	{		
		if ( isFriendLobby == true )
			return;

		Player l_my	= Network.Instance.GetMyInfo();
		
		// A new partner turns the badge on by itself; otherwise each partner's skills are searched
		// until one has a next skill not yet learned.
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
				
				// The inner break exits only the skill loop, so this check is needed to stop the
				// partner loop too.
				if ( true == showNewSkill )
					break;
			}
		}
		
		cafd6ba0a3079a3abe02e744842db0c65.ShowAdventureMenu(showNewSkill);

		bool showSkillNew = l_my.CheckNotLearnSkill();
		
		if ( false == showSkillNew )
		{
			showSkillNew = l_my.CheckNewLearnSkill();
		}

		// Unlearned or newly learned skills also light the inventory badge, and the item scan is
		// skipped in that case.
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

		cafd6ba0a3079a3abe02e744842db0c65.ShowInventoryNew( isNewItem );

		// The achievement manager may not exist yet; in that case the fame button is left as it
		// was.
		if ( null != AbstractSingleton<MainManager>.Instance.achievementManager )
			cafd6ba0a3079a3abe02e744842db0c65.RefreshHomeFameButtonUI(AbstractSingleton<MainManager>.Instance.achievementManager.CheckAchievementAlert());

		CallbackHandler l_callback = new CallbackHandler(gameObject, PostProcess.HOMEUICONTROL_SHOWFRIENDUI, true);
		// The friend badge is set later, when the reply reaches NetworkFriendRequestList.
		Network.Instance.SendFriendRequestedList( true, l_callback );
		
		AbstractSingleton<Logger>.Instance.DE_LOG("ShowHomeMainMenu : " + l_my.gainNewPartner + ", " + isNewItem);
	}
	
	public void NetworkFriendRequestList( System.Object data )
	{
		Dictionary<long, CommonFriend> l_dic		= (Dictionary<long, CommonFriend>)data;
		
		// Any pending request shows the friend icon and also turns on the friend menu button's
		// marker.
		cafd6ba0a3079a3abe02e744842db0c65.ShowRequestedFriendIcon( ( l_dic.Count > 0 ) );
		
		if ( l_dic.Count > 0 )
		{
			cafd6ba0a3079a3abe02e744842db0c65.ToggleMenuButton( HomeUIControl.MENU_BUTTON_TYPE.FRIEND, false );
		}
	}
	
	private void RefreshMailCountResult(System.Object data)
	{
		List<CommonMail> mails = (List<CommonMail>)data;
		
		AbstractSingleton<Logger>.Instance.DE_LOG("RefreshMailCountResult : " + mails.Count);
		// The badge shows the number of mails returned by the list request.
		cafd6ba0a3079a3abe02e744842db0c65.RefreshUnreadMailNum(mails.Count);

	}

	/// <summary>
	/// With the default false the network layer may hand back a cached list instead of fetching
	/// again.
	/// </summary>
	public void RefrashMailCount(bool isRefreashRightNow = false)
	{
		CallbackHandler l_callback = new CallbackHandler(gameObject, PostProcess.REFRESH_MAIL_COUNT, false);
		Network.Instance.SendGetMailList(isRefreashRightNow, l_callback);
	}

	/// <summary>
	/// Each frame, if any popup or GUI is on screen, only this view refreshes; RefreshNext runs
	/// only when none is shown. Check order sets which refresh wins.
	/// </summary>
	void RefreshUpdate()
	{
		if ( null != 	c14d1e4f94e0b300a6590ba5ffd55d255 &&
		     		c14d1e4f94e0b300a6590ba5ffd55d255.IsShown() )
		{
			RefreshSelf();
			return;
		}
		
		if ( AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().IsAnyGUIShown() )
		{
			RefreshSelf();
			return;
		}
		
		if ( 	null != 	c913ed8a7e0c5bb0e757c9d89f3c7cc9b			&&
		    	c913ed8a7e0c5bb0e757c9d89f3c7cc9b.IsShown() )
		{
			RefreshSelf();
			return;
		}
		
		if ( 	null != 	ce15f7c93639593b44d4a9b4bf1052b52			&&
		    	ce15f7c93639593b44d4a9b4bf1052b52.IsShown() )
		{
			RefreshSelf();
			return;
		}
		
		if ( 	null != 	cf18564da06f28a904ab17d9fcc6ec7db			&&
		    	cf18564da06f28a904ab17d9fcc6ec7db.IsShown() )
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
		// The reward model is attached only when a "DUNGEON" object exists; otherwise the call
		// just logs a debug message.
		GameObject parent = GameObject.Find("DUNGEON");

		if (parent != null) 
		{
			GameObject model = MainManager.CreateMonsterCageRegard ();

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
