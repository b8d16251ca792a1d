/*
 * Builds and manages the lobby's player model and routes lobby menu and battle-mode button
 * touches. EnterLobby creates the own or friend player under charImage_sphereCollider and
 * refreshes the top bar and earth view. The arena button starts a chain of network callbacks:
 * SendArenaReadyCallback, then SendArenaOpponentCallback, TouchArenaStart, and finally
 * SendArenaStartCallback, which enters a PVP stage. Each callback is named by string in a
 * CallbackHandler, so those strings must stay in step with the method names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl>
{
	//진입 방
	public void EnterLobby()
	{
		//try to find lobby grid node and login
		if(charImage_sphereCollider != null && Network.Instance.loginResult == NetworkResult.SUCCESS) {

				// Entry needs both the sphere collider and a successful login; otherwise the else
				// branch shows zero currency and tickets.
				RefreshTopBarContents(true);

				// The previous lobby model is destroyed first, so repeated entries never leave two
				// models under the collider.
				if(lobbyPlayer != null){
					Destroy(lobbyPlayer);
				}
				
				//create my player
				if(isFriendLobby == false){
					lobbyPlayer = MainManager.CreateMyPlayer(false);

					RefreshPlayerNewContentsData ();
				}
				else {
					// In a friend lobby the model is built from playerInfo rather than the
					// logged-in player, and ChangeAvatar below is skipped.
					lobbyPlayer = MainManager.CreateOtherPlayer(playerInfo, false, false, false, false);
				}
				// Both the own and the friend model are marked as not mine.
				lobbyPlayer.GetComponent<NetworkObject>().GetLogic().setIsMine( false );
				
				// The model is reset to the collider's origin with no rotation and unit scale, so
				// it follows the collider's transform.
				lobbyPlayer.transform.parent = charImage_sphereCollider.transform;
				lobbyPlayer.transform.localPosition = Vector3.zero;
				lobbyPlayer.transform.localRotation = Quaternion.identity;
				lobbyPlayer.transform.localScale = Vector3.one;
				
				lobbyPlayerParameter = lobbyPlayer.GetComponent<Parameter>();
				
				RefreshPlayerInfo();

				InitEarth ();

				if( isFriendLobby == false ) {
					ChangeAvatar ();
				}
		}
		else {
			//error
			AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().ShowTopBarCurrency(0, 0, 0, 0);
			AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().SetTopBarTicket(0);
		}
	}
	
	public GameObject GetMyLobbyPlayer()
	{
		return lobbyPlayer;
	}
	
	/// <summary>
	/// Re-attaches the lobby model to the collider with the same local reset as EnterLobby and
	/// turns its collider back on; it does nothing if either object is missing.
	/// </summary>
	public void SetGroundCollider()
	{
		if(lobbyPlayer != null){
			if(charImage_sphereCollider != null) {
				lobbyPlayer.transform.parent = charImage_sphereCollider.transform;
				lobbyPlayer.transform.localPosition = Vector3.zero;
				lobbyPlayer.transform.localRotation = Quaternion.identity;
				lobbyPlayer.transform.localScale = Vector3.one;
				lobbyPlayer.collider.enabled = true;
			}
		}	
	}
	
	public void RefreshLobbyPlayerData()
	{
		// The "OtherPlayer" object is updated from playerInfo and is skipped when no such object
		// exists.
		GameObject player = GetPlayer();
		if(player){
			PlayerLogic logic = player.GetComponent<NetworkObject>().GetLogic() as PlayerLogic;			
			logic.SetPlayerData(playerInfo, false, false, false);
		}
	}
	
	public void RefreshTopBarContents(bool withTicket)
	{
		// header
		Player player = Network.Instance.GetMyInfo();
		AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().ShowTopBarCurrency(player.gold, player.cash, player.heart, player.PEB);
		// Currency is always refreshed; the ticket count only when withTicket is true.
		if( withTicket == true ) AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().SetTopBarTicket(player.ticket);
	}
	
	private GameObject GetPlayer()
	{
		// The scene search runs only while the cached reference is null, so later calls reuse the
		// found object.
		if(otherPlayerObject==null)
		{
			otherPlayerObject = GameObject.Find("OtherPlayer");
		}
		return otherPlayerObject;
	}
	
	public void TouchMenuButton(GameObject sender)
	{
		// Touches are refused while the UI is busy, and SetCurrentMenu is not updated in that
		// case.
		if(!IsTouchable())
		{
			AbstractSingleton<Logger>.Instance.LOG_WARNING("TouchMenuButton try fail : busy");
			return;
		}
		
		GameObject player = GetPlayer();
		AbstractSingleton<Logger>.Instance.DE_LOG("TouchMenuButton try : " + sender.name);
		
		switch(sender.name)
		{
			case "Btn_StickerShop":
			{
			break;
			}
			case "MenuInfoButton":
			{
			ShowFriendList(true, null);
			break;
			}
			case "InventoryButton":
			{
				if(isFriendLobby == true)
				{
					AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowFriendInfoUIBody(playerInfo, true);
				}
				else
				{
					ShowInventory(true, false);
				}
			break;
			}
			case "ShopButton":
			{
			ShowShop(true, 0, null, true);
			break;
			}
			case "BookshelfButton":			
			{
			ShowBookshelf(true);
			break;			
			}
			case "betButton":
			{
			ShowPrivateRoomList(true);
			break;
			}
			case "GachaButton":
			{
			AbstractSingleton<MainManager>.Instance.LoadGachaInfo(true, 0);
			break;
			}
			case "battleButton":
			{
			ChangeChannelType(true);
			break;
			}
			case "OtherUserBattleButton":
			{
			AbstractSingleton<MainManager>.Instance.platform.LinkToEvent();
			ShowSaleEventPopup();
			}
			break;
		}
		
		// Every name that gets past the busy check is recorded as the current menu, including
		// names that match no case.
		AbstractSingleton<MainManager>.Instance.SetCurrentMenu(sender.name);
	}
	
	private void RefreshSoundButtonRotation()
	{
		if(soundButtonObject)
		{
			Transform target = soundButtonObject.transform;
			float x = 0.0f;
			float y = 0.0f;
			int z;
			if(AbstractSingleton<Sound>.Instance.IsSoundOn())
			{
				z = 0;
			}
			else
			{
				z = 180;
			}
			// The sound button turns 180 degrees around z when sound is off and sits at 0 when it
			// is on.
			target.localEulerAngles = new Vector3(x, y, (float)z);
		}
	}
	
	public void TouchBattleModeButton(GameObject sender)
	{
		if (isFriendLobby == true) return;

		if(!IsTouchable())
		{
			AbstractSingleton<Logger>.Instance.LOG_WARNING("TouchBattleModeButton try fail : busy");
			return;
		}

		AbstractSingleton<Logger>.Instance.DE_LOG("TouchBattleModeButton try : " + sender.name);
		
		GameObject player = GetPlayer();

		// Any items held in the other player's InventoryBox are cleared before a mode is chosen.
		if(null != otherPlayerObject && otherPlayerObject.GetComponent<InventoryBox>()) otherPlayerObject.GetComponent<InventoryBox>().Clear ();
			
		battleModeButtonName = sender.name;

		// stageType is reset to 0 here; the arena path sets it to the arena type later in
		// SendArenaStartCallback.
		AbstractSingleton<MainManager>.Instance.stageType = 0;

		switch(battleModeButtonName)
		{
		case "NormalButton":
			AbstractSingleton<MainManager>.Instance.gameMode = GameMode.PVE;
		break;
		
		case "EventButton":
			AbstractSingleton<MainManager>.Instance.gameMode = GameMode.PVE_EVENT;
			break;

		case "WorldButton":
		{
				int limitLevel = GameDB.Formula.GetWorldPlayLimitedLevel();
				// Entry is allowed when the level reaches the limit: with a limit of 10, level 10
				// passes and level 9 gets the popup, with 10 put into the text.
				if(limitLevel <= Network.Instance.GetMyInfo().level)
				{			
					Preference.IsWorldOffPlayAll = false;
					
					if (null != homeUIControl)
					{
						homeUIControl.InitMoveDungeonButtons();
					}	
					
					Network.Instance.SendDungeonUnlimitedReady( new CallbackHandler(this.gameObject, "ShowDungeonUnlimitedUICallback", true) );
				}
				else
				{
					string message = string.Format(GameDB.GetLocalizedString ("[New_UI]world_limit_text"), limitLevel);
					AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, message, true, null, null,
																						UIWidget.Pivot.Center, string.Empty, string.Empty);
				}
		}
		// World returns here rather than breaking, so the stage list load and SetCurrentMenu at
		// the end of this method are skipped. The screen change happens in ShowDungeonUnlimitedUICallback.
		return;

		case "ArenaButton":
		{
			// This uses the same level rule as World, with the arena limit; on success the arena
			// callback chain begins.
			int limitLevel = GameDB.Formula.GetArenaPlayLimitedLevel();
			if(limitLevel <= Network.Instance.GetMyInfo().level)
			{			
				Preference.IsWorldOffPlayAll = false;
				
				if (null != homeUIControl)
				{
					homeUIControl.InitMoveDungeonButtons();
				}				
				
				Network.Instance.SendArenaReady( new CallbackHandler(this.gameObject, "SendArenaReadyCallback", true) );
			}
			else
			{
				string message = string.Format(GameDB.GetLocalizedString ("[New_UI]arena_limit_text"), limitLevel);
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, message, true, null, null,
																					UIWidget.Pivot.Center, string.Empty, string.Empty);
			}
		}
		return;
		}


		{
			// Only EventButton and unmatched names reach this block, because World and Arena
			// return earlier; NormalButton skips the stage list load, while EventButton loads it
			// with GoEarthCallback.
			if ( battleModeButtonName != "NormalButton" )
			{
			Network.Instance.LoadStageList( new CallbackHandler(this.gameObject, "GoEarthCallback", true) );
			}
		}

		AbstractSingleton<MainManager>.Instance.SetCurrentMenu(sender.name);
	}

	private void SendArenaReadyCallback(object data)
	{
		// The arena ready and opponent steps treat a result of 1 as success, while
		// SendArenaStartCallback treats 0 as success.
		int result = (int)(data);
		if(result == 1)
		{		
			SendArenaOpponent(true);
		}
	}
	
	private void SendArenaOpponentCallback(object data)
	{
		int result = (int)(data);
		if(result == 1)
		{
			TouchArenaStart();
		}
	}
	
	//아레나 티켓 수 제한 체크
	private void TouchArenaStart()
	{
		int max = GameDB.Formula.GetArenaMaxTicket();
		// A run is allowed while the play count is below the maximum: with a maximum of 5, a count
		// of 4 starts a run and a count of 5 shows the insufficient-ticket popup.
		if(max > Network.Instance.GetMyInfo().arenaPlayCount)
		{
			List<Player> lsArenaPlayer = Network.Instance.GetArenaOpponent();
			// At least three opponents are required, and the entry at index 2 is used as the
			// target.
			if( 3 <= lsArenaPlayer.Count)
			{
				int myLevel = 2;
				Network.Instance.SendArenaStart(lsArenaPlayer[myLevel].uuiddb,  new CallbackHandler(this.gameObject, "SendArenaStartCallback", true));
			}
			else
			{
				//상대를 찾을수 없다.
				AbstractSingleton<Logger>.Instance.LOG_ERROR("TouchArenaStart Opponent Error");
			}
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, GameDB.GetLocalizedString("[New_UI]arena_insufficient_tickets"), true, null, null,
																				UIWidget.Pivot.Center, string.Empty, string.Empty);
		}
	}
	
	private void SendArenaStartCallback(object data)
	{
		StageObject.StageStartResult cbMessage = (StageObject.StageStartResult)(data);
		if(0 == cbMessage.result)
		{
			// The target uuid returned by the server is looked up among the loaded arena
			// opponents; if it is absent, only an error is logged.
			Player target = Network.Instance.FindArenaOpponentPlayer(cbMessage.targetuuid);
			if (target != null)
			{
				AbstractSingleton<MainManager>.Instance.PvPTarget = target;
				AbstractSingleton<MainManager>.Instance.stageType = Definitions.STAGE_TYPE_ARENA;				
				AbstractSingleton<MainManager>.Instance.enteringStage = "EnemyIndexOrder";
				AbstractSingleton<MainManager>.Instance.EnterStage(GameMode.PVP);
			}
			else
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("SendArenaStartCallback Fail");
			}
		}
	}
	
	
	public void GoToEarthScene(object mapData)
	{
		// The call is ignored while a panel is open, so the stored map data is left unchanged in
		// that case.
		if (isPanelOpen) return;
		earthSceneMapData = mapData;
		
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowSystemMessageBox_Processing (true, "put_startAni_earth_scene");
		
		SceneType sceneType = SceneType.STAGE;
		SwitchScene(sceneType, true, false);
	}
}
