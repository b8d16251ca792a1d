/*
 * Reads a delete reply's result code and slot, logs a non-success code, and always passes both to
 * the response callback.
 */
using UnityEngine;

public class PlayerDeleteCommand : Command {

	public struct SPlayerDeleteData
	{
		public int result;
		public byte slot;
	}

	public PlayerDeleteCommand() : base ()
	{
	}
	
	public override void Request(ZPacketOut _data) {
		_data.StartPacket(false);
		
		SPlayerDeleteData loginData;
		loginData = new SPlayerDeleteData();
		loginData.result= _data.popInt ();
		// The slot is popped even on failure, so the reply must carry it either way.
		loginData.slot = _data.popByte ();
		
		if(loginData.result == (int)Command.NET_ERROR.SUCCESS) {
			
		} else {
			AbstractSingleton<Logger>.Instance.DE_LOG("LOGIN ERROMSG => "+loginData.result);
		}

		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, loginData);
	}
}
