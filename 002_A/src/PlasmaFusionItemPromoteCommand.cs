/// <summary>
/// Handles the server reply to a fusion-item promote. On RESULT_OK it reads the slot, new item ID,
/// promote value and PEB balance, and sets PEB. It then applies friend promote-time pairs until
/// LongInvalidValue. Next it rewrites the item held for that slot and, if a trailing slot record
/// follows, refreshes that item from the packet. Any other code shows the network error message.
/// Either way the callback receives the result code and the item, which stays null on failure.
/// </summary>
public class PlasmaFusionItemPromoteCommand : Command
{
	public class PlasmaFusionItemPromoteCommandResult {
		public int result;
		public CommonItem item;
		
		public PlasmaFusionItemPromoteCommandResult(int result, CommonItem item) {
			this.result = result;
			this.item = item;
		}
	}

	public PlasmaFusionItemPromoteCommand ()
	{
	}
	
	public override void Request (ZPacketOut _data)
	{
		_data.StartPacket (true);
		Response(_data);
	}
	
	public override void Response (ZPacketOut _data)
	{
		CommonItem modifiedItem = null;
		
		int result = (int)_data.popShort();
		
		switch( result )
		{
		case RESULT_OK:
			byte slot = _data.popByte();						
			int promoteItemId = _data.popInt();			
			int promoteValue = _data.popInt();
			int playerPEB = _data.popInt();
			
			Logger.Instance.DE_LOG(_data.Protocol +
        ", promoteValue : " + promoteValue +
        ", peb : " + playerPEB );
			
			Network.Instance.SetPlayerPEB( playerPEB, true );
			
			long pe;
			long fe;
			// Pairs of longs where the first of each pair doubles as the terminator, so the second
			// is read only after a valid first.
			while((pe = _data.popLong()) != LongInvalidValue)
			{				
				fe = _data.popLong();				
				Network.Instance.ModifyFriendPromoteTime( pe, fe );
			}
			
			modifiedItem = Network.Instance.GetMyInfo().GetItemBySlot( slot );
			
			CommonItem[] changedItemList = new CommonItem [1];			
			
			changedItemList[0] = modifiedItem;
			// The ID is replaced and count, exp and rank are zeroed before any trailing record is
			// read over them.
			changedItemList[0].itemid = promoteItemId;
			changedItemList[0].count = 0;
			changedItemList[0].exp = 0;
			changedItemList[0].rank = 0;
			
			modifiedItem = changedItemList[0];
			
			
			slot = _data.popByte();						
			
			// A trailing INVALID_INVENSLOT means no item data follows, and the reset item is
			// stored as is.
			if(slot != INVALID_INVENSLOT)
			{
				bool success = InvenRefreshCommand.GetItemBySlot(_data, changedItemList[0], slot);
			}
			
			Network.Instance.UpdatePlayerItems( changedItemList );
			
			UpsightControl.SendFusionItemPromoteByPlasmaEvent(promoteValue, Network.Instance.GetMyInfo().lastStage);
			
			break;
		default:
			Logger.Instance.DE_LOG( _data.Protocol + "응답 오류 발생 : " + result );

			Network.ShowNetworkErrorMessage(result);
			break;
		}
		
		Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, new PlasmaFusionItemPromoteCommandResult(result, modifiedItem) );
	}
	
}
