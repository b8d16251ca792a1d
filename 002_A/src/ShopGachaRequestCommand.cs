/*
 * Reads the server's reply to a shop gacha draw. On success it builds the drawn partner from the
 * packet, registers it with Network and bumps the gacha counter for the current level. Whatever
 * the result, it then hands a ShopGachaRequestCommandResult to the waiting protocol callback.
 */
using System.Collections.Generic;

public class ShopGachaRequestCommand : Command {
	public struct ShopGachaRequestCommandResult
	{
		public int result;
		public List<Player> partnerList;
		
		public ShopGachaRequestCommandResult(int result, List<Player> partnerList)
		{
			this.result = result;
			this.partnerList = partnerList;
		}
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);

		int send_result = _data.popInt ();
		// Stays null on any failure, so callback receivers must check result before using the
		// list.
		List<Player> partnerList = null;

		if (send_result == (int)E_SERVER_RESULT.SUCC) {
			Player newMyPartner = new Player ();
			long _id = _data.popLong();
			
			PartnerRefreshListCommand.ReadPacket(_data, newMyPartner, _id);
			Network.Instance.AddPlayerPartner (newMyPartner);
			
			partnerList = new List<Player> ();
			partnerList.Add (newMyPartner);			

			// Guarded because gachaData may be absent; the partner is still added either way.
			if (Network.Instance.GetMyInfo ().playerPartnerGacha.gachaData != null) {
				Network.Instance.GetMyInfo().playerPartnerGacha.gachaData.countThisLevel++;
			}

				
		}
		else
		{
			Logger.Instance.LOG_ERROR(ToString() + " send_result : " + send_result);
			Network.ShowNetworkErrorMessage(send_result);
		}
		
		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new ShopGachaRequestCommandResult(send_result, partnerList));	

	}
}
