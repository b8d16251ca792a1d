/*
 * Parses the server's reply to sending a friend present: on success it reads two longs (cooldown,
 * then remaining time) and passes them to Network, and the callback fires with the result code
 * either way.
 */
using UnityEngine;



public class FriendSendPresentCommand : Command
{

	public override void  Request (ZPacketOut _data)
	{
		_data.StartPacket( false );
		
		int result = _data.popInt ();
		if( result == NResult.SUCCESS )
		{
			long cooltime = _data.popLong ();
			long remaintime = _data.popLong ();
			
			Logger.Instance.DE_LOG(ToString () + " result:" + "successfully." + " cooltime:" + cooltime + " remaintime:" +remaintime ) ;

			Network.Instance.ModifyFriendPresentTime(cooltime,remaintime);
		}
		else
		{
			Logger.Instance.LOG_ERROR (ToString () + ", result : " + result);
		}
		
		Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, result);
	}
}
