/*
 * Builds and sends the client's requests for account and language changes, the unlimited dungeon
 * flow (ready, start, check, finish, ranking, reward), notices and the active event list, and
 * answers queries over the cached event list. Each Send method stores its optional handler in
 * _protocolHandlers under its protocol, starts a ZPacket with the protocol number, appends fields,
 * ends it and passes it to SendPacket. Ready and event-list requests are throttled by MainManager
 * time and may answer locally through CallbackServerResponse without sending. Start, check and
 * finish keep their last packet in a _RetryForStageFinish object created on first use.
 */
using System.Collections.Generic;

public partial class Network : ZTCPPacket
{
	public void SendAccountInfoChange(GamePlatform.AccountType accountinfo, CallbackHandler handler = null)
	{
		// SetAccount runs before sessionKey is copied from ZPacket.sessionKey, so the copy is
		// taken after the account change; the same account string also goes into the packet body.
		ZPacket.SetAccount(accountinfo.ToString());

		sessionKey = ZPacket.sessionKey;

		PROTOCOL protocol = PROTOCOL.CS_AUTH_PLATFORM_ACCOUNTINFO;

		_protocolHandlers[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddString(accountinfo.ToString());

		Logger.Instance.DE_LOG("SendAccountInfoChange : " + accountinfo.ToString());

		packet.EndPacket(true);
		bool same_ip = SendPacket(packet, true);
	}

	/// <summary>
	/// Passes the result to the SC_DUNGEONUNLIMITED_READY handler and clears the ready lock;
	/// SendDungeonUnlimitedReady also calls this locally with result 2 when it throttles.
	/// </summary>
	public void CallbackForDungeonUnlimitedReady(int result)
	{
		CallbackServerResponse(PROTOCOL.SC_DUNGEONUNLIMITED_READY, result);

		_isDungeonUnlimitedReadyLocked = false;
	}

	public void SendDungeonUnlimitedReady(CallbackHandler handler = null)
	{
		Logger.Instance.DE_LOG("SendDungeonUnlimitedReady");

		// While a ready request is outstanding, calls return without sending or replacing the
		// handler, unless more than 30 seconds (per the log) have passed since the last send.
		// Example: sent at 100, called at 125 returns here; called at 131 unlocks, then hits the
		// 120 check below and gets result 2.
		if (_isDungeonUnlimitedReadyLocked)
		{
			if (MainManager.Instance.GetTime() - _dungeonUnlimitedReadySendTime > 30f)
			{
				_isDungeonUnlimitedReadyLocked = false;

				Logger.Instance.DE_LOG("SendDungeonUnlimitedReady Force Unlock by 30 second.");
			}
			else
			{
				Logger.Instance.DE_LOG("SendDungeonUnlimitedReady Lock");
				return;
			}
		}

		PROTOCOL protocol = PROTOCOL.CS_DUNGEONUNLIMITED_READY;

		_protocolHandlers[protocol] = handler;

		// A zero send time means no ready packet was sent yet; otherwise a call within 120 of the
		// last send is answered locally with result 2 instead of going to the server.
		if (_dungeonUnlimitedReadySendTime > 0f)
		{
			if (MainManager.Instance.GetTime() - _dungeonUnlimitedReadySendTime < 120f)
			{
				CallbackForDungeonUnlimitedReady(2);
				return;
			}
		}

		// Time and lock are set before sending; the lock clears only through
		// CallbackForDungeonUnlimitedReady or the 30-second timeout above.
		_dungeonUnlimitedReadySendTime = MainManager.Instance.GetTime();

		_isDungeonUnlimitedReadyLocked = true;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddByte(1);
		packet.EndPacket(true);

		bool same_ip = SendPacket(packet, false, true);
	}
	public void SendDungeonUnlimitedStart(CallbackHandler handler = null)
	{
		Logger.Instance.DE_LOG("SendDungeonUnlimitedStart");

		PROTOCOL protocol = PROTOCOL.CS_DUNGEONUNLIMITED_START;

		_protocolHandlers[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddByte((byte)MainManager.Instance.GetDungeonQuestID());

		// Equipment effects are written as byte pairs (1-based index, id), and the 0 byte added
		// after the loop ends the list. Example: ids [7, 12] give 1,7,2,12,0; a null or empty list
		// gives just 0.
		List<int> equipIDs = MainManager.Instance.GetUserEquipEffectIDs();
		if (equipIDs != null)
		{
			if (equipIDs.Count > 0)
			{
				for (int i = 0; i < equipIDs.Count; ++i)
				{
					packet.AddByte((byte)(i + 1));
					packet.AddByte((byte)(equipIDs[i]));
				}
			}
		}

		MainManager.Instance.BackupUserCharacters();

		packet.AddByte(0);
		packet.EndPacket(true);

		// The retry object is reset before the send and handed the new packet after it, and is
		// created on first use with this gameObject and a name; check and finish follow the same
		// pattern.
		if (_dungeonStartRetry != null)
		{
			_dungeonStartRetry.ResetStageFinishPacket();
		}

		bool same_ip = SendPacket(packet, false, true);

		if (_dungeonStartRetry == null)
		{
			_dungeonStartRetry = new _RetryForStageFinish(gameObject, "NetworkRetryToSendDungeonStartPacket");
		}
		_dungeonStartRetry.SetPacket(packet);
	}
	public void SendDungeonUnlimitedCheck(short stageid, int score, int peb, int attackCount, CallbackHandler handler = null)
	{
		// Needs _dungeonAuthKey; without it this logs an error and returns before registering the
		// handler.
		if (_dungeonAuthKey == null)
		{
			Logger.Instance.LOG_ERROR("SendDungeonUnlimitedCheck : uuid == nulll");
			return;
		}

		Logger.Instance.DE_LOG("SendDungeonUnlimitedCheck : " + _dungeonAuthKey + "," + stageid + "," + score + "," + peb + "," + attackCount);
		PROTOCOL protocol = PROTOCOL.CS_DUNGEONUNLIMITED_CHECK;

		_protocolHandlers[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		// Body order is stageid (short), score, peb, auth key, attackCount; the finish packet
		// inserts the victory byte between key and attackCount.
		packet.AddShort(stageid);
		packet.AddInt(score);
		packet.AddInt(peb);
		packet.AddString(_dungeonAuthKey);
		packet.AddInt(attackCount);
		packet.EndPacket(true);

		if (_dungeonCheckRetry != null)
		{
			_dungeonCheckRetry.ResetStageFinishPacket();
		}

		bool same_ip = SendPacket(packet, false, true);

		if (_dungeonCheckRetry == null)
		{
			_dungeonCheckRetry = new _RetryForStageFinish(gameObject, "NetworkRetryToSendDungeonCheckPacket");
		}
		_dungeonCheckRetry.SetPacket(packet);
	}

	public void SendDungeonUnlimitedFinish(short stageid, int score, int peb, int attackCount, byte victory = 0,
													 CallbackHandler handler = null)
	{
		// Unlike the check request, a missing auth key returns silently.
		if (_dungeonAuthKey == null)
		{
			return;
		}
		Logger.Instance.DE_LOG("SendDungeonUnlimitedFinish : " + stageid + "," + score + "," + peb + "," + victory + "," + attackCount);
		PROTOCOL protocol = PROTOCOL.CS_DUNGEONUNLIMITED_FINISH;

		_protocolHandlers[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddShort(stageid);
		packet.AddInt(score);
		packet.AddInt(peb);
		packet.AddString(_dungeonAuthKey);
		packet.AddByte(victory);
		packet.AddInt(attackCount);
		packet.EndPacket(true);

		if (_dungeonFinishRetry != null)
		{
			_dungeonFinishRetry.ResetStageFinishPacket();
		}

		bool same_ip = SendPacket(packet, false, true);

		if (_dungeonFinishRetry == null)
		{
			_dungeonFinishRetry = new _RetryForStageFinish(gameObject, "NetworkRetryToSendDungeonFinishPacket");
		}
		_dungeonFinishRetry.SetPacket(packet);

		// Stage data is reset only after the finish packet has been stored for retry.
		ResetStageData();
	}

	public void ResetWaitForDungeonUnlimitedRanking()
	{
		_isWaitingForDungeonUnlimitedRanking = false;
	}

	public void SendDungeonUnlimitedRanking(int start, int end, int listType, CallbackHandler handler = null)
	{
		// Only one ranking request may be pending; the flag set below stays set until
		// ResetWaitForDungeonUnlimitedRanking is called, and calls made meanwhile keep the earlier
		// handler.
		if (_isWaitingForDungeonUnlimitedRanking == true)
		{
			Logger.Instance.DE_LOG("Not received yet for SC_DUNGEONUNLIMITED_RANKING_LIST");
			return;
		}
		_isWaitingForDungeonUnlimitedRanking = true;

		PROTOCOL protocol = PROTOCOL.CS_DUNGEONUNLIMITED_RANKING_LIST;

		_protocolHandlers[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddInt(start);
		packet.AddInt(end);
		packet.AddByte((byte)listType);
		packet.EndPacket(true);

		bool same_ip = SendPacket(packet, false, true);
	}
	public void SendDungeonUnlimitedReward(CallbackHandler handler = null)
	{
		PROTOCOL protocol = PROTOCOL.CS_DUNGEONUNLIMITED_REWARD;

		_protocolHandlers[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		// The reward request carries no body beyond the protocol header.
		packet.EndPacket(true);

		bool same_ip = SendPacket(packet, false, true);
	}
	public void SendLanguageChange(byte language, CallbackHandler handler = null)
	{
		// Same order as the account change: the language is set on ZPacket before sessionKey is
		// copied.
		ZPacket.SetLanguange(language);
		sessionKey = ZPacket.sessionKey;

		PROTOCOL protocol = PROTOCOL.CS_SESSIONKEY_LANGUAGE;
		_protocolHandlers[protocol] = handler;
		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);

		packet.AddByte(language);
		packet.EndPacket(true);

		bool same_ip = SendPacket(packet, true);
	}
	public void SendNoticeRequest(CallbackHandler handler = null)
	{
		PROTOCOL protocol = PROTOCOL.CS_NOTICE;
		_protocolHandlers[protocol] = handler;
		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);

		// The notice and event-list requests both carry the current GameDB.lang as a byte.
		packet.AddByte((byte)GameDB.lang);
		packet.EndPacket(true);

		bool same_ip = SendPacket(packet, true);
	}

	public void SetActiveEventList(List<EventActiveListCommand.EventListResult> list)
	{
		// Storing the list immediately notifies the SC_ACTIVEEVENTLIST handler with it.
		_eventActiveList = list;
		CallbackForActiveEvent();
	}
	public List<EventActiveListCommand.EventListResult> GetActiveEventList()
	{
		return _eventActiveList;
	}
	/// <summary>
	/// Returns the first entry whose GetGemBonusEvent is not null, or null for a null or empty
	/// list; the EXP and PEB lookups below work the same way.
	/// </summary>
	public EventActiveListCommand.EventListResult GetGemBonus()
	{
		if (_eventActiveList != null)
		{
			if (_eventActiveList.Count > 0)
			{
				for (int i = 0; i < _eventActiveList.Count; ++i)
				{
					if (_eventActiveList[i].GetGemBonusEvent() != null)
					{
						return _eventActiveList[i];
					}
				}
			}
		}
		return null;
	}
	public EventActiveListCommand.EventListResult GetEXPBonus()
	{
		if (_eventActiveList != null)
		{
			if (_eventActiveList.Count > 0)
			{
				for (int i = 0; i < _eventActiveList.Count; ++i)
				{
					if (_eventActiveList[i].GetEXPBonusEvent() != null)
					{
						return _eventActiveList[i];
					}
				}
			}
		}
		return null;
	}
	public EventActiveListCommand.EventListResult GetPEBBonus()
	{
		if (_eventActiveList != null)
		{
			if (_eventActiveList.Count > 0)
			{
				for (int i = 0; i < _eventActiveList.Count; ++i)
				{
					if (_eventActiveList[i].GetPEBBonusEvent() != null)
					{
						return _eventActiveList[i];
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// True when any cached entry reports a shop event; false for a null or empty list.
	/// </summary>
	public bool HasShopEvent()
	{
		if (_eventActiveList != null)
		{
			if (_eventActiveList.Count > 0)
			{
				for (int i = 0; i < _eventActiveList.Count; ++i)
				{
					if (_eventActiveList[i].HasShopEvent() == true)
					{
						return true;
					}
				}
			}
		}

		return false;
	}
	public bool HasShopCategoryEvent(int category)
	{
		// Category 6 is true when a gem bonus event exists, category 11 when any entry has a
		// special category event, and every other category is false.
		if (category == 6)
		{
			return (GetGemBonus() == null ? true : false) == false;
		}
		else if (category == 11)
		{
			if (_eventActiveList != null)
			{
				if (_eventActiveList.Count > 0)
				{
					for (int i = 0; i < _eventActiveList.Count; ++i)
					{
						if (_eventActiveList[i].HasSpeicalCategoryEvent() == true)
						{
							return true;
						}
					}
				}
			}
		}

		return false;
	}
	private void CallbackForActiveEvent()
	{
		CallbackServerResponse(PROTOCOL.SC_ACTIVEEVENTLIST, _eventActiveList);
	}

	public void SendEventRequest(CallbackHandler handler = null, bool forceToLoad = false)
	{
		PROTOCOL protocol = PROTOCOL.CS_ACTIVEEVENTLIST;

		// The handler is registered before the throttle check, so a cached answer still reaches
		// the new handler.
		_protocolHandlers[protocol] = handler;
		if (forceToLoad)
		{
			_activeEventRequestTime = 0;
		}

		// forceToLoad zeroes the time to skip this check; otherwise a call within 30 of the last
		// request replays the cached _eventActiveList, which may be null. Example: requested at
		// 50, again at 70 is cached, at 81 it sends.
		if (_activeEventRequestTime > 0f)
		{
			if (MainManager.Instance.GetTime() - _activeEventRequestTime < 30f)
			{
				CallbackForActiveEvent();
				return;
			}
		}

		_activeEventRequestTime = MainManager.Instance.GetTime();

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		
		packet.AddByte((byte)GameDB.lang);
		packet.EndPacket(true);

		bool same_ip = SendPacket(packet, true);
	}
}
