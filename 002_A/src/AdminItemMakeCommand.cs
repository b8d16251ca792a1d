/// <summary>
/// Parses a server reply made of a result code and then item records. A non-zero code is logged and
/// parsing stops. Otherwise each slot byte and its item are read and logged until a slot of 255
/// appears.
/// </summary>
public class AdminItemMakeCommand : Command
{
	public AdminItemMakeCommand()
	{
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(false);
		int result = _data.popInt();
		if (result != 0)
		{
			Logger.Instance.LOG_ERROR("[ERROR] Unhandled packet result: " + result);
			return;
		}
		byte slot = _data.popByte();
		while (slot != 255)
		{
			CommonItem commonItem = new CommonItem();
			InvenRefreshCommand.GetItemBySlot(_data, commonItem, slot);
			Logger.Instance.DE_LOG(_data.Protocol + ":" + "itemid:" + commonItem.itemid + ":" + "count:" + commonItem.count + ":" + "slot:" + commonItem.slot);
			slot = _data.popByte();
		}
	}
}
