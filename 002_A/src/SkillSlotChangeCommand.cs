/*
 * Parses the skill slot change reply and, on success, replaces the player's usingSkillIdxs with
 * the list that follows; the result code always reaches the protocol callback.
 */
using System.Collections.Generic;

public class SkillSlotChangeCommand : Command {
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);

		int res = _data.popInt ();
		
		if (res == (int)E_SERVER_RESULT.SUCC)
		{
			byte indexVal = _data.popByte();
			// The first section is marker-led pairs of bytes ending at INDEX_BEGIN, read only to
			// get past them.
			while (indexVal != (byte)E_INDEX.INDEX_BEGIN) {
				
				byte database_index = _data.popByte();
				

				
				byte usingSkillIdxs = _data.popByte();

				indexVal = _data.popByte();
			}
			
			
			indexVal = _data.popByte();
			
			var x = new List<int>();
			
			// One marker then one value per slot until INDEX_END; e.g. marker,3,marker,5,END gives
			// [3,5].
			while (indexVal != (byte)E_INDEX.INDEX_END) {
				
				byte _data2 = _data.popByte();
				
				x.Add (_data2);
				
				indexVal = _data.popByte();
			}
			
			
			
			Network.Instance.GetMyInfo().usingSkillIdxs = x.ToArray ();
			
		}
		else
		{
			Logger.Instance.LOG_ERROR(ToString() + " send_result : " + res);
		}
		
		
		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, res);
	}
}
