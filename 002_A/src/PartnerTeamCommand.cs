/*
 * Reads the server's reply to moving a partner between deck slots; a non-OK result shows a message
 * box with the localized error text, the code and a retry prompt.
 */
using UnityEngine;

public class PartnerTeamCommand : Command 
{
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		int nresult = _data.popInt();
		
		if(nresult == (int)PROTOCOL.PROTOCOL_OK)
		{
			long from_byopl_id = _data.popLong();
			byte from_deck_idx = _data.popByte();
			byte to_deck_idx = _data.popByte();
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox
			(
				"Failed: " + AbstractSingleton<GameDB>.Instance.GetText(nresult) + "(" + nresult + ")\n" + 
				"Try again.",
				true,
				CommonGUIControl.MessageBox.TOP_CENTER,
				null
			);
		}
	}
}
