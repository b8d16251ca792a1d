/*
 * Handles the reply to passing a skill between two partners. It updates the currency named by the
 * billing type, applies the new skills and transfer completion time to both partners, records the
 * purchase with the player's level and fires the response callback. The callback also fires on
 * failure, after the error message.
 */
using System;
using UnityEngine;

// 동료 스킬 전수

public class PartnerSkillTransCommand : Command
{
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		Response(_data.popInt(), _data);
	}

	public override void Response(int result, ZPacketOut _data)
	{
		switch(result)
		{
		case ResultCode.SUCCESS:
			goto case ResultCode.NONE;
			
		case ResultCode.NONE:
			
			// Every field is popped before any of them is used, so the reads follow the packet
			// layout whatever the billing type.
			byte billingType			=	_data.popByte();

			long uuiddb_1 				= _data.popLong();
			long uuiddb_2 				= _data.popLong();

			UInt16 skillID_1 			= 	_data.popUShort();
			UInt16 skillID_2 			= 	_data.popUShort();
			
			int mySkillID			= _data.popInt();		// 전수할 스킬 아이디(스킬 슬롯 확장)
			int myPEB 				= _data.popInt();
			int myCash 				= _data.popInt();

			long transDate = _data.popLong();
			
			AbstractSingleton<Logger>.Instance.LOG_WARNING(ToString() + "SkillID" + mySkillID + ", transDate " + transDate);

			// A billing type other than PEB or ad balloon updates no currency and records no
			// purchase.
			if(billingType == S2CPartnerSkillTrans.BILLINGTYPE_PEB)
				Network.Instance.SetPlayerPEB(myPEB, true);
			else if(billingType == S2CPartnerSkillTrans.BILLINGTYPE_ADBALLOON)
				Network.Instance.SetPlayerCash(myCash, true, false);
			
			Network.Instance.SetPlayerPartnerAfterSkillTrans(uuiddb_1, uuiddb_2, skillID_1, skillID_2, transDate);
						
			// 현재 유저 레벨, 
			// 실제 사용한 PEB or AB
			int userLv = Network.Instance.GetMyInfo().level;
			
			if(billingType == S2CPartnerSkillTrans.BILLINGTYPE_PEB)
			{
				UpsightControl.TrackPebSkillTransferPurchase(userLv, mySkillID);
			}
			else if(billingType == S2CPartnerSkillTrans.BILLINGTYPE_ADBALLOON)
			{				
				UpsightControl.TrackCashSkillTransferPurchase(userLv, mySkillID);
			}
			
			// OK
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);
			break;

		default:
			AbstractSingleton<Logger>.Instance.LOG_ERROR(ToString() + " Error " + result);
			
			Network.ShowNetworkErrorMessage(result);
			
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);
			break;
		}

	}
}
