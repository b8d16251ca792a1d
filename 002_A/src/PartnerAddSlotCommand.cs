/*
 * Handles the reply to adding a partner slot by storing the new cash balance and slot count from
 * the packet, then signalling success through Network's response callback. Errors are logged and
 * shown to the user, with no callback.
 */
using UnityEngine;

public class PartnerAddSlotCommand : Command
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
			// 패킷처리
			byte byType 		= _data.popByte();
			
			// Fields are popped in the server's order, including ones that are only logged.
			byte mySlotCount	= _data.popByte();
			int myPEB 			= _data.popInt();
			int myCash 			= _data.popInt();

			AbstractSingleton<Logger>.Instance.LOG_WARNING(ToString() + "byType " + byType + ", mySlotCount " + mySlotCount + ", myCash " + myCash);

			Network.Instance.SetPlayerCash(myCash, true, false);
			Network.Instance.SetPlayerPartnerSlot(mySlotCount);

			// OK
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);
			break;
			
		default:
			AbstractSingleton<Logger>.Instance.LOG_ERROR(ToString() + " Error " + result);

			Network.ShowNetworkErrorMessage(result);

			break;
		}
	}
}
