/*
 * Parses the server's arena reward reply, applies the reward to the player's state according to
 * its type, and reports a result struct through CallbackServerResponse on both success and
 * failure. On code 1 the packet carries the reward type, a change amount and a new total, followed
 * by item slot data only for type 1. The struct holds the change amount, not the total, and its
 * item is null unless item parsing succeeded.
 */
using UnityEngine;

public class ArenaBattleRewardCommand : Command
{
	public struct ArenaBattleRewardCommandResult
	{
		public int result;
		public int rewardType;
		public int amount;
		public CommonItem itemGot;

		/// <summary>
		/// The defaults let an error result be built from the code alone.
		/// </summary>
		public ArenaBattleRewardCommandResult( int result, int rewardType = 0, int amount = 0,  CommonItem itemGot = null)
		{
			this.result = result;
			this.rewardType = rewardType;
			this.amount = amount;
			this.itemGot = itemGot;

		}
	}
	public override void Request (ZPacketOut _data)
	{
		_data.StartPacket (true);

		int resultcode = _data.popInt ();

		if (resultcode == 1) {

			CommonItem item = null;
			int rewardType = _data.popInt();
			int variationAmount = _data.popInt ();
			// variationAmount feeds the analytics logs and the result struct, while totalAmount is
			// the value the player setters store.
			int totalAmount = _data.popInt ();
			switch (rewardType) {
			case 1:
				// item
				var itemGot = new CommonItem();
				byte count = _data.popByte ();
				// If slot parsing fails, item stays null and no inventory update happens, though
				// itemGot is still logged below.
				if ( InvenRefreshCommand.GetItemBySlot( _data, itemGot, count ) ) {
					var items = new CommonItem[1];
					items [0] = itemGot;
					item = itemGot;
					Network.Instance.UpdatePlayerItems (items);
				}

				Logger.Instance.DE_LOG (ToString () + "===> Arena Reward itemid = " + itemGot.itemid);
				break;
			case 2:
				// peb
				Network.Instance.SetPlayerPEB(totalAmount, true);
				UpsightControl.LogEarnCurrencySoft( variationAmount );
				Logger.Instance.DE_LOG (ToString () + "===> Arena Reward peb = " + totalAmount);
				break;
			case 3:
				// ticket
				Network.Instance.SetPlayerTicketData(totalAmount, variationAmount, true);
				Logger.Instance.DE_LOG (ToString () + "===> Arena Reward ticket = " + totalAmount);
				break;
			case 4:
				// hardcurrency
				Network.Instance.SetPlayerCash (totalAmount, true, true);
				UpsightControl.LogEarnCurrencyHard( variationAmount );
				Logger.Instance.DE_LOG (ToString () + "===> Arena Reward gold = " + totalAmount);
				break;

			}



			// The local arenaCanReward flag is cleared after any successful reply, whatever the
			// reward type, including types not handled by the switch.
			Network.Instance.GetMyInfo().arenaCanReward = false;

			Network.Instance.CallbackServerResponse(protocol, new ArenaBattleRewardCommandResult( resultcode, rewardType, variationAmount, item ));
		} else {
			Logger.Instance.LOG_ERROR (ToString () + "===> Arena Reward error = " + resultcode);

			Network.ShowNetworkErrorMessage (resultcode);
			Network.Instance.CallbackServerResponse(protocol, new ArenaBattleRewardCommandResult( resultcode, 0,0,null));

		}
	}
}
