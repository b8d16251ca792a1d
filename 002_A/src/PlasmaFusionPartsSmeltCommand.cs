/*
 * Parses the server reply to a parts smelt. On RESULT_OK it reads the slot, a target option byte,
 * option shorts up to ShortInvalidValue, a play value and the PEB balance. It sets PEB, hands the
 * slot's item and options to the callback, then sends an analytics event. On failure it shows a
 * message for the code and still calls back with a null item, PART_INACTIVE and a null list.
 * Listeners must therefore check result before using the other fields.
 */
using System.Collections.Generic;

public class PlasmaFusionPartsSmeltCommand : Command
{
	/// <summary>
	/// targetItem and optionList are null and targetOption is PART_INACTIVE whenever result is not
	/// RESULT_OK.
	/// </summary>
	public class PlasmaFusionPartsSmeltCommandResult {
		public int result;
		public CommonItem targetItem;
		public byte targetOption;
		public List<short> optionList;
		
		public PlasmaFusionPartsSmeltCommandResult(int result, CommonItem targetItem, byte targetOption, List<short> optionList) {
			this.result = result;
			this.targetItem = targetItem;
			this.targetOption = targetOption;
			this.optionList = optionList;
		}
	}

	public PlasmaFusionPartsSmeltCommand ()
	{
	}
	
	public override void Request (ZPacketOut _data)
	{
		_data.StartPacket (true);
		Response(_data);
	}
	
	public override void Response (ZPacketOut _data)
	{
		int result = (int)_data.popShort();
		if (result == RESULT_OK) {
			byte slot = _data.popByte();
			byte targetOption = _data.popByte();
			List<short> optionList = new List<short>();
									
			short option = _data.popShort();
			// An immediate ShortInvalidValue yields an empty, non-null list; the terminator itself
			// is never stored.
			while (option != ShortInvalidValue) {
				optionList.Add(option);
				option = _data.popShort();
			}			

			// These two ints follow the terminator, so the loop must consume it exactly once
			// before they are read.
			int playVaule = _data.popInt();
			int playerPEB = _data.popInt();
			
			Logger.Instance.DE_LOG(_data.Protocol +
   " playValue : " + playVaule +
   " peb : " + playerPEB );
			
			Network.Instance.SetPlayerPEB( playerPEB, true );
			
			// The item comes from local player info by slot; this reply carries no item data.
			CommonItem modifiedItem = Network.Instance.GetMyInfo().GetItemBySlot(slot);
			
			Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, new PlasmaFusionPartsSmeltCommandResult(result, modifiedItem, targetOption, optionList));		
			
			UpsightControl.SendPartsSmeltByPlasmaEvent(playVaule, Network.Instance.GetMyInfo().lastStage);

		} else {
			Logger.Instance.DE_LOG( _data.Protocol + "응답 오류 발생 : " + result );

			int resultString = STRING_INDEX.MAIN_ERROR_T;
			
			if (result == RESULT_ERROR_ITEM_NOT_ENOUGH) {
				resultString = STRING_INDEX.RESULT_ERROR_ITEM_NOT_ENOUGH;
			} else if (result == RESULT_ERROR_NOT_ENOUGH_CASH) {
				resultString = STRING_INDEX.RESULT_ERROR_NOT_ENOUGH_CASH;
			} else if (result == RESULT_ERROR_NOT_ENOUGH_MONEY) {
				resultString = STRING_INDEX.RESULT_ERROR_NOT_ENOUGH_MONEY;
			}
						
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.Instance.GetText(resultString) + " (" + result + ")", false);
			
			Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, new PlasmaFusionPartsSmeltCommandResult(result, null, PART_INACTIVE, null));
		}		
	}
}
