/*
 * Reads the server's reply to a coupon registration and passes it to
 * Network.Instance.CallbackServerResponse as a CouponRegisterResult. Values are popped in a fixed
 * order: the result, then on success the reward type, the amount, an item id for item rewards
 * only, and one more int.
 */
using UnityEngine;

public class CouponRegisterCommand : Command
{
	public struct CouponRegisterResult
	{
		public int result;
		public int rewardType;
		public int amount;
		
		public CouponRegisterResult(int result, int rewardType, int amount)
		{
			this.result = result;
			this.rewardType = rewardType;
			this.amount = amount;
		}
	}
	
	//	constructors
	
	public CouponRegisterCommand()
	{
	}
	
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		
		//	parse packet datas
		int result = 	_data.popInt();
		
		if(result == 0)
		{
			int rewardType = _data.popInt();
			int amount = _data.popInt();
			
			switch(rewardType)
			{
			case UpsightPublisherRewardID.Diamond:
				Network.Instance.SetPlayerCash(amount);
				UpsightControl.Instance.ContentRewardRequest(UpsightPublisherRewardID.Diamond);
				break;
			case UpsightPublisherRewardID.Gold:
				Network.Instance.SetPlayerGold(amount);
				UpsightControl.Instance.ContentRewardRequest(UpsightPublisherRewardID.Gold);			
				break;
			case UpsightPublisherRewardID.Esper:
				Network.Instance.SetPlayerPEB(amount);
				UpsightControl.Instance.ContentRewardRequest(UpsightPublisherRewardID.Esper);			
				break;
			// Only item rewards carry this extra int, and popping it here keeps the following read
			// in line with the packet.
			case UpsightPublisherRewardID.Item:
				int itemid = _data.popInt();
				AbstractSingleton<Logger>.Instance.DE_LOG(this.ToString() + " replaced item is " + itemid);
				break;
			default:
				break;
			}
			
			Logger L = AbstractSingleton<Logger>.Instance;
			L.DE_LOG(this.ToString() + " rewardID is " + amount + " rewardType: " + rewardType);

			// tmp holds the reward type because rewardType is reused for the next popped int, so
			// the callback still gets, say, Gold rather than that trailing value; the callback is
			// made only when that value is 0.
			int tmp = rewardType;
			
			rewardType = _data.popInt();
			
			if(rewardType == 0)
			{
				Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new CouponRegisterResult(result, tmp, amount));
			}
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR(this.ToString() + " /wrong answer = " + result);
			bool blocktouch = Network.ShowNetworkErrorMessage(result,  true);
			// A failed reply still gets a callback, with reward type and amount set to 0.
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new CouponRegisterResult(result, 0, 0));
		}

	}
}
