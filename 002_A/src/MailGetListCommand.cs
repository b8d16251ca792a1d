/*
 * Reads the server's mail list reply: on success, records are read until a slot byte equals
 * InvalidSlotNumber, each record's fields are popped in a fixed order, and the collected list is
 * passed to Network.Instance.SetMailList. On failure, the result code is only logged.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailGetListCommand : Command
{
	public MailGetListCommand () {}
	
	public override void Request (ZPacketOut _data)
	{
		_data.StartPacket(true);
		int result = _data.popInt();
		
		if (result == NetworkResult.SUCCESS)
		{
			List<CommonMail> mailList = new List<CommonMail>();
			mailList.Clear();
			
			byte slot = _data.popByte();			
			// The slot byte acts as both record header and terminator, so an immediate sentinel
			// yields an empty list.
			while (slot != InvalidSlotNumber)
			{
				CommonMail mail = new CommonMail();
				
				mail.slot = slot;
				mail.uuid = _data.popLong();
				mail.receiver =  _data.popLong();
				mail.sender =  _data.popLong();
				mail.message =  _data.popString();
				mail.mailtype = _data.popByte();
				mail.attachtype = _data.popByte();
				
				mail.amount = _data.popInt();
				mail.itemid = _data.popInt();
				
				mail.status = _data.popByte();
                mail.sendername = _data.popString();
				mail.regdate = _data.popLong();
				
				mailList.Add(mail);
				
				slot = _data.popByte();
			}
			
			Network.Instance.SetMailList(mailList);
		}
		else
		{
            AbstractSingleton<Logger>.Instance.LOG_ERROR(ToString() + ": result is " + result);
		}		
	} // function
} // class
