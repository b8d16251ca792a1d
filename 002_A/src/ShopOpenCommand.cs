using System.Collections.Generic;

public class ShopOpenCommand : Command {
	public class ShopOpenResult
	{
		public int id; //shopid;
		public int buyCount; //shopid에 해당되는 this_game_play_number_today_buy_count에 해당되는 옵션
		public ShopOpenResult(int id, int buyCount){
			this.id = id; 
			this.buyCount = buyCount;
		}
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);

		int send_result = _data.popInt ();
		var shopSkyBuy = new List<ShopOpenResult>();
		if (send_result == (int)E_SERVER_RESULT.SUCC) {
			
	       {
				// Each entry is a marker followed by a shop id and a count. Reading stops at the
				// INDEX_END marker, so a reply with no entries yields an empty list.
				for (int td = _data.popInt(); td != (int)E_INDEX.INDEX_END; td = _data.popInt() ) {

						int shop_id = _data.popInt();	
						int this_game_play_number_today_buy_count = _data.popInt();
						Logger.Instance.DE_LOG("ShopOpenCommand::Request shop_id : " + shop_id + ", this_game_play_number_today_buy_count : " + this_game_play_number_today_buy_count);

						shopSkyBuy.Add(new ShopOpenResult(shop_id, this_game_play_number_today_buy_count));
					}
			}
			// Sets the list only on success; a failed reply leaves the previous shop list in
			// place.
			Network.Instance.SetShopOpenList(shopSkyBuy);
		}
		
		else
		{
			Logger.Instance.LOG_ERROR(ToString() + " send_result : " + send_result);
			Network.ShowNetworkErrorMessage(send_result);
		}
		

	}

    // The two shop categories whose events Network.HasShopCategoryEvent answers: the special
    // category events (the partner tab) and the gem bonus (the costume tab).
    public const int SHOP_CATEGORY_EVENT_PARTNER = 11;
    public const int SHOP_CATEGORY_EVENT_COSTUME = SERVERCONSTANTS.SHOP_CATEGORY_SPECIAL;
}
