using System.Collections.Generic;

public partial class Network : ZTCPPacket
{
	public void SendAccountInfoChange(GamePlatform.AccountType accountinfo, CallbackHandler handler = null)
	{
		// The account is stored in ZPacket before the session key is copied back, so the cached
		// key matches the new account.
		ZPacket.SetAccount(accountinfo.ToString());

		sessionKey = ZPacket.sessionKey;

		PROTOCOL protocol = PROTOCOL.CS_AUTH_PLATFORM_ACCOUNTINFO;

		c7bb742fc0694be1fbc2119669e23e84c[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddString(accountinfo.ToString());

		Logger.Instance.DE_LOG("SendAccountInfoChange : " + accountinfo.ToString());

		packet.EndPacket(true);
		bool same_ip = SendPacket(packet, true);
	}

	public void CallbackForDungeonUnlimitedReady(int result)
	{
		CallbackServerResponse(PROTOCOL.SC_DUNGEONUNLIMITED_READY, result);

		cfa72cea45be1e76d3945d6037b5ad847 = false;
	}

	public void SendDungeonUnlimitedReady(CallbackHandler handler = null)
	{
		Logger.Instance.DE_LOG("SendDungeonUnlimitedReady");

		// A ready request still awaiting its reply blocks new ones, but a lock older than 30
		// seconds of game time is released so a lost reply cannot block the mode forever.
		if (cfa72cea45be1e76d3945d6037b5ad847)
		{
			if (MainManager.Instance.GetTime() - c6aafc8b64e9f9d3bda270a20cb0442a0 > 30f)
			{
				cfa72cea45be1e76d3945d6037b5ad847 = false;

				Logger.Instance.DE_LOG("SendDungeonUnlimitedReady Force Unlock by 30 second.");
			}
			else
			{
				Logger.Instance.DE_LOG("SendDungeonUnlimitedReady Lock");
				return;
			}
		}

		PROTOCOL protocol = PROTOCOL.CS_DUNGEONUNLIMITED_READY;

		// The handler is registered before the throttle check so the local result-2 callback still
		// reaches this caller.
		c7bb742fc0694be1fbc2119669e23e84c[protocol] = handler;

		// Throttle: within 120 seconds of the last sent ready request, no packet goes out and the
		// callback fires locally with result 2. Example: last send at 100, call at 150 gives 50 <
		// 120, so result 2 is returned.
		if (c6aafc8b64e9f9d3bda270a20cb0442a0 > 0f)
		{
			if (MainManager.Instance.GetTime() - c6aafc8b64e9f9d3bda270a20cb0442a0 < 120f)
			{
				CallbackForDungeonUnlimitedReady(2);
				return;
			}
		}

		// The timestamp and lock are set only on the path that actually sends, so the throttle and
		// the 30-second force unlock both measure from the last real send.
		c6aafc8b64e9f9d3bda270a20cb0442a0 = MainManager.Instance.GetTime();

		cfa72cea45be1e76d3945d6037b5ad847 = true;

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

		c7bb742fc0694be1fbc2119669e23e84c[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddByte((byte)MainManager.Instance.GetDungeonQuestID());

		List<int> equipIDs = MainManager.Instance.GetUserEquipEffectIDs();
		if (equipIDs != null)
		{
			if (equipIDs.Count > 0)
			{
				// Each equipped effect is written as a one-based slot index followed by its id,
				// both truncated to a byte; the zero byte written after the loop ends the list.
				for (int i = 0; i < equipIDs.Count; ++i)
				{
					packet.AddByte((byte)(i + 1));
					packet.AddByte((byte)(equipIDs[i]));
				}
			}
		}

		// Characters are backed up before the start request leaves, so the backup reflects the
		// state the run began with.
		MainManager.Instance.BackupUserCharacters();

		packet.AddByte(0);
		packet.EndPacket(true);

		// Any packet still held by the existing watchdog is cleared before sending, so it cannot
		// resend the previous start request.
		if (ca393298b91ace756d3c9963a4dc8dec2 != null)
		{
			ca393298b91ace756d3c9963a4dc8dec2.ResetStageFinishPacket();
		}

		bool same_ip = SendPacket(packet, false, true);

		// One watchdog per step is created on first use and reused afterwards; it is given the
		// packet only after the send, so it always holds the latest start request.
		if (ca393298b91ace756d3c9963a4dc8dec2 == null)
		{
			ca393298b91ace756d3c9963a4dc8dec2 = new _RetryForStageFinish(gameObject, "NetworkRetryToSendDungeonStartPacket");
		}
		ca393298b91ace756d3c9963a4dc8dec2.SetPacket(packet);
	}
	public void SendDungeonUnlimitedCheck(short stageid, int score, int peb, int attackCount, CallbackHandler handler = null)
	{
		// Check requires the dungeon uuid; without it the request is dropped with an error and no
		// handler is registered.
		if (c443069ae80de9fbc4453ab5915858fc2 == null)
		{
			Logger.Instance.LOG_ERROR("SendDungeonUnlimitedCheck : uuid == nulll");
			return;
		}

		Logger.Instance.DE_LOG("SendDungeonUnlimitedCheck : " + c443069ae80de9fbc4453ab5915858fc2 + "," + stageid + "," + score + "," + peb + "," + attackCount);
		PROTOCOL protocol = PROTOCOL.CS_DUNGEONUNLIMITED_CHECK;

		c7bb742fc0694be1fbc2119669e23e84c[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddShort(stageid);
		packet.AddInt(score);
		packet.AddInt(peb);
		packet.AddString(c443069ae80de9fbc4453ab5915858fc2);
		packet.AddInt(attackCount);
		packet.EndPacket(true);

		if (cb31fdf86e95b514824dc116326196adc != null)
		{
			cb31fdf86e95b514824dc116326196adc.ResetStageFinishPacket();
		}

		bool same_ip = SendPacket(packet, false, true);

		if (cb31fdf86e95b514824dc116326196adc == null)
		{
			cb31fdf86e95b514824dc116326196adc = new _RetryForStageFinish(gameObject, "NetworkRetryToSendDungeonCheckPacket");
		}
		cb31fdf86e95b514824dc116326196adc.SetPacket(packet);
	}

	public void SendDungeonUnlimitedFinish(short stageid, int score, int peb, int attackCount, byte victory = 0,
													 CallbackHandler handler = null)
	{
		// Finish is silently skipped when no uuid is held.
		if (c443069ae80de9fbc4453ab5915858fc2 == null)
		{
			return;
		}
		Logger.Instance.DE_LOG("SendDungeonUnlimitedFinish : " + stageid + "," + score + "," + peb + "," + victory + "," + attackCount);
		PROTOCOL protocol = PROTOCOL.CS_DUNGEONUNLIMITED_FINISH;

		c7bb742fc0694be1fbc2119669e23e84c[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddShort(stageid);
		packet.AddInt(score);
		packet.AddInt(peb);
		packet.AddString(c443069ae80de9fbc4453ab5915858fc2);
		packet.AddByte(victory);
		packet.AddInt(attackCount);
		packet.EndPacket(true);

		if (c539bb6f2029885d7904e6781b4a905b4 != null)
		{
			c539bb6f2029885d7904e6781b4a905b4.ResetStageFinishPacket();
		}

		bool same_ip = SendPacket(packet, false, true);

		if (c539bb6f2029885d7904e6781b4a905b4 == null)
		{
			c539bb6f2029885d7904e6781b4a905b4 = new _RetryForStageFinish(gameObject, "NetworkRetryToSendDungeonFinishPacket");
		}
		c539bb6f2029885d7904e6781b4a905b4.SetPacket(packet);

		// Stage data is reset only after the finish packet is built and handed to the watchdog,
		// since the packet reads the uuid and stage values first.
		ResetStageData();
	}

	public void ResetWaitForDungeonUnlimitedRanking()
	{
		cc03e939142561910c966c680c4098d00 = false;
	}

	/// <summary>
	/// Only one ranking request may be outstanding; the flag stays set until
	/// ResetWaitForDungeonUnlimitedRanking is called, so every ranking reply path must clear it or
	/// later requests are ignored.
	/// </summary>
	public void SendDungeonUnlimitedRanking(int start, int end, int listType, CallbackHandler handler = null)
	{
		if (cc03e939142561910c966c680c4098d00 == true)
		{
			Logger.Instance.DE_LOG("Not received yet for SC_DUNGEONUNLIMITED_RANKING_LIST");
			return;
		}
		cc03e939142561910c966c680c4098d00 = true;

		PROTOCOL protocol = PROTOCOL.CS_DUNGEONUNLIMITED_RANKING_LIST;

		c7bb742fc0694be1fbc2119669e23e84c[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddInt(start);
		packet.AddInt(end);
		// listType is truncated to a byte on the wire.
		packet.AddByte((byte)listType);
		packet.EndPacket(true);

		bool same_ip = SendPacket(packet, false, true);
	}
	public void SendDungeonUnlimitedReward(CallbackHandler handler = null)
	{
		PROTOCOL protocol = PROTOCOL.CS_DUNGEONUNLIMITED_REWARD;

		c7bb742fc0694be1fbc2119669e23e84c[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.EndPacket(true);

		bool same_ip = SendPacket(packet, false, true);
	}
	public void SendLanguageChange(byte language, CallbackHandler handler = null)
	{
		// The language is stored in ZPacket first so the session key copied next reflects it.
		ZPacket.SetLanguange(language);
		sessionKey = ZPacket.sessionKey;

		PROTOCOL protocol = PROTOCOL.CS_SESSIONKEY_LANGUAGE;
		c7bb742fc0694be1fbc2119669e23e84c[protocol] = handler;
		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);

		packet.AddByte(language);
		packet.EndPacket(true);

		bool same_ip = SendPacket(packet, true);
	}
	public void SendNoticeRequest(CallbackHandler handler = null)
	{
		PROTOCOL protocol = PROTOCOL.CS_NOTICE;
		c7bb742fc0694be1fbc2119669e23e84c[protocol] = handler;
		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);

		packet.AddByte((byte)GameDB.lang);
		packet.EndPacket(true);

		bool same_ip = SendPacket(packet, true);
	}

	/// <summary>
	/// Storing the list immediately notifies the registered SC_ACTIVEEVENTLIST handler.
	/// </summary>
	public void SetActiveEventList(List<EventActiveListCommand.EventListResult> list)
	{
		_eventActiveList = list;
		CallbackForActiveEvent();
	}
	public List<EventActiveListCommand.EventListResult> GetActiveEventList()
	{
		return _eventActiveList;
	}
	/// <summary>
	/// Returns the first event that carries a gem bonus, or null when the list is null, empty or
	/// has none; the EXP and PEB lookups below follow the same rule.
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
		// Category 6 counts as having an event whenever a gem bonus event exists; category 11
		// checks for special category events; any other category is always false.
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

		c7bb742fc0694be1fbc2119669e23e84c[protocol] = handler;
		// forceToLoad clears the timestamp so the 30-second cache below is skipped and a fresh
		// request is sent.
		if (forceToLoad)
		{
			c9f908043dbf8a45417eb71e82a8296b4 = 0;
		}

		// Within 30 seconds of the last request, the cached list is returned to the handler
		// without contacting the server. Example: last request at 10, call at 25 gives 15 < 30, so
		// the cached list is used.
		if (c9f908043dbf8a45417eb71e82a8296b4 > 0f)
		{
			if (MainManager.Instance.GetTime() - c9f908043dbf8a45417eb71e82a8296b4 < 30f)
			{
				CallbackForActiveEvent();
				return;
			}
		}

		c9f908043dbf8a45417eb71e82a8296b4 = MainManager.Instance.GetTime();

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		
		packet.AddByte((byte)GameDB.lang);
		packet.EndPacket(true);

		bool same_ip = SendPacket(packet, true);
	}
}
