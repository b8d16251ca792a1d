/*
 * Handles the reply to charging partner AP by updating cash, recording the purchase by item type
 * and applying the charged AP amount to the partner data. It then fires the response callback.
 */
using UnityEngine;

public class PartnerChargeAPCommand : Command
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
			{
				// Fixed read order: AP amount, item type, PEB, then cash.
				long chargeAP 		= _data.popLong();
				
				byte	itemType	= _data.popByte();
				
				int myPEB			= _data.popInt();
				int myCash			= _data.popInt();
				
				AbstractSingleton<Logger>.Instance.LOG_WARNING(ToString() + "> " + chargeAP);

				Network.Instance.SetPlayerCash(myCash, true, false);
				UpsightControl.TrackAPPurchase(itemType);

				Network.Instance.ChargePlayerPartner(chargeAP);				

				Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);
			}
			break;
			
		default:
			AbstractSingleton<Logger>.Instance.LOG_ERROR("Error result> " + result);
			
			// The error path shows a message and fires no callback.
			Network.ShowNetworkErrorMessage(result);
			break;
		}
	}
}
