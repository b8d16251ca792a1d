/*
 * Parses the server's reply to a fusion-item make request. On success it reads the currency kind,
 * price and new balance, then a run of slot-tagged item records ending at INVALID_INVENSLOT. It
 * then updates the player's currency and inventory and reports the last read item ID through
 * CallbackServerResponse. On failure it maps three known codes to a text index and shows a message
 * box, with no callback. Request starts the packet and passes it straight to Response, so both
 * read from the same _data.
 */
using System.Collections.Generic;

public class PlasmaFusionItemMakeCommand : Command
{
	/// <summary>
	/// Callback payload; itemID holds the ID of the last slot record read, or 0 when no record
	/// precedes the terminator.
	/// </summary>
	public struct PlasmaFusionItemMakeResult {
		public int itemID;
		public PlasmaFusionItemMakeResult(int itemID) {
			this.itemID = itemID;
		}
	}

	public PlasmaFusionItemMakeCommand ()
	{
	}
	
	public override void Request (ZPacketOut _data)
	{
		_data.StartPacket (true);		
		Response(_data);
	}
	
	public override void Response (ZPacketOut _data)
	{
		// The result code comes first as a short; every later field is read only on RESULT_OK, and
		// in this exact order.
		int result = (int)_data.popShort();

		if (result == RESULT_OK) {			
			int currencyKind = _data.popInt();	
			int price = _data.popInt();
			int balance = _data.popInt();
			int fusionItemID = 0;
									
			List<CommonItem> changedItemList = new List<CommonItem>();
			byte slot = _data.popByte();
			// Each record is a slot byte followed by item data that GetItemBySlot reads; an
			// immediate INVALID_INVENSLOT gives an empty list and leaves fusionItemID at 0.
			while (slot != INVALID_INVENSLOT) {
				CommonItem item = new CommonItem();
				
				bool success = InvenRefreshCommand.GetItemBySlot(_data, item, slot);
				// Overwritten on every record, so with records for slots 3 then 7 the callback
				// carries the item read for slot 7.
				fusionItemID = item.itemid;
				
				changedItemList.Add(item);

				Logger.Instance.DE_LOG("slot : " + slot + "/ itemID : " + item.itemid + ", opt1 : " + item.part_option1_id[PART_FIRST]+ ", opt2 : " + item.part_option2_id[PART_FIRST]+ ", opt3 : " + item.part_option3_id[PART_FIRST]+ ", opt1 : " + item.part_option1_id[PART_LAST]+ ", opt2 : " + item.part_option2_id[PART_LAST]+ ", opt3 : " + item.part_option3_id[PART_LAST]);
				
				slot = _data.popByte();						
			}		
		
			// Only PEB and GOLD update a balance; any other kind skips both branches but still
			// updates items and calls back.
			if (currencyKind == (int)Currency.PEB) {
				Logger.Instance.DE_LOG(_data.Protocol +
				           ", price : " + price +
				           ", amount : " + balance);
				
				Network.Instance.SetPlayerPEB(balance, true);
			} else if (currencyKind == (int)Currency.GOLD) {
				Logger.Instance.DE_LOG(_data.Protocol +
				           ", price : " + price +
				           ", amount : " + balance);
				
				Network.Instance.SetPlayerCash(balance, true, true);				
			}
			
			// Items are updated before the callback, so a listener reading inventory in it sees
			// the changed items.
			Network.Instance.UpdatePlayerItems (changedItemList.ToArray ());
			Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, new PlasmaFusionItemMakeResult (fusionItemID));
			
			if (currencyKind == (int)Currency.PEB) {
				UpsightControl.SendFusionItemMakeByPlatinumIAPEvent(price, Network.Instance.GetMyInfo().lastStage);
			} else if (currencyKind == (int)Currency.GOLD) {
				
			}
		} else {
			Logger.Instance.DE_LOG(_data.Protocol + "응답 오류 발생 : " + result);

			// Fallback text for any code other than the three mapped below; the raw code is
			// appended in parentheses after the text.
			int resultString = STRING_INDEX.MAIN_ERROR_T;
			
			if (result == RESULT_ERROR_ITEM_NOT_ENOUGH) {
				resultString = STRING_INDEX.RESULT_ERROR_ITEM_NOT_ENOUGH;
			} else if (result == RESULT_ERROR_NOT_ENOUGH_CASH) {
				resultString = STRING_INDEX.RESULT_ERROR_NOT_ENOUGH_CASH;
			} else if (result == RESULT_ERROR_NOT_ENOUGH_MONEY) {
				resultString = STRING_INDEX.RESULT_ERROR_NOT_ENOUGH_MONEY;
			}
						
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.Instance.GetText(resultString) + " (" + result + ")", false);
		}
	}
}
