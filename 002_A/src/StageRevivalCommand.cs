/*
 * Handles the server's reply to a stage revival request. On success it reads a type byte, an item
 * ID and an int, then stores that int as the player's cash, gold or PEB, depending on the type. On
 * failure it logs the code and shows a network error. Either way, the result is passed on through
 * CallbackServerResponse.
 */
using UnityEngine;

public class StageRevivalCommand : Command
{
	public StageRevivalCommand() : base()
	{
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		
		int result = _data.popInt();
		
		switch (result)
		{
		case NetworkResult.SUCCESS:			
			int type = _data.popByte();
			int itemID = _data.popInt();
			// The three values are read in wire order. If the type matches none of the three
			// revival types, no balance is updated.
			int ticketCount = _data.popInt();
			
			if (type == StageObject.REVIVAL_TYPE_CASH)
			{
				Network.Instance.SetPlayerCash(ticketCount, true, false);
				Logger.Instance.DE_LOG("StageRevivalCommand : REVIVAL_TYPE_CASH : " + ticketCount);
			}
			else if (type == StageObject.REVIVAL_TYPE_GOLD)
			{
				Network.Instance.SetPlayerGold(ticketCount, true, false);
				Logger.Instance.DE_LOG("StageRevivalCommand : REVIVAL_TYPE_GOLD : " + ticketCount);
			}
			else if (type == StageObject.REVIVAL_TYPE_PEB)
			{
				Network.Instance.SetPlayerPEB(ticketCount, true);
				Logger.Instance.DE_LOG("StageRevivalCommand : REVIVAL_TYPE_PEB : " + ticketCount);
			}
			
			break;
		default:
			Logger.Instance.LOG_ERROR("StageRevivalCommand : result : " + result);
			bool networkError = Network.ShowNetworkErrorMessage(result, true);
			break;
		}
		
		// This runs after both the success and the error branches, so listeners always get the
		// result code.
		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);
	}	
}
