/*
 * Applies the server's reply to a partner skill upgrade: on success it stores the new balance of
 * the currency that was spent and the partner's new skill level, and on failure it warns and shows
 * an error.
 */
using UnityEngine;

public class PartnerSkillUpgradeCommand : Command 
{
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		// Fields must be popped in exactly this order, because each pop moves the packet's read
		// position forward.
		int nresult = _data.popInt();
		if(nresult == (int)PROTOCOL.PROTOCOL_OK)
		{
			byte coin_type = _data.popByte();
			long bypl_id = _data.popLong();
			byte skill_idx = _data.popByte();
			ushort skill_level = _data.popUShort();
			int nmtotal = _data.popInt();
			int ncash = _data.popInt();
            
			if(coin_type == (int)Currency.CASH)
			{
				Network.Instance.SetPlayerCash(ncash);
                UpsightControl.SendPartnerEvolutionSuccessEvent(1, nmtotal);
			}
			else if(coin_type == (int)Currency.PEB)
			{
				Network.Instance.SetPlayerPEB(ncash);
                UpsightControl.SendPartnerEvolutionSuccessEvent(2, nmtotal);
			}

			Network.Instance.SetPlayerPartnerSkill(bypl_id, skill_idx, skill_level);

			Logger.Instance.DE_LOG("Data: " + bypl_id + ", " + skill_level + ", " + coin_type + ", " + ncash);
		}
		else
		{
			Logger.Instance.LOG_WARNING(ToString() + " failed. result=" + nresult);

			Network.ShowNetworkErrorMessage(nresult);
		}

		// This runs on both paths, so whoever waits on this protocol always gets the result code.
		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, nresult);	
	}
}
