/*
 * Handles a chat channel change reply where, unlike the arena commands, code 0 means success;
 * codes 0 and 3 carry a channel index that is stored, codes 1 and 2 only log, and every code is
 * passed to the response callback.
 */
using UnityEngine;

public class ChatChangeChannelCommand : Command
{
	public override void Request (ZPacketOut _data)
	{
		

		_data.StartPacket (true);

		int resultcode = _data.popInt ();

		if (resultcode == 0) {			
			int channelIndex = _data.popInt();
			Logger.Instance.DE_LOG(" Result : "+  resultcode +" 채널 변경 성공 : " + channelIndex +"\n");

			Network.Instance.SetChatChannel(channelIndex);
		} else if( resultcode == 1 ) {
			Logger.Instance.DE_LOG(" 채널 입장 제한 Level");
		} else if( resultcode == 2) {
			Logger.Instance.DE_LOG(" 채팅 기능이 잠시 제한된 상태");
		} else if( resultcode == 3) {
			int channelIndex = _data.popInt();
			Logger.Instance.DE_LOG(" 채널 변경 실패 기존 채널에서 다시로그인 : " + channelIndex + " \n");
			Network.Instance.SetChatChannel(channelIndex);
		}

		Network.Instance.CallbackServerResponse (protocol, resultcode);
	}
}
