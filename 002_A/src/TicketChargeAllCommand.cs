/*
 * Handles the reply to a charge-all ticket request. On success it reads the ticket count, cash and
 * a revival-ticket value, then updates cash and ticket data before notifying the callback. Errors
 * are logged and shown.
 */
using UnityEngine;

public class TicketChargeAllCommand : Command
{
	public TicketChargeAllCommand() : base()
	{
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		
		int result = _data.popInt();
		
		switch (result)
		{
		case NetworkResult.SUCCESS:			
			// All three ints are read in wire order.
			int ticketCount = _data.popInt();
			int cash = _data.popInt();
			int revivalTicket = _data.popInt();
			
			Logger.Instance.DE_LOG(ToString() + " : ticketCount : " + ticketCount);
			
			Network.Instance.SetPlayerCash(cash, true, false);
			Network.Instance.SetPlayerTicketData(ticketCount);
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);
			break;
		// This path never calls CallbackServerResponse, so listeners hear only about successful
		// charges.
		default:
			Logger.Instance.LOG_ERROR(ToString() + " : result : " + result);
			bool networkError = Network.ShowNetworkErrorMessage(result, true);
			break;
		}
		
		
	}	
}
