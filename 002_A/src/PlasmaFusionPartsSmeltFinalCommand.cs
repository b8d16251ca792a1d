/*
 * Handles the server reply to a final parts smelt. A success code is followed by a slot, a kind
 * byte, a part id and three option shorts; these are written onto the item held in that slot, and
 * then the player's items are updated and listeners are called back with the result. Any other
 * code is logged, mapped to a message text, shown in a message box, and reported with a null item.
 */
using UnityEngine;

public class PlasmaFusionPartsSmeltFinalCommand : Command {

	public struct PlasmaFusionPartsSmeltFinalCommandResult
	{
		public int result;
		public CommonItem resultItem;
		
		public PlasmaFusionPartsSmeltFinalCommandResult(int result, CommonItem resultItem)
		{
			this.result = result;
			this.resultItem = resultItem;
		}
	}

	public PlasmaFusionPartsSmeltFinalCommand() : base ()
	{
	}
	
	public override void Request(ZPacketOut _data) {
		_data.StartPacket(false);
		int result = _data.popInt ();
		if (result ==
			(int)Command.NET_ERROR.SUCCESS)
		{
			byte source_slot = _data.popByte ();
			byte kind = _data.popByte ();
			int first_id = _data.popInt ();
			short option1 = _data.popShort ();
			short option2 = _data.popShort ();
			short option3 = _data.popShort ();
			
			CommonItem sourceItem = Network.Instance.GetMyInfo().GetItemBySlot(source_slot);
			CommonItem[] newItem = new CommonItem[1] {sourceItem};
			
			// Each part array is replaced by a one-element array, so the item ends up with exactly
			// the one part and the options just read.
			newItem [0].part_id = new int[1] {first_id};
			newItem [0].part_option1_id = new short[1] {option1};
			newItem [0].part_option2_id = new short[1] {option2};
			newItem [0].part_option3_id = new short[1] {option3};
			
			Network.Instance.UpdatePlayerItems(newItem);
			
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new PlasmaFusionPartsSmeltFinalCommandResult(result, newItem[0]));
		}
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG(_data.Protocol + "ERROR=> " + result);
			
			// Codes other than the two checked below fall back to the undefined-error text.
			int messageIndex = GameDB.GAMEBDID.STRTBL_NET_UNDEFINED_ERROR;
			
			if (result ==
				(int)Command.NET_ERROR.INSUFFICIENT_BLANK_SPACE)
			{
				messageIndex = GameDB.GAMEBDID.STRTBL_NET_INSUFFICIENT_BLANK_SPACE;
			}
			else if (result ==
					 (int)Command.NET_ERROR.TARGET_FULL_POINT)
			{
				messageIndex = GameDB.GAMEBDID.STRTBL_NET_TARGET_FULL_POINT;
			}


			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(
																AbstractSingleton<GameDB>.Instance.GetText(messageIndex)+
																"\n"+"ERROR=> "+
																result+"\n"+
																"(PLASMA FUSION UPDATE)",
																false,
																CommonGUIControl.MessageBox.TOP_CENTER);

			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new PlasmaFusionPartsSmeltFinalCommandResult(result, null));
		}

	}
}
