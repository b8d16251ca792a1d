/*
 * Parses the server's reply to opening a gacha box while visiting a friend. On success it reads
 * the reward type, amount and gain, applies gain to the matching player value through Network, and
 * for an item reward decodes one item slot. Both branches end by handing a
 * FriendVisitOpenGachaBoxCommandResult to CallbackServerResponse.
 */
using UnityEngine;

public class FriendVisitOpenGachaBoxCommand : Command
{
	
	/// <summary>
	/// Payload for the callback; on failure only result is set, so rewardType and amount are 0 and
	/// itemGot is null.
	/// </summary>
	public struct FriendVisitOpenGachaBoxCommandResult
	{
		public int result;
		public int rewardType;
		public int amount;
		public CommonItem itemGot;
		
		public FriendVisitOpenGachaBoxCommandResult (int result, int rewardType = 0, int amount = 0, CommonItem itemGot = null)
		{
			this.result = result;
			this.rewardType = rewardType;
			this.amount = amount;
			this.itemGot = itemGot;
		}
	}

	public override void  Request (ZPacketOut _data)
	{
		_data.StartPacket(false);

		int result = _data.popInt ();
		if (result == NResult.SUCCESS)
		{
			CommonItem item = null;

			int rewardType = _data.popInt();
			int amount = _data.popInt();
			// Reads follow the server's field order: reward type, amount, then gain. The setters
			// receive gain, while the transaction calls receive amount.
			int gain = _data.popInt ();

			
			// A reward type that matches no case applies nothing, but the callback still reports
			// success with a null item.
			switch (rewardType)
			{
			case SERVERCONSTANTS.GACHABOX_TYPE_GOLD:
				Network.Instance.SetPlayerGold(gain, false, true);
				Logger.Instance.DE_LOG("REWARD_TYPE_GOLD " + gain);
				UpsightControl.OnTransaction(amount);
				break;

			case SERVERCONSTANTS.GACHABOX_TYPE_PEB:
				Network.Instance.SetPlayerPEB(gain, true);
				Logger.Instance.DE_LOG("REWARD_TYPE_PEB " + gain);
				UpsightControl.OnBlitzCoinTransaction(amount);
				break;

			case SERVERCONSTANTS.GACHABOX_TYPE_FP:
				Network.Instance.SetPlayerFP(gain, true);
				Logger.Instance.DE_LOG("REWARD_TYPE_FP " + gain);
				break;

			case SERVERCONSTANTS.GACHABOX_TYPE_TICKET:
				Network.Instance.SetPlayerTicketData(gain, Network.Instance.GetMyInfo().lastusedate, true);
				Logger.Instance.DE_LOG("REWARD_TYPE_TICKET " + gain);
				break;

			case SERVERCONSTANTS.GACHABOX_TYPE_GEM:
				Network.Instance.SetPlayerCash(gain, false, true);
				Logger.Instance.DE_LOG("REWARD_TYPE_CASH " + gain);
				UpsightControl.OnPaidTransaction(amount);
				break;

			// An item reward carries an extra type byte and slot data after gain; itemGot stays
			// null unless GetItemBySlot returns true, although the log line still reads newItem.
			case SERVERCONSTANTS.GACHABOX_TYPE_ITEM:
				CommonItem newItem = new CommonItem ();
				
				byte byType = _data.popByte (); 
				if(InvenRefreshCommand.GetItemBySlot (_data, newItem, byType))
				{
					item = newItem;
					Network.Instance.UpdatePlayerItems(new CommonItem[] { newItem });
				}
				Logger.Instance.DE_LOG("REWARD_TYPE_ITEM " + newItem.itemid);
				break;
			}

			Logger.Instance.DE_LOG(ToString () + " rewardType:" + rewardType + "  gain:" + gain);

			Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, new FriendVisitOpenGachaBoxCommand.FriendVisitOpenGachaBoxCommandResult (result, rewardType, amount, item));
			// Returning here keeps the failure callback below from firing a second time.
			return;
		}
		else
		{
			Logger.Instance.LOG_ERROR (ToString () + ", result : " + result);
			bool playFail = Network.ShowNetworkErrorMessage (result, true);
		}

		Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, new FriendVisitOpenGachaBoxCommand.FriendVisitOpenGachaBoxCommandResult(result ));
	}
}
