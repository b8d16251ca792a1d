/*
 * Handles the lab side of the lobby and keeps the lobby's player data in step. GoLabCallback first
 * checks whether a lab cut scene should play, and stops there if one does; otherwise it sets up
 * the lab's touch and bottom UI and, if a doctor id is pending, touches that doctor.
 * SetupLabCutScene rebuilds the characters on the lab stands. RefreshPartnerPetSpace respawns
 * partner pets and then calls RefreshPlayerInfo. RefreshPlayerNewContentsData merges partner
 * entries into the network player info and recomputes the new-item and new-partner flags. They
 * share the pending-lab fields, playerInfo and the spawned object lists.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl> {
	
	/// <summary>
	/// Cut-scene checks come first, and each one returns, so the lab UI setup and doctor touch
	/// below run only when no cut scene was started.
	/// </summary>
	public	void				GoLabCallback()
	{
		ProcGoLab((Constants.MENU_BUTTON_SE != 0));
		
		isBannerShowing = (_checkSeq != 0);
		if ( createCharUIObject != null )
		{		
			Destroy(createCharUIObject.gameObject);
			SetEndBanner((_bbyumUpdate != 0));
		}
		// Cut scenes are checked only in the player's own lobby; a friend's lobby goes straight to
		// the UI setup.
		if ( !isFriendLobby )
		{
			if ( IntroLabObject.CheckToPlayIntroLab() == true || FirstFusionLabObject.CheckToPlayIntroLab() == true )
			{
				NowCutScene(SceneType.FUSION, (_useMainScreen != 0), (_useMainScreen != 0));	// lab을 재생한다.
				NowCutScene((_inboxScene != 0));
				return;
			}
			// A pending doctor id counts only when it is neither _any nor 0. The pending fields
			// are cleared before the cut scene starts, so the doctor touch at the end of this
			// method cannot also run for the same request.
			if ( pendingLabForTutorial == true && pendingLabDoctorID != _any && pendingLabDoctorID != 0 )
			{
				if ( DoctorAfter.CheckPlay( pendingLabDoctorID ) )
				{
					pendingLabTargetItem = null;
					pendingLabDoctorID 	= _1;
					pendingLabForTutorial 		= (_falset != 0);
					ChangeLabCutScene();
					return;
				}
			}
			// The last won stage is checked against three event kinds: the default one, GROW_PET
			// and AFTER_BATTLE. Any one match plays the dialogue cut scene.
			if(SceneDialogue.CheckSpecialEvent(Network.Instance.lastWinBattleStage) || 
				SceneDialogue.CheckSpecialEvent(Network.Instance.lastWinBattleStage, (int)Constants.SDE.GROW_PET) || // 특정 펫이 성체가 되면 실행하게
				SceneDialogue.CheckSpecialEvent(Network.Instance.lastWinBattleStage, (int)Constants.SDE.AFTER_BATTLE)) // 필드에 따른 사후 이벤트 실행되게
			{
				NowCutScene((_useMainScreen != 0));
				return;
			}
			else if ( DoctorAfter.CheckPlayLast((Constants.USE_MAIN_SCREEN != 0)) )
			{
				ChangeLabCutScene();
				return;
			}
		}

		// Touch is enabled when isFriendLobby, taken as 1 or 0, equals MENU_BUTTON_SE.
		PlasmaFusion.GetGlobalInstance().EnableTouch((isFriendLobby ? 1 : 0) == (int)Constants.MENU_BUTTON_SE);
		PlasmaFusion.GetGlobalInstance().ProcActiveBottomUI(isFriendLobby);
		CommonUIBottomBtn.GetGlobalInstance().ProcChangeBottomUI((_isInbox != 0), (_isBattle != 0), (_isBotTomUI != 0), (_isTopAndBotTomUI != 0));
		lobbyBottomBar.gameObject.SetActive(Constants.MENU_BUTTON_SE != 0);
	
		// Uses the same validity test as the tutorial check. The doctor is touched only after the
		// bottom and top UI have been set up.
		if ( (pendingLabDoctorID != 0) && (pendingLabDoctorID != _any) )
		{				
			lobbyBottomBar.UseMainScreen(Constants.MENU_BUTTON_CHANGEGO == Constants.MENU_BUTTON_CHANGEGO);
			AbstractSingleton<Logger>.Instance.LOG_WARNING ("[F] LobbyUIControl::GoLabCallback() doctor : " + pendingLabDoctorID + ", _bDoctorUI : " + pendingLabForTutorial);
			
			Doctor doc = PlasmaFusion.GetGlobalInstance().GetDoctorObject(pendingLabDoctorID);
			PlasmaFusion.GetGlobalInstance().HideDoctorNameTag();
			
			// The pending item and id are consumed here and reset to null and _any, so a later
			// callback does not repeat the touch.
			doc.Touch(pendingLabTargetItem, (Constants.USE_MAIN_SCREEN != 0));
			
			pendingLabTargetItem = null;
			pendingLabDoctorID = _any;
			CommonUITopBar.GetGlobalInstance().RefreshUI((_TopHpMpUI != 0));
		}
		else
		{
			lobbyBottomBar.UseMainScreen(Constants.MENU_BUTTON_CHANGEGO == Constants.MENU_BUTTON_CHANGEGO);
			PlasmaFusion.GetGlobalInstance().ShowDoctorNameTag();
		}
	}
	
	/// <summary>
	/// Only FIELD_MAP and FUSION switch the cut scene; any other scene type still rebuilds the
	/// stands.
	/// </summary>
	public void				SetupLabCutScene()
	{
		if ( currentSceneType == SceneType.FIELD_MAP )
		{
			NowCutScene(SceneType.FUSION, (_useMainScreen != 0), (_isInbox != 0));
		}
		else if ( currentSceneType == SceneType.FUSION )
		{
			NowCutScene(SceneType.FUSION, (_useMainScreen != 0), (_useMainScreen != 0));
		}
		
		// Destroying the previous stand characters first stops repeated calls from stacking models
		// on the same stands.
		if ( spawnedCharacters != null )
		{
			foreach (GameObject t in spawnedCharacters)
			{
				Destroy(t);
			}
			spawnedCharacters.Clear();
		}
		
		// The array is indexed by byClass - 1, so byClass must lie in 1..DOCTOR_SEQ_MAX. The
		// initializer has five entries, so the sized array compiles only while DOCTOR_SEQ_MAX is
		// five.
		bool[] bActived = new bool[Constants.DOCTOR_SEQ_MAX]{false,false,false,false,false};
		List<Player> myCharacters = Network.Instance.GetMyCharacters();
		int i_1 = 0;
		// i_1 counts filled stands across both loops. The player's own class is marked active but
		// never placed. For example, with owned classes 1, 2 and 4 and current class 2, stand 0
		// gets class 1 and stand 1 gets class 4; the missing classes 3 and 5 then take stands 2
		// and 3.
		foreach ( Player pp in myCharacters )
		{
			bActived[pp.byClass-1] = true;
			if ( pp.byClass == Network.Instance.GetMyInfo().byClass )
				continue;
			
			GameObject player = MainManager.CreateOtherPlayer(pp, false, false, true, true); 
			player.transform.parent			= characterStands[i_1].transform;
			player.transform.localPosition	= Vector3.zero;
			player.transform.localRotation	= Quaternion.identity;
			
			Transform t				= c1baad15634e4aacdac6979e955334bbb[i_1];
			if ( t != null )
			{
				t.gameObject.SetActive( Constants.USE_MAIN_SCREEN == Constants.USE_MAIN_SCREEN );
			}
			
			spawnedCharacters.Add(player);
			i_1++;
		}
		
		for ( int i=0; i < (int)Constants.DOCTOR_SEQ_MAX; i++ )
		{
			if ( bActived[i] == false )
			{
				int seq = i+1;				
				// A missing class whose sequence is CJM is skipped unless useScientist is set, so
				// its stand is not used.
				if ( seq == (int)Constants.DOCTOR_SEQ.CJM && AbstractSingleton<GameDB>.Instance.GetOtherData().useScientist == false)
					continue;
				Player pp = MainManager.GetAnyPlayerInfo(i+1, (byte)Constants.GRADE.GRADE_1, Constants.RETURN_0, Constants.RETURN_0, true);
				pp.slot = (byte)i;
				GameObject player = MainManager.CreateOtherPlayer(pp, false, false, true, true); 
				player.transform.parent			= characterStands[i_1].transform;
				player.transform.localPosition	= Vector3.zero;
				player.transform.localRotation	= Quaternion.identity;
				
				Transform t				= c1baad15634e4aacdac6979e955334bbb[i_1];
				if ( t != null )
				{
					t.gameObject.SetActive( Constants.USE_MAIN_SCREEN == Constants.USE_MAIN_SCREEN );
				}
				
				spawnedCharacters.Add(player);
				i_1++;
			}
		}
	}

	public void					RefreshPartnerPetSpace()
	{
		if ( partnerPets != null )
		{
			foreach ( GameObject pet in partnerPets )
			{
				Destroy(pet);
			}
			
			partnerPets.Clear();
		}
		
		// When there are no partners, partnerPets stays as it was after the clear above, and no
		// pets spawn.
		if ( playerInfo.partners != null && playerInfo.partners.Length > 0 )
		{
			partnerPets = new List<GameObject>();
			int i=0;
			float fAngle = 0, fdistance;
			
			foreach ( Player ppp in playerInfo.partners )
			{
				// Only SPAWN-status partners get a pet. Because i counts spawned pets only, the
				// spacing has no gaps for skipped partners.
				if ( ppp.status == (int)Constants.PARTNER_STATE.SPAWN )
				{
					GameObject createPrefab = MainManager.LoadPrefabObject(Prefabs.PartnerPetSpawn, ppp, true, false);
					// Without the sphere collider, the pet keeps its prefab placement but is still
					// tracked for later destruction.
					if ( charImage_sphereCollider != null )
					{
						fAngle				= Defines.HALF_HALF;
						// Each pet sits __DOUBLE__ forward of the character image and is offset
						// sideways by (i - HALF_HALF) times __DOUBLE__ squared, so successive pets
						// line up along the image's right axis.
						fdistance			= (i - fAngle) * Defines.__DOUBLE__ * Defines.__DOUBLE__;
						Vector3 vMinusX		= (charImage_rotation * Vector3.forward) * Defines.__DOUBLE__;
						Vector3 vRight		= (charImage_rotation * Vector3.right) * fdistance;					
						createPrefab.transform.parent		= charImage_sphereCollider.transform.parent;
						createPrefab.transform.position		= charImage_sphereCollider.transform.position + vMinusX + vRight;
						createPrefab.transform.rotation		= charImage_rotation;
					}
					
					partnerPets.Add(createPrefab);
					
					++i;
				}
			}
			
		}
		
		if ( lobbyPlayer != null )
		{
			AbstractLogic logic		= lobbyPlayer.GetComponent<AbstractLogic>();
			if ( logic != null )
			{
				logic.SetRenderAfterShow((_false != 0));
			}
		}
		
		RefreshPlayerInfo();
		
		if ( !isFriendLobby )// 자신의 로비
		{
			InventoryUIControl ctrl = AbstractGlobalInstance<InventoryUIControl>.GetGlobalInstance();
			if ( null != ctrl )
			{
				ctrl.RefreshPlayerInfo();
			}
		}
	}
	
	public 	void				RefreshPlayerInfo()
	{
		// The home player panel is updated only on the field map; in other scenes this call does
		// nothing.
		if(currentSceneType == SceneType.FIELD_MAP)
		{	
			homeUIControl.SetPlayerInfoUI(playerInfo, lobbyPlayerParameter);
		}
		
	}
	
	public void				RefreshPlayerNewContentsData()
	{
		if (!isFriendLobby)
		{
			Player current = Network.Instance.GetMyInfo();
			// For each network partner, the first lobby partner with the same uuiddb replaces it,
			// but only when the network status is SPAWN or STANDBY.
			if (current.partners != null && playerInfo.partners != null)
			{
				for (int i = 0; i < current.partners.Length; ++i)
				{
					for (int j = 0; j < playerInfo.partners.Length; ++j)
					{
						if (current.partners[i].uuiddb == playerInfo.partners[j].uuiddb)
						{
							if (current.partners[i].status == (int)Constants.PARTNER_STATE.SPAWN
								|| current.partners[i].status == (int)Constants.PARTNER_STATE.STANDBY)
							{
								current.partners[i] = playerInfo.partners[j];
							}
							break;
						}
					}
				}
			}
			
			// After this, playerInfo refers to the network's own player object, so the flag
			// changes below apply to it directly.
			playerInfo = Network.Instance.GetMyInfo();
			Player mine = playerInfo;
			
			// new info
			if (mine.items != null)
			{
				// On the first call, the snapshot copies the array's references and clears every
				// new flag. isNewItem is assigned through foreach variables, so CommonItem is a
				// class, and both arrays share the same item objects.
				if (mine.oldItems == null)
				{
					mine.oldItems = new CommonItem[mine.items.Length];
					System.Array.Copy(mine.items, mine.oldItems, mine.items.Length);
					
					foreach (CommonItem item in mine.items)
					{
						item.isNewItem = (_false != 0);
					}
				}
				else
				{
					// On later calls, an item matching a snapshot entry by both uuid and itemid
					// has its flag cleared; any other item keeps its current flag. The snapshot is
					// not updated here.
					foreach (CommonItem item in mine.items)
					{
						foreach (CommonItem old in mine.oldItems)
						{
							if (item.uuid == old.uuid
								&& item.itemid == old.itemid)
							{
								item.isNewItem = (_false != 0);
								break;
							}
						}
					}
				}
			}
			if (mine.partners != null)
			{
				if (mine.oldPartners == null)
				{
					mine.oldPartners = new Player[mine.partners.Length];
					System.Array.Copy(mine.partners, mine.oldPartners, mine.partners.Length);
					
					foreach (Player partner in mine.partners)
					{
						partner.isNewPartner = (_false != 0);
					}
				}
				else
				{
					// Partners are matched by uuiddb alone, unlike items.
					foreach (Player partner in mine.partners)
					{
						foreach (Player old in mine.oldPartners)
						{
							if (partner.uuiddb == old.uuiddb)
							{
								partner.isNewPartner = (_false != 0);
								break;
							}
						}
					}
				}
			}
			
			// friend/partner button enable by last stage & friend/partner count
			if (mine.lastStage >= AbstractSingleton<GameDB>.Instance.GetOtherData().showFriendButtonStage
				|| Network.Instance.GetFriendCount() > _mnLT)
			{
				// These buttons are only ever switched on here, never off.
				homeUIControl.ToggleMenuButton(HomeUIControl.MENU_BUTTON_TYPE.FRIENDS, (_true != 0));
			}
			if (mine.lastStage >= AbstractSingleton<GameDB>.Instance.GetOtherData().showPartnerButtonStage
				|| (mine.partners != null && mine.partners.Length > _mnLT))
			{
				homeUIControl.ToggleMenuButton(HomeUIControl.MENU_BUTTON_TYPE.MY_PET, (_true != 0));
			}
			
			RefreshNewContentsUI();
			
			if (inventoryUIControl != null
				&& inventoryUIControl.gameObject.activeInHierarchy)
			{
				inventoryUIControl.RefreshInventory(true);
			}
		}
		// This runs for a friend's lobby too, handing whatever playerInfo currently holds to the
		// partner UI.
		if (null != partnerUIControl)
		{
			partnerUIControl.SetOwnerPlayer(playerInfo);
			if (partnerUIControl.gameObject.activeInHierarchy)
			{
				partnerUIControl.ReloadDataAndShowPartnerUI();
			}
		}
	}
}
