/*
 * Builds and sends client request packets for friend visits, training upgrades, shop,
 * achievements, payments, tutorial, character creation, coupons and attendance. Request methods
 * store their callback in _protocolHandlers under the PROTOCOL id, replacing any earlier handler
 * for that id. They then write fields into a ZPacket between StartPacket and EndPacket(true) and
 * pass it to SendPacket. Variable-length lists are closed by a terminator value rather than
 * prefixed with a count. The shop list and attendance result are cached in fields, and when still
 * valid they are returned through CallbackServerResponse without a round trip; SetShopOpenList and
 * SetAttendanceCount fill those caches.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public partial class Network : ZTCPPacket
{
    //##############################################################
    // 친구 방문
    //##############################################################

    // 친구 방로 방문하기 / 요청
    public void SendFriendVisitRoom(long uuid, CallbackHandler handler = null)
    {
		PROTOCOL pid = PROTOCOL.ReqFriendVisitRoom;
        // Assigning replaces any handler still waiting on this protocol, so two overlapping
        // requests of the same kind keep only the later callback, and passing null clears it.
        _protocolHandlers[pid] = handler;

        ZPacket sp = new ZPacket();
        sp.StartPacket((int)pid);
        sp.AddLong(uuid);
        sp.EndPacket(true);

        SendPacket(sp, true);
    }

    // 친구 제작팀 방문하기 / 요청
    public void SendFriendVisitPartner(long uuid, CallbackHandler handler = null)
    {
		PROTOCOL pid = PROTOCOL.ReqFriendVisitPartner;
        _protocolHandlers[pid] = handler;

        ZPacket sp = new ZPacket();
        sp.StartPacket((int)pid);
        sp.AddLong(uuid);
        sp.EndPacket(true);

        SendPacket(sp, true);
    }

    // 보급상자 오픈
    public void SendFriendVisitOpenGachaBox(CallbackHandler handler = null)
    {
		PROTOCOL pid = PROTOCOL.ReqFriendVisitOpenGachaBox;
        _protocolHandlers[pid] = handler;

        ZPacket sp = new ZPacket();
        sp.StartPacket((int)pid);
        // No body is written, so the request carries only the protocol id.
        sp.EndPacket(true);

        SendPacket(sp, true);
    }
    

    //##############################################################
    // 훈련 요청
    //##############################################################

    // 플라즈마 융합/승급 확인
	public void SendPlasmaFusionItemPromote(short doctor_id, byte invenslot, long[] friends, CallbackHandler handler=null)
	{
		PROTOCOL pid = PROTOCOL.ReqPlasmaFusionItemPromote;
		_protocolHandlers[pid] = handler;

		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.AddShort(doctor_id);
		sp.AddByte(invenslot);
		// A null friends array sends no uuids, only the terminator below.
		if(friends!=null)
		{
			foreach(long friend_uuid in friends)
				sp.AddLong(friend_uuid);
		}
		// A 0 long closes the friend list, so two friends give short, byte, long, long, 0. A real
		// uuid of 0 would look the same as the end.
		sp.AddLong((long)0);
		sp.EndPacket(true);

		SendPacket(sp, true);
	}
	
	// 기지부활 요청
	public void SendStageRevival(byte type, CallbackHandler handler=null)
	{
		// When uuid is null the method returns before a handler is registered or anything is sent,
		// so the caller's callback is never stored.
		if (uuid == null)
			return;
		
		PROTOCOL pid = PROTOCOL.ReqStageRevival;
		_protocolHandlers[pid] = handler;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.AddByte(type);
		sp.AddInt(uuid);//userKey
		sp.EndPacket(true);
		
		SendPacket(sp, true);
	}
	
	// 제작팀 시설 확장 요청
	public void SendPartnerAddSlot(byte addslotcount, CallbackHandler handler=null)
	{
		PROTOCOL pid = PROTOCOL.ReqPartnerAddSlot;
		_protocolHandlers[pid] = handler;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.AddByte(addslotcount);
		sp.EndPacket(true);
		
		SendPacket(sp, true);
	}
	
	// 도핑 확장
	public void SendPotionAddSlot(byte addslotcount, CallbackHandler handler=null)
	{
		PROTOCOL pid = PROTOCOL.ReqPotionAddSlot;
		_protocolHandlers[pid] = handler;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.AddByte(addslotcount);
		sp.EndPacket(true);
		
		SendPacket(sp, true);
	}

	//##############################################################
	// 기타
	//##############################################################

	//## 제작팀 즉시완료
	public void SendPartnerChargeAP(long uuid, CallbackHandler handler = null)
	{
		PROTOCOL pid = PROTOCOL.ReqPartnerChargeAP;
		_protocolHandlers[pid] = handler;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.AddLong(uuid);
		sp.EndPacket(true);		
		
		SendPacket(sp, true);
	}

	// The friend whose promote time is charged: the reply carries only the new time.
	public long chargePromoteFriendUUID = 0;

	//## 친구 AP충전 상장 확인	
	public void SendFriendChargePromoteTime(long uuid, CallbackHandler handler = null)
	{
		PROTOCOL pid = PROTOCOL.ReqFriendChargePromoteTime;
		_protocolHandlers[pid] = handler;
		// Only one value is kept, so a second request made before the first reply overwrites it
		// with the newer friend.
		chargePromoteFriendUUID = uuid;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.AddLong(uuid);
		sp.EndPacket(true);
		
		SendPacket(sp, true);
	}

	//## 모든 발전기 충전권 확인	
	public void SendTicketeChargeAll(CallbackHandler handler = null)
	{
		PROTOCOL pid = PROTOCOL.ReqTicketChargeAll;
		_protocolHandlers[pid] = handler;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.EndPacket(true);
		
		SendPacket(sp, true);
	}

	// 보급상자뽑기
    public void SendShopGacha(byte type = 0, byte count = 1, CallbackHandler handler = null)
    {
		PROTOCOL pid = PROTOCOL.ReqShopGacha;
        _protocolHandlers[pid] = handler;

        ZPacket sp = new ZPacket();
        sp.StartPacket((int)pid);
        sp.AddByte(type);
        sp.AddByte(count);
        sp.EndPacket(true);

        SendPacket(sp, true);
    }

	//## 정보요청 (forRank, forBattle)
	public void SendRequestPlayerInfo(long uuid, CallbackHandler handler = null)
	{
		PROTOCOL pid = PROTOCOL.ReqPlayerInfo;
		_protocolHandlers[pid] = handler;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.AddLong(uuid);
		sp.EndPacket(true);		
		
		SendPacket(sp, true);
	}
	//## 고용목록 요청 (forRank, forBattle)
	public void SendRequestPlayerPartner(long uuid, CallbackHandler handler = null)
	{
		PROTOCOL pid = PROTOCOL.ReqPlayerPartner;
		_protocolHandlers[pid] = handler;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.AddLong(uuid);
		sp.EndPacket(true);		
		
		SendPacket(sp, true);
	}
	
	public void SendAchievementList(int type = 0, CallbackHandler handler = null)
	{
		PROTOCOL pid = PROTOCOL.ReqAchievementList;
		_protocolHandlers[pid] = handler;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.AddInt(type);
		sp.EndPacket(true);

		// Unlike most requests here, SendPacket gets false as its third argument;
		// SendAchievementProgress does the same.
		SendPacket(sp, true, false);
	}
	
	public void SendAchievementProgress(ushort[] idlist, int[] value, CallbackHandler handler = null)
	{
		PROTOCOL pid = PROTOCOL.ReqAchievementProgress;
		_protocolHandlers[pid] = handler;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		// Each id is paired with the value at the same index, so value must be at least as long as
		// idlist or indexing throws. A null idlist also throws, after the handler is registered
		// but before anything is sent.
		for (int index = 0; index < idlist.Length; index += 1)
        {
			sp.AddUshort(idlist[index]);
			sp.AddInt(value[index]);
        }
        // 65535 marks the end of the pairs, so two entries are written as ushort, int, ushort,
        // int, 65535. An id of 65535 would look the same as the end.
        sp.AddUshort((ushort)65535);//sentinel
		sp.EndPacket(true);
		
		SendPacket(sp, true, false);
	}
	
	public void SendAchievementReward(ushort id, CallbackHandler handler = null)
	{
		PROTOCOL pid = PROTOCOL.ReqAchievementReward;
		_protocolHandlers[pid] = handler;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.AddUshort(id);
		sp.EndPacket(true);
		
		SendPacket(sp, true);
	}

	//## 유료 결재
	public void SendRENRELIAPayment(long deliveryTxId, List<long> sequences, string receipt, CallbackHandler handler=null)
    {
		PROTOCOL pid = PROTOCOL.ReqRENRELIAPayment;
        _protocolHandlers[pid] = handler;

        ZPacket sp = new ZPacket();
        sp.StartPacket((int)pid);
		sp.AddLong(deliveryTxId);   		// delivery_tx_id(기프팅)
		// A null sequences list throws here, after the handler is already registered. An empty
		// list sends only the terminator.
		foreach(long sequence in sequences)
			sp.AddLong(sequence);   
        sp.AddLong((long)0);// sequence:long:sentinel
        sp.AddString(receipt); 
		sp.EndPacket(true);

        SendPacket(sp, true);
    }
    
	
	
	//##############################################################
    // 기타
    //##############################################################

    // 튜토리얼 요청
    public void SendTutorialRequest(byte doctor_position, CallbackHandler handler=null)
    {
		PROTOCOL pid = PROTOCOL.ReqTutorial;
		_protocolHandlers[pid] = handler;

        ZPacket sp = new ZPacket();
        sp.StartPacket((int)pid);
		sp.AddByte(doctor_position);
        sp.EndPacket(true);

        // The third argument is true only when doctor_position is 0.
        SendPacket(sp, true, (doctor_position == 0));

		Logger.Instance.DE_LOG("Enter Network::SendTutorialRequest(PROTOCOL::ReqTutorial) slot : "+doctor_position);
    }
	
	/// <summary>
	/// Replaces the list that SendShopOpen hands back from its cache. With callback false the list
	/// is stored silently and serves later cached calls.
	/// </summary>
	public void SetShopOpenList(List<ShopOpenCommand.ShopOpenResult> list, bool callback = true)
	{
		_shopItemList = list;
		if(callback == true)
			CallbackForShopOpen();
	}
	
	void CallbackForShopOpen()
    {
		CallbackServerResponse(PROTOCOL.ReqShopOpen, _shopItemList);
	}
    
    // 상점 메뉴 요청
    public void SendShopOpen(bool forceToLoad = false, CallbackHandler handler=null)
    {
		PROTOCOL pid = PROTOCOL.ReqShopOpen;
		_protocolHandlers[pid] = handler;
		
		// Zeroing the stamp skips the cache check below and forces a new request, which then
		// restamps the time.
		if(forceToLoad)
			m_pingTimeout_s = 0;
		
		// The shop list is cached for 30 minutes (60*30 = 1800 seconds) from the last request.
		// Within that window the stored _shopItemList is handed back without a round trip. Example:
		// requested at 1000 and asked again at 2500, which is 1500 elapsed, so the cache is used.
		if(m_pingTimeout_s > 0)
		{
			// The opposite case: requested at 1000 and asked again at 2900 is 1900 elapsed, which
			// is not under 1800, so a new request goes out.
			if(MainManager.Instance.GetTime() - m_pingTimeout_s < (60*30))
			{
				CallbackForShopOpen();
				return;
			}
		}
		
		// The stamp is set before the send, so a second call made before the reply arrives takes
		// the cache branch with whatever _shopItemList still holds.
		m_pingTimeout_s = MainManager.Instance.GetTime();
		
        ZPacket sp = new ZPacket();
        sp.StartPacket((int)pid);
        sp.EndPacket(true);

        SendPacket(sp, true);
    }
    
    public void SendShopBuyItem(int id, long uuid = 0, CallbackHandler handler = null)
    {
		PROTOCOL pid = PROTOCOL.ReqShopBuyItem;
        _protocolHandlers[pid] = handler;

        ZPacket sp = new ZPacket();
        sp.StartPacket((int)pid);
        sp.AddInt(id);
        // Both fields are always written, so callers that omit uuid send 0.
        sp.AddLong(uuid);
        sp.EndPacket(true);

        SendPacket(sp, true);
    }
	
	/// <summary>
	/// Reports the _isSentCreateCharacter flag. ResetCreateCharacterSent clears it so this reads
	/// false again.
	/// </summary>
	public bool IsCreateCharacterSent()
    {
		return (_isSentCreateCharacter==true);
	}
	
	public void ResetCreateCharacterSent()
    {
		_isSentCreateCharacter = false;
	}
	
	#region 게임 시작후 캐릭터 생성하기(최초 1회)
	//## 캐릭터 생성
	public void CreateCharacterClass(byte slot, byte classType, byte face, byte hair, byte sendType, CallbackHandler handler = null)
	{
		Logger.Instance.DE_LOG("Enter CreateCharacterClass slot="+slot+" type="+classType);
		
		PROTOCOL pid = PROTOCOL.ReqCreateCharacter;
		_protocolHandlers[pid] = handler;
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.AddByte(slot);
		sp.AddByte(classType);
		sp.AddByte(face);
		sp.AddByte(hair);
		sp.AddByte(sendType);
		sp.EndPacket(true);
		
		SendPacket(sp, true);
	}
	#endregion
	
	#region 쿠폰 시스템
	
    //## 쿠폰 사용시
	public void SendCouponRegister(string coupon, CallbackHandler handler = null)
	{
		PROTOCOL pid = PROTOCOL.ReqCouponRegister;
		_protocolHandlers[pid] = handler;

		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		// The coupon text is sent as given, with no trimming or empty check here.
		sp.AddString(coupon);
		sp.EndPacket(true);

		SendPacket(sp, true);
	}
    
	#endregion
	
	#region 출석 이벤트

	public void SetAttendanceCount(object data, bool callback = true)
	{
		// The cast throws InvalidCastException for any other type. A null data stores null, so the
		// next SendEventAttendance goes to the server.
		EventAttendanceCommand.EventAttendanceResult result = (EventAttendanceCommand.EventAttendanceResult)data;
		_attendanceResult = result;
		
		if(callback == true)
		{
			CallbackEventAttendance();
		}
		return;
	}
	
	void CallbackEventAttendance()
    {
		CallbackServerResponse(PROTOCOL.ReqEventAttendance, _attendanceResult);
	}
    
	
	public void SendEventAttendance(CallbackHandler handler = null, bool refresh = false)
	{
		PROTOCOL pid = PROTOCOL.ReqEventAttendance;
		_protocolHandlers[pid] = handler;
		
		// With refresh true, the cached result is dropped and the request below is always sent.
		// Without it, a stored result is answered at once through CallbackServerResponse.
		_attendanceResult = (refresh ? null : _attendanceResult);
		
		if(_attendanceResult != null)
		{
			CallbackEventAttendance();
			return;
		}
		
		ZPacket sp = new ZPacket();
		sp.StartPacket((int)pid);
		sp.EndPacket(true);		

		SendPacket(sp, true);
	}
	#endregion
}
