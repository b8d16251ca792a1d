/*
 * Parses the friend list reply. On SUCCESS it reads records until a uuid equal to NONE, saves the
 * day's delete count, replaces Network's friend list and reports the list's size to analytics.
 * Other results are only logged.
 */
using System.Collections.Generic;

public class FriendListCommand : Command
{
	public FriendListCommand()
	{
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(ZPacket.SEND_ENCRPYT);
		
		int result = _data.popInt();
		if(result == SUCCESS)
		{
			Dictionary<long, CommonFriend> receiveFriends = new Dictionary<long, CommonFriend>();
			
			long uuid = _data.popLong();
			// No count comes before the records, and a uuid equal to NONE ends them, so a reply
			// that starts with NONE yields an empty list and reports a count of 0.
			while(uuid != NONE)
			{
				CommonFriend receiveCommonFriend = new CommonFriend(
					uuid, // uuid
					_data.popString(), // name
					_data.popInt(), // level
					_data.popByte(), // classid
					_data.popLong(), // lastLoginTime
					_data.popLong(), // lastSendTime
					_data.popLong(), // lastPromoteTime
					_data.popInt(), // promoteValue
					_data.popString() // accountNickName
				);
				// A repeated uuid overwrites the earlier entry, so the dictionary count can be
				// smaller than the number of records read.
				receiveFriends[uuid] = receiveCommonFriend;
				if(Logger.ENABLE_LOG)
					Logger.Instance.LOG_ERROR("FriendListCommand receiveCommonFriend:"+receiveCommonFriend.ToString());

				uuid = _data.popLong();
			}
			
			int todayFriendDeleteCount = _data.popInt();
			if(Logger.ENABLE_LOG)
				Logger.Instance.LOG_ERROR("FriendListCommand todayFriendDeleteCount:"+todayFriendDeleteCount);
			Network.Instance.GetMyInfo().todayFriendDeleteCount = todayFriendDeleteCount;
			
			Network.Instance.SetFriendList(receiveFriends);
			
			ToastAnalyticsObject.FriendCountChange(receiveFriends.Count);
		}
		else
		{
			Logger.Instance.LOG_ERROR(ToString()+" response:"+result);
		}
	}
}
