/// <summary>
/// Reads the reply to a friend charge-promote request. On success it reads the promote time, gold
/// and diamond, then applies the diamond amount as player cash. It stores the time under
/// Network.chargePromoteFriendUUID and fires the protocol callback. Any other result is logged and
/// shown as a network error, and no callback is fired.
/// </summary>
public class FriendChargePromoteTimeCommand : Command
{
	public FriendChargePromoteTimeCommand() : base() {}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		int result = _data.popInt();
		
		switch( result ) {
		case ((int) NetworkAppShell.RESULT_OK):
			{
				long promoteTime = _data.popLong();
				int gold = _data.popInt();
				int diamond = _data.popInt();
				
				Logger.Instance.DE_LOG ( ToString()+" gold "+gold+" diamond "+diamond+" time "+promoteTime );
				
				Network.Instance.SetPlayerCash( diamond, (byte)_data.popByte() != (int)NetworkAppShell.gToneType_DiamondGold, (byte)_data.popByte() != (int)NetworkAppShell.PREV_CASH_NONE	);
				Network.Instance.SetFriendPromoteTime(Network.Instance.chargePromoteFriendUUID, promoteTime);
				Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);
			}
			break;
		default:
			AbstractSingleton<Logger>.Instance.LOG_ERROR(ToString()+" result : "+result);
			Network.ShowNetworkErrorMessage(result, (byte)_data.popByte() != (int)NetworkAppShell.PROTOBUF_END_FLAG);
			break;
		}
	}
}
