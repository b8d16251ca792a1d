/*
 * Builds and sends client request packets for battle skills and relays, character
 * create/select/delete and listing, host change, inventory, items, skills, partners, stages and
 * chat, and routes server replies to callbacks. Request methods that take a handler store it in
 * _protocolHandlers under a protocol key; CallbackServerResponse later looks that key up when the
 * matching reply arrives. The two login-style requests share the _isLoginSent guard, the LOGIN
 * handler slot and a lazily created _loginRetry object that keeps the last login packet. Received
 * chat messages are kept in a history list trimmed to the newest ten.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class Network : ZTCPPacket
{
	/// <summary>
	/// Returns false without sending in single mode. The payload is type, uuid, position x/y/z,
	/// skill number, target count, then one id and hit byte per target. For example, two targets
	/// add count 2, then id0, hit0, id1, hit1. hits is read with the same index as targetid, so it
	/// needs at least as many entries.
	/// </summary>
	public bool SendComponentSkill(ComponentType type, int uuid, Vector3 pos, int skillnum, List<int> targetid, List<HitType> hits)
	{
		if (IsSingleMode())
			return false;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)PROTOCOL.BATTLE_COMPONENT_SKILL);
		packet.AddInt((int)type);
		packet.AddInt(uuid);
		packet.AddFloat(pos.x);
		packet.AddFloat(pos.y);
		packet.AddFloat(pos.z);
		packet.AddInt(skillnum);
		int targetcount = targetid.Count;
		packet.AddInt(targetcount);
		for (int i = 0; i < targetcount; ++i)
		{
			packet.AddInt(targetid[i]);
			packet.AddByte((byte)hits[i]);
		}
		packet.EndPacket(true);

		return SendPacket(packet, true, true);
	}

	public bool SendRelayPacket(ComponentType type, int uuid, int intdata, string strdata)
	{
		if (IsSingleMode())
			return false;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)PROTOCOL.BATTLE_RELAY);
		packet.AddInt((int)type);
		// The sender's own uuid goes ahead of the target uuid, so the receiver can tell who
		// relayed the data.
		packet.AddInt(this._myPlayer.uuid);
		packet.AddInt(uuid);
		packet.AddInt(intdata);
		packet.AddString(strdata);
		packet.EndPacket(true);

		return SendPacket(packet, true, true);
	}

	public void CreateCharacter(byte slot, string charname, byte classType, byte face, byte hair, CallbackHandler handler = null)
	{
		// This flag is set before the login guard is checked, so it is set even when the request
		// is rejected below.
		this._isSentCreateCharacter = true;

		string charnameF = charname.Replace(" ", string.Empty);

		if (!this._isLoginSent)
		{
			// Resets the result to FAIL so a success value left over from an earlier attempt is
			// not read before the new reply arrives.
			this.loginResult = (int)PACKETRESULT.FAIL;

			// The create request registers its handler under LOGIN rather than CHARACTER_CREATE,
			// so its reply reaches the same callback slot as SelectCharacter.
			this._protocolHandlers[PROTOCOL.LOGIN] = handler;

			ZPacket packet = new ZPacket();
			packet.StartPacket((int)PROTOCOL.CHARACTER_CREATE);
			packet.AddByte(slot);
			packet.AddString(charname);
			packet.AddByte(classType);
			packet.AddByte(face);
			packet.AddByte(hair);
			packet.EndPacket(true); // mark as login packet
			// Clears whatever the retry object held before this packet is sent.
			if (this._loginRetry != null)
				this._loginRetry.ResetStageFinishPacket();
			if (this.SendPacket(packet, true, false))
				TryLogin(packet);
			if (this._loginRetry == null)
				this._loginRetry = new _RetryForStageFinish(base.gameObject, "NetworkRetryToSendLoginPacket");
			this._loginRetry.SetPacket(packet);
		}
		else
		{
			Logger.Instance.DE_LOG("Do not send 2 or more login packets at the same time");
		}
	}

	public void DeleteCharacter(byte slot, CallbackHandler handler = null)
	{
		Logger.Instance.DE_LOG("Try to delete : " + slot);

		PROTOCOL protocol = PROTOCOL.CHARACTER_DELETE;
		_protocolHandlers[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddByte(slot);
		packet.EndPacket(true);

		bool res = SendPacket(packet, false, true);
	}

	public void SelectCharacter(byte slot, CallbackHandler handler = null)
	{
		Logger.Instance.DE_LOG("Try to login to your character : " + slot);

		if (!this._isLoginSent)
		{
			this.loginResult = (int)PACKETRESULT.FAIL;

			this._protocolHandlers[PROTOCOL.LOGIN] = handler;
			ZPacket packet = new ZPacket();
			packet.StartPacket((int)PROTOCOL.LOGIN);
			packet.AddString(userID);
			packet.AddByte(slot);
			packet.EndPacket(true); // mark as login packet
			if (this._loginRetry != null)
				this._loginRetry.ResetStageFinishPacket();
			if (this.SendPacket(packet, true, false))
			{
				TryLogin(packet);
                // The stage progress counters are zeroed only after the login packet was sent
                // successfully.
                this.lastWinBattleStage = 0;
                this.lastBattleStage = 0;
			}
			if (this._loginRetry == null)
				this._loginRetry = new _RetryForStageFinish(base.gameObject, "NetworkRetryToSendLoginPacket");
			this._loginRetry.SetPacket(packet);
		}
		else
		{
			Logger.Instance.DE_LOG("Do not send 2 or more login packets at the same time");
		}
	}

	public void GetCharacterList(CallbackHandler handler)
	{
		// Set when the request goes out, before any reply has arrived.
		this._isCharacterListReceived = true;

		this._protocolHandlers[PROTOCOL.CHARACTER_LIST] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)PROTOCOL.CHARACTER_LIST);
		packet.AddString(userID);
		packet.EndPacket(true); // mark as login packet

		bool res = SendPacket(packet, true, true);
	}

	public void ChangeHost() // signal to change host on server side
	{
		if (isHost || IsSingleMode()) // client local change
			return;

		// isHost is set before sending, so a second call returns early even if this send fails.
		isHost = true; // client local change

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)PROTOCOL.HOST_CHANGE);
		packet.EndPacket(true);

		bool res = SendPacket(packet, true, true);
	}

	public void SendInventoryRefresh()
	{
		ZPacket packet = new ZPacket();
		packet.StartPacket((int)PROTOCOL.INVENTORY);

		packet.EndPacket(true);

		bool res = SendPacket(packet, true, true);
	}

	public void SendVersionInfo()
	{
		ZPacket packet = new ZPacket();
		packet.StartPacket((int)PROTOCOL.VERSION);
		packet.AddString("10.16"); // version

		packet.EndPacket(true);

		bool res = SendPacket(packet, true, true);
	}

	public void CallbackServerResponse(PROTOCOL protocol, object value)
	{
		CallbackHandler handler;
		// A missing key or a null handler is ignored. A handler stays registered until another
		// registration for the same protocol replaces it.
		if (_protocolHandlers.TryGetValue(protocol, out handler)) // found callback
		{
			if (handler != null)
				handler.Callback(value);
		}
	}

	public void SendItemSell(List<CommonItem> itemList)
	{
		ZPacket packet = new ZPacket();
		packet.StartPacket((int)PROTOCOL.ITEM_SELL);
		// Each item writes its slot byte and its count truncated to ushort. A zero byte ends the
		// list, so a null or empty list sends only that terminator.
		if (itemList != null)
		foreach (CommonItem item in itemList)
		{
			packet.AddByte(item.slot);
			packet.AddUshort((ushort)item.count);
		}
		packet.AddByte((byte)0);
		packet.EndPacket(true);

		bool res = SendPacket(packet, true, true);
	}

	public void SendItemEquip(CommonItem item)
	{
		ZPacket packet = new ZPacket();
		packet.StartPacket((int)PROTOCOL.ITEM_EQUIP);
		packet.AddByte(item.slot);
		packet.EndPacket(true);

		bool res = SendPacket(packet, true, true);
	}

	public void SendSkillUpgrade(ushort skillid, CallbackHandler handler = null)
	{
		PROTOCOL protocol = PROTOCOL.SKILL_UPGRADE;
		this._protocolHandlers[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddUshort(skillid);
		packet.EndPacket(true);

		bool res = SendPacket(packet, true, true);
	}

	public void SendWeaponParts(byte targetslot, byte sourceslot, byte parts)
	{
		ZPacket packet = new ZPacket();
		packet.StartPacket ((int)PROTOCOL.ITEM_WEAPON_PARTS);
		packet.AddByte (targetslot);
		packet.AddByte (sourceslot);
		packet.AddByte (parts);
		packet.EndPacket (true);

		bool res = SendPacket(packet, true, true);
	}

	public void SendPartnerListRefresh()
	{
		ZPacket packet = new ZPacket();
		packet.StartPacket((int)PROTOCOL.PARTNER);

		packet.EndPacket(true);

		bool res = SendPacket(packet, true, true);
	}

	public void SendPartnerTeam(List<Player> list)
	{
		ZPacket packet = new ZPacket();
		packet.StartPacket((int)PROTOCOL.PARTNER_TEAM);
		if (list != null)
		{
			foreach (Player p in list)
			{
				packet.AddLong(p.uuiddb);
				packet.AddByte(p.status);

				// Status 1 overwrites the player's local battleslot before it is written, so the
				// packet carries 0xFF for that player.
				if (p.status == (byte)1) // dispatch
					p.battleslot = (byte)0xFF; // 후방으로 잠시 보냈다가, 응답패킷으로 다시 채움
				packet.AddByte (p.battleslot);

				Logger.Instance.DE_LOG("SendPartnerTeam: " + p.uuiddb + "/" + p.status + "/" + p.battleslot);
			}
		}
		// A zero uuiddb marks the end of the list for the reader.
		packet.AddLong (0); // end mark

		packet.EndPacket(true);

		bool res = SendPacket(packet, true, true);
	}

	public void SendStageInfoList(int area, CallbackHandler handler = null)
	{
		PROTOCOL protocol = PROTOCOL.STAGE_INFOS;
		this._protocolHandlers[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddInt(area);
		packet.EndPacket(true);

		bool res = SendPacket(packet, true, true);
	}

	public void ReceiveChatMessage(ChatMessageCommand.ChatMessageCommandResult msg)
	{
		this._chatMessageList.Add(msg); // 채팅 기록에 추가

		// Trimming happens after the append. With ten entries stored, the eleventh add makes the
		// count 11 and RemoveRange(0, 1) drops the oldest message.
		if (this._chatMessageList.Count > 10) // 채팅 기록의 최대 허용치 10개
		{
			this._chatMessageList.RemoveRange(0, this._chatMessageList.Count - 10); // 초과분량 제거
		}

		this.CallbackServerResponse(PROTOCOL.CHAT_MESSAGE, msg); // server data delegation acceptor
	}

	public List<ChatMessageCommand.ChatMessageCommandResult> GetChatList()
	{
		// Returns the live list itself, so changes made by the caller alter the stored history.
		return this._chatMessageList;
	}

	// set call back
	public void SetPacketCallback(PROTOCOL protocol, CallbackHandler handler)
	{
		this._protocolHandlers[protocol] = handler;
	}

	// send chatting
	public void SendChatMessage(byte type = PROTOCOLPARAM.CHAT_TYPE_CHANNEL_NORMAL, string msg = "", string receiver = "")
	{
		// Only space characters are stripped for the blank test. The message is still sent with
		// its original spacing.
		string msgF = msg.Replace(" ", string.Empty);
		if (string.IsNullOrEmpty(msgF))
		{
			Logger.Instance.DE_LOG("reject blank message ");
			return;
		}

		PROTOCOL protocol = PROTOCOL.CHAT_MESSAGE;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddByte(type);
		packet.AddString(msg);
		// The receiver field is written only for whispers; other chat types end after the message.
		if (type == PROTOCOLPARAM.CHAT_TYPE_WHISPER)
			packet.AddString(receiver);
		packet.EndPacket(true);

		bool res = SendPacket(packet, true, true);
	}

	// send chatting channel change
	public void SendChatChangeChannel (int newchannel, CallbackHandler handler = null)
	{
		PROTOCOL protocol = PROTOCOL.CHAT_CHANGE_CHANNEL;
		this._protocolHandlers[protocol] = handler;

		ZPacket packet = new ZPacket();
		packet.StartPacket((int)protocol);
		packet.AddInt (newchannel);
		packet.EndPacket(true);

		bool res = SendPacket(packet, false, true);
	}

	public void SetChatChannel (int channel)
	{
		string msg = string.Format("{0} {1}", GameDB.GetLocalizedString("UI_WORLD_CHANNEL_NO") /*"채널 : "*/, channel);
		ChatMessageCommand.ChatMessageCommandResult msgdata = new ChatMessageCommand.ChatMessageCommandResult (
			PROTOCOLPARAM.CHAT_TYPE_SYSTEM_NOTICE, string.Empty, msg, 0, byte.MaxValue, 0, 0, null);
		// The notice goes through ReceiveChatMessage, so it counts toward the ten-entry history
		// and fires the CHAT_MESSAGE callback like a server message.
		ReceiveChatMessage (msgdata); // 채팅화면에 채널공지

		// The channel is stored on the Network.Instance singleton rather than through this.
		Network.Instance.chatChannelID = channel;
	}

	// send Plasma Fusion packet
	public void SendPlasmaFusionInfo ()
	{
		ZPacket packet = new ZPacket();
		packet.StartPacket((int)PROTOCOL.PLASMA_FUSION);
		packet.AddInt (0); // unused dummy data
		packet.EndPacket(true);
		
		bool res = SendPacket(packet, true, true);
	}

	// 퓨전 장비 강화 용 OK - 스캔 결과와 함께 호출함
	public bool CanUpgradeFusion()
	{
		// Reports whether fusion upgrade is allowed, which is whenever _isFusionUpgradeBlocked is
		// false. ResetUpgradeFusion clears that flag.
		return !this._isFusionUpgradeBlocked;
	}

	// 스캔 이벤트를 지우기 위해 사용 - 회피용
	public void ResetUpgradeFusion()
	{
		this._isFusionUpgradeBlocked = false;
	}
}
