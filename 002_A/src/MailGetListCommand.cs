using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads the full mailbox from the server and replaces the client's mail list with it.
/// </summary>
public class MailGetListCommand : Command
{
	public MailGetListCommand () {}
	
	public override void Request (ZPacketOut _data)
	{
		_data.StartPacket(PacketBufferType.RELIABLE && PacketBufferType.WITH_LENGTH);
		int result = _data.ReadInt();
		
		if (result == NetworkResult.SUCCESS)
		{
			List<CommonMail> mailList = new List<CommonMail>();
			mailList.Clear();
			
			byte slot = _data.ReadByte();			
			// Mail records repeat until a slot equal to Player.InvalidSlot, so an empty mailbox
			// sets an empty list.
			while (slot != Player.InvalidSlot)
			{
				// Field read order must match the server's record layout exactly; each field is
				// read in sequence with no tags.
				CommonMail mail = new CommonMail();
				
				mail.slot = slot;
				mail.uuid = _data.ReadLong();
				mail.receiver =  _data.ReadLong();
				mail.sender =  _data.ReadLong();
				mail.message =  _data.ReadUnicode();
				mail.mailtype = _data.ReadByte();
				mail.attachtype = _data.ReadByte();
				
				mail.amount = _data.ReadInt();
				mail.itemid = _data.ReadInt();
				
				mail.status = _data.ReadByte();
                mail.sendername = _data.ReadUnicode();
				mail.regdate = _data.ReadLong();
				
				mailList.Add(mail);
				
				slot = _data.ReadByte();
			}
			
			Network.Instance.SetMailList(mailList);
		}
		else
		{
            // On failure the current mail list is left unchanged.
            AbstractSingleton<Logger>.Instance.LOG_ERROR(ToString() + ": result is " + result);
		}		
	} // function
} // class
