/*
 * Handles the server reply to creating a character. On success a Player is built from the packet,
 * the currency that was spent is updated, a one-item list holding the character item is attached,
 * and the player is added before the response callback and the character list refresh run.
 * Failures are logged and passed to the shared network error message.
 */
using UnityEngine;

public class PlayerCreateClassCommand : Command {

	public PlayerCreateClassCommand() : base ()
	{
	}
	
	public override void Request(ZPacketOut _data) {
		_data.StartPacket(false);

		int result = _data.popInt ();
		
		if (result ==
			(int)Command.NET_ERROR.SUCCESS)
		{
			Player player = new Player();
			
			player.slot = _data.popByte ();
			player.byClass = _data.popByte ();
			player.level = _data.popInt ();
			player.exp = _data.popInt ();
			player.face = _data.popByte ();
			player.hair = _data.popByte ();
			int itemID = _data.popInt ();
			byte spendType = _data.popByte ();
			int remainNumber = _data.popInt ();

			// The spend type decides which balance follows in the packet; for any other type no
			// balance is read and no count is recorded.
			if (spendType == GameDB.COSTTYPE.CASH)
			{
				int remainCash = _data.popInt ();
				Network.Instance.SetPlayerCash(remainCash);
				
				UpsightControl.AddCountNewCharacter(player.byClass, remainNumber);
			}
			else if (spendType == GameDB.COSTTYPE.PEB)
			{
				int remainPEB = _data.popInt ();
				Network.Instance.SetPlayerPEB(remainPEB);
								
				UpsightControl.AddCountExCharacter(player.byClass, remainNumber);
			}

			System.Collections.Generic.List<CommonItem>  itemList 
				= new System.Collections.Generic.List<CommonItem>();
			CommonItem tmpItem = new CommonItem();
			{
				tmpItem.itemid = itemID;
				tmpItem.slot = CommonItem.SLOT.CHARACTER;
			}
			itemList.Add(tmpItem);
			
			player.items = itemList.ToArray();
			
			Network.Instance.AddMyCharacter (player);
			AbstractSingleton<Logger>.Instance.DE_LOG("Class : "+player.byClass+"/"+"face : "+player.face+"/"+"hair : "+player.hair);
		
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);

			Network.Instance.GetCharacterListResult(result);
		}
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG(_data.Protocol+"ERROR=> "+result);
			
			bool msgResult = Network.ShowNetworkErrorMessage(result);
		}
	}
}
