/*
 * Parses the server's active notice list reply into a dictionary keyed by post number and hands it
 * to Network's response callback. Request starts the packet and passes the popped result code to
 * Response, which reads notice records until it meets a zero ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoticeActiveListCommand : Command
{
	/// <summary>
	/// One notice record, built from the packet fields; nextShowTime starts at 0 and this parser
	/// never sets it.
	/// </summary>
	public class NoticeActiveListResult
	{
		public int postNo;
		public int intervalTime;
		public int intervalCount;
		public string title;
		public string contents;

		public long nextShowTime = 0;

		public NoticeActiveListResult(int postNo, int intervalTime, int intervalCount, string title, string contents)
		{
			this.postNo = postNo;
			this.intervalTime = intervalTime;
			this.intervalCount = intervalCount;
			this.title = title;
			this.contents = contents;
		}
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		Response(_data.popInt(), _data);
	}

	public override void Response(int result, ZPacketOut _data)
	{
		switch(result)
		{
		case ResultCode.SUCCESS:
			goto case ResultCode.NONE;

		case ResultCode.NONE:
			{
				Dictionary<int, NoticeActiveListResult> dicData = new Dictionary<int, NoticeActiveListResult>();

				int nID = _data.popInt();
				// A zero ID ends the list, so a reply that starts with zero still delivers an
				// empty dictionary.
				while(nID != 0)
				{
					int interval	= _data.popInt();
					int count		= _data.popInt();

					string title	= _data.popString();
					string msg		= _data.popString();

					AbstractSingleton<Logger>.Instance.DE_LOG("Get NoticeActiveListResult ["	+
														   " ID:"			+ nID			+ 
														   " Interval:"		+ interval		+ 
														   " Count:"		+ count			+ 
														   " Title:"		+ title			+ 
														   " Contents:"		+ msg			+ 
														   "]");

					// A duplicate ID keeps its first record: IDs 5, 5, 0 give one entry, built
					// from the first 5. The second record's fields are still popped, so the reads
					// stay aligned.
					if (!dicData.ContainsKey(nID))
					{
						dicData.Add(nID, new NoticeActiveListResult(nID, interval, count, title, msg)); 
					}
					

					nID = _data.popInt();
				}

				Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, dicData);
			}
			break;

		default:
			Debug.LogError("Protocol Error Protocol> " + Network.Instance.GetProtocolString((PROTOCOL)_data.Protocol) + " ErrorCode> " + result);
			break;
		}
	}
}
