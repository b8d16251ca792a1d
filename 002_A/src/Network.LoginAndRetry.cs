/*
 * Sends the login and stage-start requests to the server and, for a fixed set of protocols, keeps
 * the last sent packet in a lazily created _RetryForStageFinish helper so it can be resent. Each
 * send method registers its callback in _protocolHandlers, builds a ZPacket field by field, ends
 * it with PRODUCTION_MODE, clears the helper's old packet, sends, then stores the new packet. The
 * NetworkRetryToSend… methods forward a result to the matching helper, and ResetRetryPacket clears
 * the helper for a given protocol. ShutdownBody clears per-session state when the connection is
 * closed.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Network : ZTCPPacket
{	
	/// <summary>
	/// Opens the loading box whenever showLoading is true, even if base.SendPacket returned false,
	/// so callers that skip showing it must pass false.
	/// </summary>
	bool SendPacket(ZPacket packet, bool showLoading = true, bool mustRetry = true)
	{
		bool result = false;
		result = base.SendPacket(packet, mustRetry);
		if(showLoading)
		{
			MainManager.Instance.OpenLoadingBox(MainManager.PAYMENT == 0, GameDB.Instance.GetText(20222));
		}
		return result;
	}
	
	// 로그인 세션 갱신
	public void SetAuthToken(string authToken)
	{
		ZPacket.sessionAuthToken = authToken;	
		AbstractSingleton<Logger>.Instance.DE_LOG("Net  Update AuthToken");
	}
	
	/// <summary>
	/// Outside PRODUCTION_MODE this sets _isLoginSent to true, which makes later SendLogin calls
	/// only log. In production it stays false, so each SendLogin builds and sends a new packet.
	/// </summary>
	void TryLogin(ZPacket packet)
	{		
		_isLoginSent = PRODUCTION_MODE == false;
		ResetDataForCharacter();
	}
	
	// 한대만접속(동일폰에)
	public void SendLogin(string userid, CallbackHandler handler = null, string authToken = null, GamePlatform.AccountType accountinfo = GamePlatform.AccountType.NONE)
	{				
		userID = userid;
		byte partyPoint = 20;		
		partyPoint = (byte)0;
		Debug.Log("Send Login language : " + GameDB.lang);
		// The session key and auth token are stored before the _isLoginSent check, so they are
		// updated even when no login packet is sent.
		ZPacket.SetSessionKey(userid, accountinfo.ToString(), partyPoint, (byte)GameDB.lang);
		ZPacket.sessionAuthToken = authToken;
		sessionKey = ZPacket.sessionKey;
		
		// 앱연결끊어짐경우 보완
		if (_isLoginSent == false)
		{		
			// The handler is registered before sending so that a reply arriving quickly already
			// finds it.
			_protocolHandlers[PROTOCOL.LOGIN_S] = handler;
			
			ZPacket packet = new ZPacket();
			packet.StartPacket((int)PROTOCOL.LOGIN_S);
			packet.AddString(userid);
			
			// An empty or null token is written as the literal text "null", so the field is always
			// present in the packet.
			if( !string.IsNullOrEmpty(authToken) )
			{
				packet.AddString(authToken);
			}
			else
			{
				packet.AddString("null");
			}

			packet.AddString(accountinfo.ToString());
			packet.AddByte((byte)GameDB.lang);
			packet.AddByte((byte)partyPoint);
			
			AbstractSingleton<Logger>.Instance.DE_LOG("SendLogin : uid:" + userid + " accountype:" + accountinfo.ToString());
			packet.EndPacket(PRODUCTION_MODE);
				
			// Clears any login packet left from an earlier attempt before the new one is sent and
			// stored.
			if(_loginRetry != null)	{	_loginRetry.ResetStageFinishPacket();	}
			// TryLogin runs only when the send reports success, so a failed send leaves
			// _isLoginSent unchanged.
			if (SendPacket(packet))
			{
				TryLogin(packet);
			}
			// The helper is created once and reused. The string is the name of the forwarding
			// method below.
			if(_loginRetry == null)
				_loginRetry = new _RetryForStageFinish(gameObject, "NetworkRetryToSendLoginPacket");
			
			_loginRetry.SetPacket(packet);
		}
		// 앱연결은 되어 있지만 알림 프로세스가 작동하지 않은 경우
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("{0}, UID : {1} Change Account", "Game already has project. but new account is signed in.", userid, PROTOCOL.LOGIN_S);
		}
	}
	/// <summary>
	/// Does nothing if no login has been sent yet, because the helper only exists after the first
	/// send.
	/// </summary>
	void NetworkRetryToSendLoginPacket(bool result)
	{
		if(_loginRetry != null)
		{ 
			_loginRetry.NetworkRetryToSendStageFinishPacket(result);
		}
	}
	
	/// <summary>
	/// 스테이지 스타트
	/// </summary>
	public void SendStageStart(short mapID, int startType, int stageType, CallbackHandler handler, int ticketBooster = 0)
	{
		PROTOCOL protocol = PROTOCOL.MSG_STAGE_START_S;
		this._protocolHandlers[protocol] = handler;

		ZPacket packet = new ZPacket ();

		packet.StartPacket((int)protocol);
		packet.AddUshort((ushort)mapID);						// 어떠한 스테이지인지
		packet.AddByte((byte)startType); 						// 시작 타입
		packet.AddByte((byte)stageType);						// 스테이지 타입
		
		_lastUsingPartners.Clear();
		
		// Only partners with status 1 are written, each as a long id and a byte slot, with no
		// count in front. With three partners of which two have status 1, this adds two long/byte
		// pairs.
		if (_myPlayer.partners != null) 
		{
			if (_myPlayer.partners.Length > 0) 
			{
				foreach (Player playersetting in _myPlayer.partners)
				{
					if (playersetting.status == 1)
					{
						packet.AddLong(playersetting.uuiddb);
						packet.AddByte((byte)playersetting.battleslot);
						AbstractSingleton<Logger>.Instance.DE_LOG("Debug party {0} {1} {2}", "partySlot : ", playersetting.uuiddb, playersetting.battleslot);

						_lastUsingPartners.Add(playersetting);
					}
				}
			}
		}
		
		// The zero long always follows the partner pairs.
		packet.AddLong(0);	//	보조친구 아지.
		
		// 결제 아이템을 사용한 사실을 서버에 알림
		// 에너지 회복
		if(_myPlayer.usingPotions != null)
		{
			byte sendItemUseCnt = 0;
			foreach(CommonItem itemInfo in _myPlayer.usingPotions)
			{
				// A null entry still takes an index and is sent with slot 0. The index is a byte,
				// so it wraps after 255 entries.
				byte usingSlot = (byte)(itemInfo == null ? 0 : itemInfo.slot);
				
				AbstractSingleton<Logger>.Instance.DE_LOG("Send Header Potion:{0}, merchandiseno:{1}.", sendItemUseCnt, usingSlot);
				packet.AddByte(sendItemUseCnt++);
				packet.AddByte(usingSlot);
	        }
		}
		// 결제 아이템을 사용한 사실을 서버에 알림을 끝냄
		packet.AddByte(UPACKAGE.NONE);		// 번들 패키지 타입		
		packet.AddByte((byte)ticketBooster);
		
		// 선택한 보조장비
		List<int> selectedAssis = MainManager.Instance.GetSelectAssissoryEquipPackets();
		if (selectedAssis != null)
		{
			if (selectedAssis.Count > 0)
			{
				// Only even positions of the list are read, and the odd number i+1 is written in
				// front of each. For a list of four values, this writes 1 then value [0], and 3
				// then value [2].
				for (int i = 0; i < selectedAssis.Count; i+= 2)
				{
					packet.AddByte((byte)(i+1));
					packet.AddByte((byte)selectedAssis[i]);
				}
			}
		}
		
		// The selection is cleared after it has been read, so a later stage start sends no
		// accessories unless they are selected again.
		MainManager.Instance.SelectAssissoryEquipPacketsEmpty();
		
		packet.AddByte(END_OF_PACKET);
		packet.EndPacket(PRODUCTION_MODE);
		
		if (_stageStartRetry != null) { _stageStartRetry.ResetStageFinishPacket(); }
				
		// Unlike login, this send passes mustRetryToSendPacket through instead of the default
		// true.
		bool boolSend = SendPacket(packet, true, mustRetryToSendPacket);
		
		if (_stageStartRetry == null)
			_stageStartRetry = new _RetryForStageFinish(gameObject, "NetworkRetryToSendStageStartPacket");
		
		_stageStartRetry.SetPacket(packet);
		
		// Recorded even when the send fails.
		lastBattleStage = (int)mapID;
		
		AbstractSingleton<Logger>.Instance.DE_LOG("<b>Sned StageStart</b> MD:{0}[{1}] BOOST:{2}[{3}] START:{4}[{5}] TICKET:{6}[{7}]][{8}]"
		                                                 , "stageId", (int)mapID
		                                                 , "bundleEnergyRecovery", 0
		                                                 , "startType", startType
		                                                 , "ticketBooster", ticketBooster
		                                                 , boolSend);
		
		// Partners whose class has no entry in GameDB are left out of the UpsightControl report.
		GameDB.PC_Status pc_Stat;
		foreach(Player prevPlayer in _lastUsingPartners)
		{
			if(GameDB.Instance.GetData(prevPlayer.byClass, out pc_Stat))
			{
				UpsightControl.StartStagePC(pc_Stat.Class, (int)mapID, pc_Stat.Grade);				
			}
		}
		
		// Both collections are cleared after every stage-start request, whether or not it was
		// sent.
		_networkObjects.Clear();
		_foundNetObjs.Clear();
	}
	
	void NetworkRetryToSendStageStartPacket(bool result)
	{
		if(_stageStartRetry != null)
		{ 
			_stageStartRetry.NetworkRetryToSendStageFinishPacket(result);
		}
	}
	
	void NetworkRetryToSendDungeonStartPacket(bool result)
	{
		if(_dungeonStartRetry != null)
		{ 
			_dungeonStartRetry.NetworkRetryToSendStageFinishPacket(result);
		}
	}
	
	void NetworkRetryToSendDungeonCheckPacket(bool result)
	{
		if(_dungeonCheckRetry != null)
		{ 
			_dungeonCheckRetry.NetworkRetryToSendStageFinishPacket(result);
		}
	}
	
	void NetworkRetryToSendDungeonFinishPacket(bool result)
	{
		if(_dungeonFinishRetry != null)
		{ 
			_dungeonFinishRetry.NetworkRetryToSendStageFinishPacket(result);
		}
	}
	
	void NetworkRetryToSendArenaStartPacket(bool result)
	{
		if(_arenaStartRetry != null)
		{ 
			_arenaStartRetry.NetworkRetryToSendStageFinishPacket(result);
		}
	}
	
	void NetworkRetryToSendArenaFinishPacket(bool result)
	{
		if(_arenaFinishRetry != null)
		{ 
			_arenaFinishRetry.NetworkRetryToSendStageFinishPacket(result);
		}
	}

	/// <summary>
	/// The protocols listed here are the ones that have a retry helper in ResetRetryPacket.
	/// </summary>
	public static bool IsRetryPacket(PROTOCOL p)
	{
		return (p == PROTOCOL.MSG_STAGE_START_S 
				|| p == PROTOCOL.MSG_ARENA_START_S 
				|| p == PROTOCOL.MSG_DUNGEON_START_S 
				|| p == PROTOCOL.MSG_DUNGEON_CHECK_S 
				|| p == PROTOCOL.MSG_DUNGEON_FINISH_S 
				|| p == PROTOCOL.LOGIN_S 
				|| p == PROTOCOL.MSG_ARENA_FINISH_S 
				|| p == PROTOCOL.MSG_STAGE_FINISH_S);
	}
	
	void NetworkRetryToSendStageFinishPacket(bool result)
	{
		if(_stageFinishRetry != null)
		{ 
			_stageFinishRetry.NetworkRetryToSendStageFinishPacket(result);
		}
	}
	
	// 스테이지 결과 자료를 리셋함
	
	public void ResetRetryPacket(PROTOCOL p)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("Reset Packet " + p);
		if(p == PROTOCOL.MSG_STAGE_FINISH_S)
		{
			if(_stageFinishRetry != null) { _stageFinishRetry.ResetStageFinishPacket(); }
		}
		else if(p == PROTOCOL.LOGIN_S)
		{
			if(_loginRetry != null) { _loginRetry.ResetStageFinishPacket(); }
		}
		else if(p == PROTOCOL.MSG_STAGE_START_S)
		{
			if(_stageStartRetry != null) { _stageStartRetry.ResetStageFinishPacket(); }
		}
		else if(p == PROTOCOL.MSG_DUNGEON_START_S)
		{
			if(_dungeonStartRetry != null) { _dungeonStartRetry.ResetStageFinishPacket(); }
		}
		else if(p == PROTOCOL.MSG_DUNGEON_FINISH_S)
		{
			if(_dungeonFinishRetry != null) { _dungeonFinishRetry.ResetStageFinishPacket(); }
		}
		else if(p == PROTOCOL.MSG_DUNGEON_CHECK_S)
		{
			if(_dungeonCheckRetry != null) { _dungeonCheckRetry.ResetStageFinishPacket(); }
		}
		else if(p == PROTOCOL.MSG_ARENA_START_S)
		{
			if(_arenaStartRetry != null) { _arenaStartRetry.ResetStageFinishPacket(); }
		}
		else if(p == PROTOCOL.MSG_ARENA_FINISH_S)
		{
			if(_arenaFinishRetry != null) { _arenaFinishRetry.ResetStageFinishPacket(); }
		}
	}
	
	/// <summary>
	/// Resets the fusion, ranking and stage state and unlocks the unlimited-dungeon ready flag, so
	/// that a new session starts without leftovers.
	/// </summary>
	protected override void ShutdownBody()
	{
		ResetUpgradeFusion();
		ResetWaitForDungeonUnlimitedRanking();
		_isDungeonUnlimitedReadyLocked = false;
		ResetAllStageInfo();
		AbstractSingleton<Logger>.Instance.DE_LOG("Bye!!!!");
	}
}
