/// <summary>
/// Script registering functions that communicate with the Server.
/// </summary>

using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography;
using UnityEngine;
using Common.Util;
using LitJson;

/// <summary>
/// Handles the networking processes of the client.
/// </summary>
public partial class Network : ZTCPPacket
{
	/// <summary>
	/// Connects to the game server at a host and port read from environment variables, then feeds
	/// incoming packets and pending retry checks from the per-frame Update loop. It also stores the
	/// local player's state in the shared _myPlayer record, and the owned character list in
	/// _myCharacters. Most setters overwrite fields on _myPlayer, so they rely on SetLoginInfo or
	/// the client-only login having set it first. Setters that take a refresh flag redraw whichever
	/// UI screens currently exist. When getVersion is true, a coroutine waits for the connection
	/// and then sends the version info.
	/// </summary>
	private void ConnectServer(bool getVersion = true)
	{
		// The server address is a setting (the stand-in game server's port unless set), so no run
		// reaches the address coded above or the one the platform names.
		IP = System.Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "127.0.0.1";
		port = int.Parse(System.Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "7908");
		ConnectToServer(IP, port);
		AbstractSingleton<Logger>.Instance.DE_LOG("connecting to.. "+ IP +":"+ port +"/"+ getVersion);
		
		if(getVersion) StartCoroutine(GetVersionAfterConnected());
	}
	
	/// <summary>
	/// Polls Connected once a second rather than every frame. If the connection never opens, the
	/// loop keeps running for as long as this object lives, and no version info is sent.
	/// </summary>
	IEnumerator GetVersionAfterConnected()
	{	
		while (false == Connected) yield return new WaitForSeconds(1);

		SendVersionInfo();
	}
	
	/// <summary>
	/// Called when the object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		// Closes the socket when the object is destroyed, so the connection does not outlive the
		// scene object that owns it.
		DisconnectSocket();
		AbstractSingleton<Logger>.Instance.DE_LOG("disconnect sock");
	}
	
	/// <summary>
	/// Packets are processed only while connected; while disconnected, the m_bGetServerAddress flag
	/// is cleared instead. The retry helpers below run every frame whether or not a connection
	/// exists, and each is skipped only while its field is null.
	/// </summary>
	void Update()
	{
		if(Connected){
			ProcessNewPacket();
		} else { 
			if(m_bGetServerAddress == true)
				m_bGetServerAddress = false;
		}
		
		// check for resend after restoring connection
		if (_stageFinishRetry != null) _stageFinishRetry.CheckRetryStageFinishPacket();
		if (_loginRetry != null) _loginRetry.CheckRetryStageFinishPacket();
		if (_stageStartRetry != null) _stageStartRetry.CheckRetryStageFinishPacket();
		if (_dungeonFinishRetry != null) _dungeonFinishRetry.CheckRetryStageFinishPacket();
		if (_dungeonStartRetry != null) _dungeonStartRetry.CheckRetryStageFinishPacket();
		if (_dungeonCheckRetry != null) _dungeonCheckRetry.CheckRetryStageFinishPacket();
		if (_arenaFinishRetry != null) _arenaFinishRetry.CheckRetryStageFinishPacket();
		if (_arenaStartRetry != null) _arenaStartRetry.CheckRetryStageFinishPacket();
	}
	
	private void LoginSuccededForClientOnly()
	{
		// Builds a placeholder player locally instead of asking the server, then goes through the
		// same SetLoginResult path as a real login.
		var info = MainManager.GetAnyPlayerInfo(_initClassID, "TestCharForClientOnly", "", Util.RandomRangeWithException(0, 3), false);
		
		GameDB.PC_Status status;
		var ret = AbstractSingleton<GameDB>.Instance.GetData(info.byClass, out status);
			
		// Fusion, doctor and PEB data start empty. With doctor_ids null, a later
		// UpdatePlayerDoctorData call for this player only logs a warning.
		info.fusion_id = 0;
		info.fusion_exp = 0;
		info.doctor_ids = null;
		info.doctor_exps = null;
		info.PEB = 0;
			
		isHost = false;
		
		SetLoginResult(LoginResult.SUCCESS, info);
	}
	
	/// <summary>
	/// Sets the login information.
	/// </summary>
	/// <param name="info"> The login infomation. </param>
	public void SetLoginInfo(Player info)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("SetLoginInfo - ID : "+ info.fusion_id);
		
		// The stored player is always replaced. The character list is rebuilt only once the
		// initial patch has finished; before that, _myCharacters keeps whatever it held.
		_myPlayer = info;
		
		if(AbstractSingleton<ResourceManager>.Instance.IsInitPatchFinished() == true)
		{
			ClearMyCharacterList();
			AddMyCharacter(_myPlayer);
			
			AbstractSingleton<MainManager>.Instance.OnUpdatePlayerInfo(info);
		}
	}
	
	public bool IsCharacterListReceived()
	{
		return _isCharacterListReceived;
	}
	
	public void ClearMyCharacterList()
	{
		// Also resets the received flag, so IsCharacterListReceived reports false after any clear,
		// including the one SetLoginInfo makes.
		_isCharacterListReceived = false;
		_myCharacters.Clear();
	}
	
	public void AddMyCharacter(Player info)
	{
		_myCharacters.Add(info);
	}
	
	public List<Player> GetMyCharacters()
	{
		return _myCharacters;
	}
	
	/// <summary>
	/// Linear scan by class ID. An empty list returns false.
	/// </summary>
	public bool HasCharacter(int classID){		
		foreach(Player info in _myCharacters){
			if(info.byClass == classID){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Play count and best score are always overwritten. A zero ranking, total ranking or end time
	/// keeps the stored value. For reward, 0 sets false and 1 sets true, while the 0xFF default or
	/// any other value leaves the flag untouched. For example, reward=2 changes nothing.
	/// </summary>
	public void SetDungeonUnlimitedData(byte playcount, int bestscore, int ranking, int totalranking, long endtime = 0, byte reward = 0xFF)
	{
		_myPlayer.dungeonUnlimitedPlayCount = playcount;
		_myPlayer.dungeonUnlimitedBestScore = bestscore;
		if(ranking != 0)		_myPlayer.dungeonUnlimitedRanking = ranking;
		if(totalranking != 0)	_myPlayer.dungeonUnlimitedTotalRanking = totalranking;
		if(endtime != 0)		_myPlayer.dungeonUnlimitedEndTime = endtime;
		
		if(reward == 0 || reward == 1)
			_myPlayer.dungeonUnlimitedCanReward = (1 == reward);
		
		// The end time is saved to Preference only when both ranking and endtime are positive. A
		// call with ranking=-1 still stores -1 in the ranking field but skips the save.
		if(ranking > 0 && endtime > 0)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("Save Dungeon Endtime");
			Preference.readDungeonUnlimitedTime(endtime);
		}
	}
	
	public void SetDungeonUnlimitedPlayCount(byte playcount)
	{
		_myPlayer.dungeonUnlimitedPlayCount = playcount;
	}
	
	public void SetDungeonUnlimitedResetPlayCount(int resetPlayCount)
	{
		_myPlayer.dungeonUnlimitedResetPlayCount = resetPlayCount;
	}
	
	public void SetDungeonUnlimitedTotalRanking(int totalranking)
	{
		_myPlayer.dungeonUnlimitedTotalRanking = totalranking;
	}
	
	/// <summary>
	/// Follows the same rules as SetDungeonUnlimitedData, applied to the arena fields and the arena
	/// end-time preference.
	/// </summary>
	public void SetArenaData(byte playcount, int bestscore, int ranking, int totalranking, long endtime = 0, byte reward = 0xFF)
	{
		_myPlayer.arenaPlayCount = playcount;
		_myPlayer.arenaBestScore = bestscore;
		if(ranking != 0)		_myPlayer.arenaRanking = ranking;
		if(totalranking != 0)	_myPlayer.arenaTotalRanking = totalranking;
		if(endtime != 0)		_myPlayer.arenaEndTime = endtime;
		
		if(reward == 0 || reward == 1)
			_myPlayer.arenaCanReward = (1 == reward);
		
		if(ranking > 0 && endtime > 0)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("Save Arena Endtime");
			Preference.readArenaEndTime(endtime);
		}
	}
	
	public void SetArenaPlayCount(byte playcount)
	{
		_myPlayer.arenaPlayCount = playcount;
	}
		
	public void SetArenaResetPlayCount(int resetPlayCount)
	{
		_myPlayer.arenaResetPlayCount = resetPlayCount;
	}
	
	public void SetArenaTotalRanking(int totalranking)
	{
		_myPlayer.arenaTotalRanking = totalranking;
	}
	
	public void SetPlayerData(int exp, int level, int gold, int lastStage = 0)
	{
		_myPlayer.exp = exp; 
		_myPlayer.level = level; 
		_myPlayer.gold = gold;
		// A lastStage of 0 means keep the current last stage.
		if(lastStage != 0) _myPlayer.lastStage = lastStage;
		
		var ui = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
		if(null != ui) ui.RefreshTopBarUI();
	}
	
	public void SetPlayerTicketData(int ticket, long lastTime = 0, bool refresh = true)
	{
		_myPlayer.ticket = ticket;
		int nTicket_5Min = 0;
		// Only the maximum is used here; the value GetMaxTicket writes to its out parameter is
		// ignored.
		int nTicketMax = GameDB.Formula.GetMaxTicket(out nTicket_5Min);
		
		// At or above the maximum, the last-use time is cleared to 0. Below it, only a positive
		// lastTime replaces the stored time. With a maximum of 5: ticket=5 gives 0, while ticket=3
		// with lastTime=0 keeps the old value.
		if(ticket >= nTicketMax) _myPlayer.lastusedate = 0;
		else if(lastTime > 0) _myPlayer.lastusedate = lastTime;
		
		AbstractSingleton<Logger>.Instance.DE_LOG("ticket: "+ ticket +"/"+ lastTime +"/"+ _myPlayer.lastusedate);
		
		if(refresh)
		{
			// Each screen may not exist at the moment, so each global instance is null-checked
			// before it is refreshed.
			var ui = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
			if(null != ui) ui.RefreshTopBarUI();
			
			var scs = AbstractGlobalInstance<StageReadyUIControl>.GetGlobalInstance();
			if(null != scs) scs.RefreshTicketNum();
			var unlimitedDungeonReady = AbstractGlobalInstance<DungeonUnlimitedReadyUIControl>.GetGlobalInstance();
			if(null != unlimitedDungeonReady)	unlimitedDungeonReady.RefreshTicketNum();
		}
	}
	
	public void SetPlayerPEB(int PEB, bool refresh = true)
	{
		_myPlayer.PEB = PEB;
	
		AbstractSingleton<Logger>.Instance.DE_LOG("PEB value: "+ PEB);
		
		// A PEB change redraws the top bar, the fusion screen and the inventory, since all three
		// can show this value.
		if(refresh)
		{
			var ui = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
			if(null != ui) ui.RefreshTopBarUI();
			
			var fusionCtrl = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
			if(null != fusionCtrl) fusionCtrl.Refresh();
			
			var InventoryCtrl = AbstractGlobalInstance<InventoryUIControl>.GetGlobalInstance();
			if(null != InventoryCtrl) InventoryCtrl.RefreshInventory(true);
		}
	}
	
	public void SetPlayerPromoteValue(int value, bool refresh = true)
	{
		_myPlayer.promotevalue = value;
		
		AbstractSingleton<Logger>.Instance.DE_LOG("Promote value: " + value);
	}
	
	public void SetPlayerFP(int FP, bool refresh = true){
		_myPlayer.heart = FP;
	
		AbstractSingleton<Logger>.Instance.DE_LOG("FP value: "+ FP);
		
		if(refresh){
			var ui = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
			if(null != ui) ui.RefreshTopBarUI();
		}
	}
	
	public void SetPlayerCash(int cash, bool refresh = true, bool playSound = true){
		_myPlayer.cash = cash;
	
		AbstractSingleton<Logger>.Instance.DE_LOG("Cash value: "+ cash);
		
		if(refresh)
		{
			var ui = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
			if(null != ui) ui.RefreshTopBarUI();
		}
		
		// The gold sound plays independently of refresh, so a silent UI update can still play it
		// unless playSound is false.
		if(playSound) AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_GOLD);
	}
	
	public void SetPlayerPartnerGachaLevel(byte level){
		_myPlayer.partnerGachaLevel = level;
	}
	
	public void SetPlayerPartnerGachaData(string[] data){
		// A null array is logged and then still stored, which clears any previous data.
		if(null == data) {
			AbstractSingleton<Logger>.Instance.DE_LOG("Invalid data to received player pp-gacha-data");
		}
		else {
			AbstractSingleton<Logger>.Instance.DE_LOG("set pp-gacha-*: "+ data.ToString() +"/"+ data.Length);
		}
		
		_myPlayer.partnerGachaData = data;
	}
	
	public void UpdatePlayerFusionData(int fusionID, int fusionEXP)
	{
		_myPlayer.fusion_id = fusionID;
		_myPlayer.fusion_exp = fusionEXP;
		AbstractSingleton<Logger>.Instance.DE_LOG("Fusion : "+ fusionID +"/"+ fusionEXP);
	}
	
	/// <summary>
	/// Finds the first slot whose ID equals doctorID. At that same index it writes newDoctorID, the
	/// exp and the cooltime, so doctor_exps and doctor_cooltimes must be at least as long as
	/// doctor_ids.
	/// </summary>
	public void UpdatePlayerDoctorData(int doctorID, int doctorEXP, int newDoctorID, long cooltime)
	{
		var isDataExist = false;
		
		if (null != _myPlayer.doctor_ids)
		{
			for(int i=0; i<_myPlayer.doctor_ids.Length; ++i )
			{
				if(_myPlayer.doctor_ids[i] == doctorID)
				{
					_myPlayer.doctor_ids[i] = newDoctorID;
					_myPlayer.doctor_exps[i] = doctorEXP;
					_myPlayer.doctor_cooltimes[i] = cooltime;
					isDataExist = true;
					break;
				}
			}
		}
		
		// When no slot matches or the ID array is null, nothing changes and only a warning is
		// logged.
		if(isDataExist)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("Doctor("+ doctorID +"/"+ doctorEXP +") => "+ newDoctorID);
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_WARNING("Invalid Doctor Data : "+ doctorID);
		}
	}
}
