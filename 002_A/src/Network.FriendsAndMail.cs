/*
 * Keeps the client-side copy of the player's partners, gold, friend lists and mail box in step
 * with server replies, and handles the login reply. Setter methods replace or patch the shared
 * fields (_myPlayer, _myFriendList, _friendRequestList, _friendRecommendedList, _mailBox). When
 * their callback flag is set, they fire the matching CallbackFor method. Login runs in two steps:
 * SetLoginResult stores the raw packet and, on success, applies the login info and requests the
 * character list, and ParseLoginPacket reads the stored packet later. CanBuy checks a balance
 * before a purchase, records the currency and, on a shortfall, opens a popup whose confirm handler
 * opens the shop.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Collections.Generic;


using System.Text;

public partial class Network : ZTCPPacket {
	/// <summary>
	/// Finds the partner by uuiddb and sets its AP and timer; the sign of refreshTime picks the
	/// status. Positive means deselected with the timer kept, negative means charging with the
	/// timer reset to 0, and 0 keeps the current status. For example, refreshTime -5 gives status
	/// CHARGING and RefreshTime 0. An unknown uuid or a null partner list changes nothing.
	/// </summary>
	public void SetPartnerAP(long partnerUUID, int partnerAP, long refreshTime){
		if( _myPlayer.partners != null ){
			foreach(Player partner in _myPlayer.partners ){
				if( partner.uuiddb == partnerUUID ){
					partner.partnerAP = partnerAP;
					partner.RefreshTime = refreshTime;
					if(partner.RefreshTime > 0){
						partner.status = SERVERCONSTANTS.PARTNER_STATUS_DESELECTED;
					}else if(partner.RefreshTime < 0){
						partner.status = SERVERCONSTANTS.PARTNER_STATUS_CHARGING;
						partner.RefreshTime = 0;
					}
					break;
				}
			}
		}
	}
	/// <summary>
	/// Resets the matching partner to zero AP, no timer and deselected, and moves it to the highest
	/// battle slot for the player's current level as given by Utility.GetMaxPartnerSlot.
	/// </summary>
	public void ChargePlayerPartner(long uuid){
		if( _myPlayer.partners != null ){
			foreach(Player partner in _myPlayer.partners ){
				if( partner.uuiddb == uuid ){
					partner.partnerAP = 0;
					partner.RefreshTime = 0;
					partner.status = SERVERCONSTANTS.PARTNER_STATUS_DESELECTED;
					partner.battleslot = (byte)Utility.GetMaxPartnerSlot(_myPlayer.level);
					break;
				}
			}
		}
	}
	/// <summary>
	/// Always stores the new gold. The top bar label and the gold sound are only touched when
	/// refresh is true, and the sound also needs playSound, so refresh false sets gold silently.
	/// </summary>
	public void SetPlayerGold(int gold, bool playSound = true, bool refresh = true){
		_myPlayer.gold = gold;
		if( refresh ){
			CommonUITopBar topDialogue = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
			if( null != topDialogue ){
				// The second argument is true only for a nonzero amount.
				topDialogue.SetGoldLabel(gold, (gold != 0));
			}
			if( playSound ){
				Sound.Instance.PlayEffectSound(null, CONSTANTS.SOUND_GOLD);
			}
		}
	}

	/// <summary>
	/// Only updates friends already in _myFriendList; an unknown uuid is logged and ignored. Apart
	/// from the log text, it has the same effect as ModifyFriendPromoteTime.
	/// </summary>
	public void SetFriendPromoteTime(long uuid, long time){
		CommonFriend friend;
		if( _myFriendList.TryGetValue(uuid, out friend) ){
			friend.lastpromotetime = time;
		} else {
			Logger.Instance.DE_LOG("no exist friend uuid:"+uuid);
		}
	}

#region Friend
	/// <summary>
	/// Stores the caller's dictionary by reference as the live friend list, so later AddFriend or
	/// RemoveFriend calls change that same dictionary.
	/// </summary>
	public void SetFriendList(Dictionary<long, CommonFriend> friends, bool callback = true){
		_myFriendList = friends;
		if( callback ){
			CallbackForFriendList();
		}
	}
	public void SetFriendRequestList(Dictionary<long, CommonFriend> friends, bool callback = true){
		_friendRequestList = friends;
		if( callback ){
			CallbackForFriendRequestList();
		}
	}

	public void SetFriendRecommendedList(Dictionary<long, CommonFriend> friends, bool callback = true){
		_friendRecommendedList = friends;
		if( callback ){
			CallbackForFriendRecommendedList();
		}
	}

	/// <summary>
	/// Removing an absent uuid does nothing; the live dictionary itself is returned.
	/// </summary>
	public Dictionary<long, CommonFriend> RemoveFriendRequest(long uuid) {
		_friendRequestList.Remove(uuid);
		return _friendRequestList;
	}

	public Dictionary<long, CommonFriend> RemoveFriendRecommended(long uuid) {
		_friendRecommendedList.Remove(uuid);
		return _friendRecommendedList;
	}

	/// <summary>
	/// A uuid of 0 is skipped, and an existing uuid is overwritten rather than added twice.
	/// </summary>
	public Dictionary<long, CommonFriend> AddFriend(CommonFriend friend) {
		if( friend.uuid != 0 ){
			_myFriendList[friend.uuid] = friend;
		}
		return _myFriendList;
	}

	public Dictionary<long, CommonFriend> GetFriendList() {
		return _myFriendList;
	}

	public int GetFriendCount() {
		return _myFriendList.Count;
	}

	public Dictionary<long, CommonFriend> RemoveFriend(long uuid) {
		_myFriendList.Remove(uuid);
		return _myFriendList;
	}

	public void ModifyFriendPromoteTime(long uuid, long time) {
		CommonFriend friend;
		if( _myFriendList.TryGetValue(uuid, out friend) ){
			friend.lastpromotetime = time;
		} else {
			Logger.Instance.DE_LOG("[Error : Promote Failed] Friend not exist uuid : "+uuid);
		}
	}

	public void ModifyFriendPresentTime(long uuid, long time) {
		CommonFriend friend;
		if( _myFriendList.TryGetValue(uuid, out friend) ){
			friend.lastsendtime = time;
		} else {
			Logger.Instance.DE_LOG("[Error : Send Failed] Friend not exist uuid : "+uuid);
		}
	}
#endregion

#region mail
	/// <summary>
	/// Stores the list by reference, as the friend setters do.
	/// </summary>
	public void SetMailList(List<CommonMail> mails, bool callback = true){
		_mailBox = mails;
		if( callback ){
			CallbackForMailList();
		}
	}
	/// <summary>
	/// A uuid of 0 returns null without searching; otherwise the first mail with that uuid is
	/// returned, or null when none matches.
	/// </summary>
	public CommonMail FindMail(long uuid){
		if( uuid == 0 ){
			return null;
		}
		return _mailBox.Find(delegate(CommonMail mail) {
			return( mail.uuid == uuid );
		});
	}
	/// <summary>
	/// A uuid of 0 empties the whole mail box instead of matching mails whose uuid is 0. Any other
	/// uuid removes every mail that has it.
	/// </summary>
	public List<CommonMail> RemoveMail(long uuid){
		if( uuid == 0 ){
			_mailBox.Clear();
		} else {
			_mailBox.RemoveAll(delegate(CommonMail mail) {
				return( mail.uuid == uuid );
			});
		}
		return _mailBox;
	}

	/// <summary>
	/// A null list leaves the mail list untouched; each id removes every mail with that uuid.
	/// </summary>
	public List<CommonMail> RemoveMail(List<long> uuidList){
		if( null != uuidList ){
			foreach(var uuid in uuidList)	_mailBox.RemoveAll(delegate(CommonMail mail) {
				return( mail.uuid == uuid );
			});
		}
		return _mailBox;
	}

#endregion

	/// <summary>
	/// Clears the login-sent flag and keeps the packet for ParseLoginPacket to read later. On
	/// success, SetLoginInfo runs before anything else, and then the plasma fusion info is sent.
	/// </summary>
	public void SetLoginResult(int result, Player info, ZPacketOut _data = null){
		Logger.Instance.DE_LOG(" SetLoginResult : result == " + result );
		this.loginResult = result;
		this._isLoginSent = false;
		this._loginPacket = _data;
		this._loginResultTime = Definitions.ElapsedMillisecondsFromEpochToNow();
		if( null != _loginPacket ) {
			this._loginResultTime = Definitions.ElapsedMillisecondsFromEpochToNow();
		}
			
		if (result == LoginResult.SUCCESS) {
			SetLoginInfo(info); // keep first.
			SendPlasmaFusionInfo();

			// The reply to this request is delivered to GetCharacterListResult on this gameObject.
			if( AbstractSingleton<ResourceManager>.Instance.IsInitPatchFinished() ) { // initialPatch, we update all resource patches in InitialResourcePatchScene
				if( AbstractSingleton<MainManager>.Instance.clientOnly == false ){
					Network.Instance.GetCharacterList(new CallbackHandler(gameObject, "GetCharacterListResult", true)); // getcharacterlist before got login info, as we need not to parse login packets, but parse character list packets
				}//else saved pvp match.dat won't be applied.
			}

			//We have to reset our own networkID, because On login with re-entering server, networkID can be different with before server connection.
			if( AbstractSingleton<MainManager>.Instance.stageObject != null && AbstractSingleton<MainManager>.Instance.stageObject.GetMyPlayer() != null && AbstractSingleton<MainManager>.Instance.stageObject.GetMyPlayer().GetNetworkObject() != null ) {
				AbstractSingleton<MainManager>.Instance.stageObject.GetMyPlayer().GetNetworkObject().networkID = NUID.MakeNetworkUID(info.uuid);
			}
		}

		// The server response callback fires for every result, whether or not login succeeded.
		CallbackServerResponse(PROTOCOL.kLogin, result);
		
	}

	public void ParseLoginPacket(){ // will be delayted until all network packet data in onRecv are dispatched to all other objects in the current scene.
		if( null != _loginPacket ) {
			Logger.Instance.DE_LOG(" ParseLoginPacket()");
			// LoginCommand.ReadLoginResult can overwrite lastStage; the value saved here is put
			// back afterwards so the client keeps the one it had before parsing.
			int prevLastStage = _myPlayer.lastStage; // out scene application will also set last stage while BeginLoginCompete, we need to prevent this.
			LoginCommand.ReadLoginResult(_loginPacket);
			// Clearing the packet makes later calls do nothing, so each stored packet is read only
			// once.
			_loginPacket = null;
			_myPlayer.lastStage = prevLastStage; // this is server effect, should not be applied here by client
		}
	}

	/// <summary>
	/// Marks the character list as received and reloads the lobby UI state if that UI exists; the
	/// data argument is not read.
	/// </summary>
	public void GetCharacterListResult(object data){
		_isCharacterListReceived = true;

		var lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		if( lobbyUI != null ) {
			lobbyUI.StateReload();
		}
	}
	

#region Buy Currency validator
	/// <summary>
	/// Records the currency for GoToShopFromPopup even when the check passes. GOLD and FP compare
	/// the raw balance, while CASH and PEB first subtract counts taken from MainManager. For
	/// example, cash 100 with 30 subtracted and a price of 80 gives 70, which is below 80, so the
	/// result is false.
	/// </summary>
	public bool CanBuy(Currency currency, int price, bool showPopup = true) {
		currentCurrency = currency;
		
		switch(currency) {
		case Currency.GOLD:
			if (_myPlayer.gold >= price)
				return true;
			
			// On a shortfall, the popup for every currency routes its confirm to
			// GoToGoldShopFromPopup.
			if(showPopup){
				MainManager mainMan = AbstractSingleton<MainManager>.Instance;
				mainMan.GetCommonGUIControl().ShowMessagePopupForJustText(
					GameDB.GetLocalizedString("POPUP_TEXT_STATIC_2")
					, string.Format(GameDB.GetLocalizedString("POPUP_TEXT_DYNAMIC_2"), Definitions.GetCurrencyName((int)currency))
					, true
					, gameObject
					, "GoToGoldShopFromPopup"
					, UIWidget.Pivot.TopLeft
					);
			}
			return false;
		case Currency.FP:
			if(_myPlayer.heart >= price)
				return true;
			
			if(showPopup){
				MainManager mainMan = AbstractSingleton<MainManager>.Instance;
				mainMan.GetCommonGUIControl().ShowMessagePopupForJustText(
					GameDB.GetLocalizedString("POPUP_TEXT_STATIC_2")
					, string.Format(GameDB.GetLocalizedString("POPUP_TEXT_DYNAMIC_3"), Definitions.GetCurrencyName((int)currency))
					, true
					, gameObject
					, "GoToGoldShopFromPopup"
					, UIWidget.Pivot.TopLeft
					);
			}
			return false;
		case Currency.CASH:
			if(_myPlayer.cash - AbstractSingleton<MainManager>.Instance.GetBlingIAPCount() >= price)
				return true;
			
			if(showPopup){
				// Only the CASH popup appends the shop notice and tip lines to its message.
				string messageTip = "\n" + GameDB.GetLocalizedString("SHOP_NOTICE") + "\n";
				messageTip += GameDB.GetLocalizedString("SHOP_TIP_1") + "\n";
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
					GameDB.GetLocalizedString("POPUP_TEXT_STATIC_2")
					, string.Format(GameDB.GetLocalizedString("POPUP_TEXT_DYNAMIC_1"), Definitions.GetCurrencyName((int)currency)) + messageTip
					, true
					, gameObject
					, "GoToGoldShopFromPopup"
					, UIWidget.Pivot.TopLeft
					);
			}
			return false;
		case Currency.PEB:
			if(_myPlayer.PEB - AbstractSingleton<MainManager>.Instance.GetBlingCLPCount() >= price)
				return true;
			
			if(showPopup){
				MainManager mainMan = AbstractSingleton<MainManager>.Instance;
				mainMan.GetCommonGUIControl().ShowMessagePopupForJustText(
					GameDB.GetLocalizedString("POPUP_TEXT_STATIC_2")
					, string.Format(GameDB.GetLocalizedString("POPUP_TEXT_DYNAMIC_5"), Definitions.GetCurrencyName((int)currency))
					, true
					, gameObject
					, "GoToGoldShopFromPopup"
					, UIWidget.Pivot.TopLeft
					);
			}
			return false;
		}
		// A currency outside the four cases is logged as an error and the method returns true.
		Logger.Instance.LOG_ERROR("not supported currency "+currency);
		return true;
	}
	/// <summary>
	/// Each popup handler here opens the shop UI from home only when the popup reports true.
	/// </summary>
	public void GoToGemShopFromPopup(bool result){
		if(true == result){
			AbstractSingleton<MainManager>.Instance.GoToHome(true, MAIN_UI_GROUP.SHOP_UI);
		}
	} 
	public void GoToPEBShopFromPopup(bool result){
		if(true == result){
			AbstractSingleton<MainManager>.Instance.GoToHome(true, MAIN_UI_GROUP.SHOP_UI);
		}
	} 
	public void GoToGoldShopFromPopup(bool result){
		if(true == result){
			AbstractSingleton<MainManager>.Instance.GoToHome(true, MAIN_UI_GROUP.SHOP_UI);
		}
	}
	/// <summary>
	/// Logs the popup result and, on confirm, goes to the shop UI from home as the handlers above
	/// do.
	/// </summary>
	public void GoToShopFromPopup(bool result){
		Logger.Instance.DE_LOG("GoToShopFromPopup result : " + result);
		if(true == result){
			MenuState k = MenuState.MenuShop;
			if(currentCurrency == Currency.CASH) {
				k = MenuState.MenuShopBling;
			}else if(currentCurrency == Currency.GOLD) {
				k = MenuState.MenuGoldShop;
			}else if(currentCurrency == Currency.PEB) {
				k = MenuState.MenuPEBShop;
			}
			AbstractSingleton<MainManager>.Instance.GoToHome(true, MAIN_UI_GROUP.SHOP_UI);
		}
	} 
	
	#endregion Buy Currency validator
}
