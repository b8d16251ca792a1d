using System;
using System.Collections.Generic;

using UnityEngine;
using LitJson;

public partial class Network : ZTCPPacket
{    
    /// <summary>
    /// Sends a fusion upgrade request with a byte type, a short target id and an int PEB value, in
    /// that order. While _isFusionUpgradeBlocked is set, nothing is sent and the method still
    /// reports success, so callers can't tell a skipped request from a sent one by the return value
    /// alone.
    /// </summary>
    public bool SendPlasmaFusionUpgrade(byte type, short targedid, int PEB, CallbackHandler handler = null)
    {
        if (_isFusionUpgradeBlocked == true)
        {
            Logger.Instance.DE_LOG("Used skill replace by changable skill");
            // Comparing a constant with itself always yields true, so a blocked call returns true
            // without registering the handler or touching the socket.
            return ConstantValue.True == ConstantValue.True;
        }

        var protocol = PROTOCOL.CG_PLASMAFUSION_UPGRADE_REQ;
        // The handler is stored per protocol, so a second request of the same kind before the
        // reply arrives replaces the first caller's handler.
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddByte(type);
        sendPacket.AddShort(targedid);
        sendPacket.AddInt(PEB);
        // Every request here closes its packet with EndPacket(true) after all fields are added;
        // adding fields after this call is outside the pattern the file follows.
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        var result = SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
        if(result == true)
        {
            // The block flag is rewritten only when SendPacket reports success; a failed send
            // leaves it as it was.
            _isFusionUpgradeBlocked = ConstantValue.False == ConstantValue.True;
        }

        return result;
    }

    /// <summary>
    /// Starts smelting on one inventory slot, sending the doctor id (short), slot (byte) and target
    /// option (byte). The final step reuses the same three fields plus an option id.
    /// </summary>
    public void SendPartsSmelt(short doctor_id, byte invenslot, byte targetoption, CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_ITEM_SMELTING_INIT_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);

        sendPacket.AddShort(doctor_id);
        sendPacket.AddByte(invenslot);
        sendPacket.AddByte(targetoption);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }

    /// <summary>
    /// Completes smelting. The doctor id, slot and target option are written in the same order as
    /// the initial request, followed by the chosen option id as a short.
    /// </summary>
    public void SendPartsSmeltFinal(short doctor_id, byte invenslot, byte targetoption, short option_id, CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_ITEM_SMELTING_FINAL_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);

        sendPacket.AddShort(doctor_id);
        sendPacket.AddByte(invenslot);
        sendPacket.AddByte(targetoption);
        sendPacket.AddShort(option_id);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }

    /// <summary>
    /// Requests crafting `count` copies of item_id. The field order is short doctor id, int item
    /// id, short count.
    /// </summary>
    public void SendItemMake(short doctor_id, int item_id, short count, CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_ITEM_MAKE_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddShort(doctor_id);
        sendPacket.AddInt(item_id);
        sendPacket.AddShort(count);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }
    
    /// <summary>
    /// The long ids are written with AddULong, so a negative long is sent as its two's-complement
    /// bit pattern. The source uuid goes before the destination uuid.
    /// </summary>
    public void SendPartnerSkillTrans(byte type, long uuid_sor, long uuid_des, CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_PARTNER_SKILL_TRANS_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddByte(type);
        sendPacket.AddULong(uuid_sor);
        sendPacket.AddULong(uuid_des);       
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }

    /// <summary>
    /// Sends a single partner uuid with no other fields.
    /// </summary>
    public void SendPartnerExplore(long uuid, CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_PARTNER_EXPLORE_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddULong(uuid);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }
    #region Packet functions - Friend

    /// <summary>
    /// Unity Invoke calls this by name as the cached reply for the throttled friend list. It passes
    /// the locally held _myFriendList instead of fresh server data, so renaming it breaks the
    /// delayed callback without a compile error.
    /// </summary>
    private void CallbackForFriendList()
    {
        CallbackServerResponse(PROTOCOL.GC_FRIEND_LIST_RSP, _myFriendList);
    }

    /// <summary>
    /// Requests the friend list, throttled by _friendListSendTime. If the last send was less than
    /// ConstantValue.Two time units ago, the stored list is delivered after ConstantValue.Half
    /// seconds instead of a new request. For example, if Two is 2 and the last send was at 10, a
    /// call at 11 is served from cache, while a call at 12 goes to the server.
    /// </summary>
    public void SendFriendList(bool forceToLoad = ConstantValue.False == ConstantValue.True, CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_FRIEND_LIST_REQ;
        _protocolHandlers[protocol] = handler;

        // Zeroing the timestamp makes the check below skip the throttle, because only a positive
        // time counts as a recorded send.
        if (forceToLoad)
        {
            _friendListSendTime = ConstantValue.Zero;
        }

        if (_friendListSendTime > ConstantValue.Zero)
        {
            if (MainManager.Instance.GetTime() - _friendListSendTime < ConstantValue.Two)
            {
                Invoke("CallbackForFriendList", ConstantValue.Half);
                return;
            }
        }

        // The timestamp is recorded before the packet is built. A send that then fails still
        // throttles the next call.
        _friendListSendTime = MainManager.Instance.GetTime();

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);

        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);
        // List requests call the short SendPacket overload with one flag, unlike the single-item
        // requests, which pass two flags.
        SendPacket(sendPacket, ConstantValue.False == ConstantValue.True);
    }

    private void CallbackForFriendRequestList()
    {
        CallbackServerResponse(PROTOCOL.GC_FRIEND_REQUEST_LIST_RSP, _friendRequestList);
    }

    /// <summary>
    /// Works the same way as SendFriendList, but uses its own timestamp and delivers the cached
    /// _friendRequestList. Throttling one list never affects the others.
    /// </summary>
    public void SendFriendRequestedList(bool forceToLoad = ConstantValue.False == ConstantValue.True, CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_FRIEND_REQUEST_LIST_REQ;
        _protocolHandlers[protocol] = handler;

        if (forceToLoad)
        {
            _friendRequestedListSendTime = ConstantValue.Zero;
        }

        if (_friendRequestedListSendTime > ConstantValue.Zero)
        {
            if (MainManager.Instance.GetTime() - _friendRequestedListSendTime < ConstantValue.Two)
            {
                Invoke("CallbackForFriendRequestList", ConstantValue.Half);
                return;
            }
        }

        _friendRequestedListSendTime = MainManager.Instance.GetTime();

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);

        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);
        SendPacket(sendPacket, ConstantValue.False == ConstantValue.True);
    }

    private void CallbackForFriendRecommendedList()
    {
        CallbackServerResponse(PROTOCOL.GC_FRIEND_RECOMMEND_LIST_RSP, _friendRecommendedList);
    }

    /// <summary>
    /// Requests recommended friends with the same throttle as the other lists. The body is a list
    /// of external friend ids as strings, terminated by an empty string.
    /// </summary>
    public void SendFriendRecommendList(bool forceToLoad = ConstantValue.False == ConstantValue.True, List<long> facebookFriendList = null, CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_FRIEND_RECOMMEND_LIST_REQ;
        _protocolHandlers[protocol] = handler;

        if (forceToLoad)
        {
            _friendRecommendListSendTime = ConstantValue.Zero;
        }

        if (_friendRecommendListSendTime > ConstantValue.Zero)
        {
            if (MainManager.Instance.GetTime() - _friendRecommendListSendTime < ConstantValue.Two)
            {
                Invoke("CallbackForFriendRecommendedList", ConstantValue.Half);
                return;
            }
        }

        _friendRecommendListSendTime = MainManager.Instance.GetTime();

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);

        if (facebookFriendList != null)
        {
            // Each long id is converted with ToString, so it travels as decimal text. A null or
            // empty list sends only the terminator.
            for (var index = ConstantValue.Zero; index < facebookFriendList.Count; index += ConstantValue.One)
            {
                sendPacket.AddString(facebookFriendList[index].ToString());
            }
        }

        // The empty string ends the id list. Without it, the receiver would have no boundary for
        // the variable-length list.
        sendPacket.AddString(string.Empty);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);
        SendPacket(sendPacket, ConstantValue.False == ConstantValue.True);
    }

    /// <summary>
    /// Sends a friend request carrying the target uuid, followed by the name and user id strings in
    /// that order.
    /// </summary>
    public void SendFriendRequestAdd(
        long uuid,
        string name,
        string userID,
        CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_FRIENDREQUEST_ADD_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddULong(uuid);
        sendPacket.AddString(name);
        sendPacket.AddString(userID);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }

    /// <summary>
    /// Answers a friend request for uuid, with flag as the single-byte answer the server
    /// interprets.
    /// </summary>
    public void SendFriendRequestAccept(
        long uuid,
        byte flag,
        CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_FRIENDREQUEST_ACCEPT_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddULong(uuid);
        sendPacket.AddByte(flag);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }

    /// <summary>
    /// Sends only the uuid of the friend request to remove.
    /// </summary>
    public void SendFriendRequestDelete(
        long uuid,
        CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_FRIENDREQUEST_DELETE_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddULong(uuid);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }

    /// <summary>
    /// Sends only the uuid of the friend who receives the present.
    /// </summary>
    public void SendFriendSendPresent(
        long uuid,
        CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_FRIEND_SEND_PRESENT_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddULong(uuid);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }

    /// <summary>
    /// Searches for a character by name. The name is the packet's only field.
    /// </summary>
    public void SendFriendFindCharacter(
        string name,
        CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_FRIEND_FIND_CHARACTER_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddString(name);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }

    /// <summary>
    /// Registers no handler, so any reply to this admin request is not tied to a caller. The packet
    /// carries only the int item id.
    /// </summary>
    public void SendAdminItemMake(int item_id)
    {
        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)PROTOCOL.CA_ADMINREQUEST_GET_ITEM_REQ);

        sendPacket.AddInt(item_id);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.False == ConstantValue.True);
    }
    /// <summary>
    /// Sends a type byte and a log string. No handler is registered, and SendPacket is called with
    /// a single flag.
    /// </summary>
    public void SendClientLog(byte type, string log)
    {        
        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)PROTOCOL.CG_ADMINREQUEST_LOG_REQ);

        sendPacket.AddByte(type);
        sendPacket.AddString(log);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);
        SendPacket(sendPacket, ConstantValue.False == ConstantValue.True);
    }


    /// <summary>
    /// Requests an enchant on one inventory slot, using the slot bytes in `sources` as material. A
    /// null or empty array is logged as an error and nothing is sent or registered.
    /// </summary>
    public void SendItemEnchant(
    short doctor_id,
    byte invenslot,
    byte[] sources,
    CallbackHandler handler = null)
    {
        if(sources == null || sources.Length == ConstantValue.Zero)
        {
            Logger.Instance.LOG_ERROR("Enchant Item: Select source items");
            return;
        }

        var protocol = PROTOCOL.CG_ITEM_ENCHANT_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddShort(doctor_id);
        sendPacket.AddByte(invenslot);
        // Source slots are written in array order, one byte each. For example, sources {3, 7}
        // becomes bytes 3, 7 followed by the ByteEnd terminator.
        foreach (var source in sources)
        {
            sendPacket.AddByte(source);
        }
        // ByteEnd closes the variable-length source list. A source slot equal to ByteEnd would
        // therefore end the list early on the receiving side.
        sendPacket.AddByte(ConstantValue.ByteEnd);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        var success = SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
        Logger.Instance.DE_LOG("Enchant Log Inven : " + invenslot + " SlotCount : " + sources.Length);
    }
    #endregion    

    #region Packet functions - Mail

    /// <summary>
    /// Unity Invoke calls this by name to return the stored _mailBox when a mail list request is
    /// throttled.
    /// </summary>
    private void CallbackForMailList()
    {
        CallbackServerResponse(PROTOCOL.GC_GET_MAIL_LIST_RSP, _mailBox);
    }

    /// <summary>
    /// Clears the mail timestamp so the next SendGetMailList goes to the server even within the
    /// throttle window. This has the same effect as passing forceToLoad once.
    /// </summary>
    public void ResetMailListTime()
    {
        _mailListSendTime = ConstantValue.Zero;
    }

    /// <summary>
    /// Requests the mail list, using the same timestamp throttle and delayed cached callback as the
    /// friend lists.
    /// </summary>
    public void SendGetMailList(bool forceToLoad = ConstantValue.False == ConstantValue.True, CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_GET_MAIL_LIST_REQ;
        _protocolHandlers[protocol] = handler;

        if (forceToLoad)
        {
            _mailListSendTime = ConstantValue.Zero;
        }

        if (_mailListSendTime > ConstantValue.Zero)
        {
            if (MainManager.Instance.GetTime() - _mailListSendTime < ConstantValue.Two)
            {
                Invoke("CallbackForMailList", ConstantValue.Half);
                return;
            }
        }

        _mailListSendTime = MainManager.Instance.GetTime();

        var sendPacket = new ZPacket();

        sendPacket.StartPacket((int)protocol);
        // The request carries the local player's user id, so _myPlayer must be set before this is
        // called.
        sendPacket.AddString(_myPlayer.userid);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);
        SendPacket(sendPacket, ConstantValue.False == ConstantValue.True);
    }

    /// <summary>
    /// Claims the attachment of one mail, identified by its uuid written as a ULong.
    /// </summary>
    public void SendGetItemInMail(long mailuuid, CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_GET_ITEM_IN_MAIL_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddULong(mailuuid);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }
    #endregion

    /// <summary>
    /// Requests analysis of the item in one inventory slot, sending the doctor id (short) and then
    /// the slot (byte).
    /// </summary>
    public void SendItemAnalyze(
    short doctor_id,
    byte invenslot,
    CallbackHandler handler = null)
    {
        var protocol = PROTOCOL.CG_ITEM_ANALYZE_REQ;
        _protocolHandlers[protocol] = handler;

        var sendPacket = new ZPacket();
        sendPacket.StartPacket((int)protocol);
        sendPacket.AddShort(doctor_id);
        sendPacket.AddByte(invenslot);
        sendPacket.EndPacket(ConstantValue.False == ConstantValue.False);

        SendPacket(sendPacket, ConstantValue.True == ConstantValue.True, ConstantValue.False == ConstantValue.True);
    }
}
