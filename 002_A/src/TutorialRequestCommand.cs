/// <summary>
/// Handles the server's reply to a tutorial request by reading the packet fields in a fixed order.
/// On success it may build a tutorial item from a slot and register an auxiliary slot for the
/// player. It then pushes the item to the player's items and reports the response. Any nonzero
/// error code is logged and shown to the user instead.
/// </summary>
public class TutorialRequestCommand : Command
{
    public TutorialRequestCommand()
    {
    }

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);

		int errorCode = _data.popInt();
		switch (errorCode)
		{
		case (int)ErrCode.NONE_ERROR:
			{
				byte playerId = _data.popByte();

				CommonItem mainSlot = null;

				CommonItem newItem = new CommonItem();
				byte addedItemSlotId = _data.popByte();
				// A slot id of byte.MaxValue means no item follows, so GetItemBySlot is skipped
				// and mainSlot stays null.
				if(addedItemSlotId != byte.MaxValue)
				{
					if(InvenRefreshCommand.GetItemBySlot(_data, newItem,addedItemSlotId))
					{
						newItem.isForTutorial = true;
						mainSlot = newItem;
					}
                    Logger.Instance.DE_LOG("slottype : " + newItem.itemid);
				}

				byte AuxiliarySlotId;
				// This byte is read even when no item was added, because the fields are popped in
				// sequence and each pop depends on the one before.
				AuxiliarySlotId = _data.popByte();
				if(AuxiliarySlotId != byte.MaxValue)
				{
					long AuxiliarySlotUuid = _data.popLong();
					CommonItem Slot = new CommonItem();
					Slot.Init();
					Slot.slot = AuxiliarySlotId;
					Slot.uuid = AuxiliarySlotUuid;

                    Logger.Instance.DE_LOG("slot type : " + AuxiliarySlotId + " itemNumber : " + AuxiliarySlotUuid);

					// The last argument is true only when no main item was built, which tells
					// AddPlayerItemSlot how this slot stands alone.
					Network.Instance.AddPlayerItemSlot(playerId, Slot, mainSlot == null);
				}
				Logger.Instance.DE_LOG("slot type : " + AuxiliarySlotId);

				if(mainSlot != null)
				{
					Network.Instance.UpdatePlayerItems(new CommonItem[] { mainSlot });
				}
				// The callback runs after both slots have been applied, so listeners see the
				// updated items.
				Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, errorCode);
			}
			break;

		default:
			{
				Logger.Instance.LOG_ERROR("Login request error code : " + errorCode);
				Network.ShowNetworkErrorMessage(errorCode);
			}
			break;
		}
	}
}
