/*
 * Handles the reply to an experience transfer between partners. It updates the balance of the
 * currency that was spent, rebuilds the receiving partner from the end of the packet and passes it
 * with the source partner's id to ReplacePlayerPartner. The result code is forwarded on both
 * paths.
 */
using UnityEngine;

public class PartnerTransferExpCommand : Command 
{
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		int nresult = _data.popInt();
		if(nresult == (int)PROTOCOL.PROTOCOL_OK)
		{
			byte coin_type = _data.popByte();
			long to_byopl_id = _data.popLong();
			long from_byopl_id = _data.popLong();
			int nmtotal = _data.popInt();
			int ncash = _data.popInt();

			if(coin_type == (int)Currency.CASH)
			{
				Network.Instance.SetPlayerCash(ncash);
                UpsightControl.SendPartnerExpTransferSuccessEvent(1, nmtotal);
			}
			else if(coin_type == (int)Currency.PEB)
			{
				Network.Instance.SetPlayerPEB(ncash);
                UpsightControl.SendPartnerExpTransferSuccessEvent(2, nmtotal);
			}            

			// The full partner record follows the summary fields; the shared partner-list reader
			// fills a fresh Player from it, using the id popped just before.
			Player pl = new Player();

			long _playerId = _data.popLong();
			PartnerRefreshListCommand.ReadPacket(_data, pl, _playerId);

			Logger.Instance.DE_LOG("Data: " + _playerId + ", " + pl.level + ", " + pl.exp + ", " + coin_type + ", " + ncash + ", " + from_byopl_id);

			Network.Instance.ReplacePlayerPartner(pl, from_byopl_id);	
		}
		else
		{
			Logger.Instance.LOG_WARNING(ToString() + " failed. result=" + nresult);

			Network.ShowNetworkErrorMessage(nresult);
		}

		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, (object)nresult);
	}
}
