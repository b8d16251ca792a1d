/*
 * Parses the server's list of active events into EventListResult records and passes them to
 * Network.SetActiveEventList. Each event record is a fixed run of fields, then a reward list, then
 * seven strings. Both the event list and the reward list end when their leading int equals
 * PROTOBUF_END_FLAG. A non-OK result is logged, and an empty list is still passed on. The nested
 * classes keep the parsed data and give lookups over the rewards.
 */
using System;
using System.Collections.Generic;

public class EventActiveListCommand : Command
{
	public EventActiveListCommand() : base() {
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);

		int result = _data.popInt();
		
		List<EventListResult> list = new List<EventListResult>();
		
		if( result == (int) NetworkAppShell.RESULT_OK )
		{
			int uid = _data.popInt();
			// The leading int of each record is the event number and also the end check. The check
			// is made before any other field of that record is read.
			while( uid != (int)NetworkAppShell.PROTOBUF_END_FLAG ) 
			{
				EventListResult itemResult = new EventListResult();
				
				itemResult.eventNo = uid;
				itemResult.eventType = _data.popInt();
				itemResult.regDate = _data.popLong();
				itemResult.beginDate = _data.popLong();
				itemResult.endDate = _data.popLong();
				itemResult.viewType = _data.popByte();
				itemResult.exposureType = _data.popByte();
				
				itemResult.reward = new List<EventRewardResult>();
				
				int uid2 = _data.popInt();
				// The reward's placeType int also works as the end marker for the reward list.
				while( uid2 != (int)NetworkAppShell.PROTOBUF_END_FLAG ) {
					// Initializer members are assigned in the order written, so the pops follow
					// field order. The classID byte is cast to sbyte, so a byte of 255 becomes -1.
					itemResult.reward.Add( new EventRewardResult(){
						placeType = uid2
						, classID = (sbyte)_data.popByte()
						, rewardType = _data.popInt()
						, rewardID = _data.popLong()
						, rewardAmount = _data.popInt()
					});
					
					if( Logger.ENABLE_LOG ) {
						Logger.Instance.DE_LOG ("placeType "+itemResult.reward[itemResult.reward.Count-1].placeType+" rewardType "+itemResult.reward[itemResult.reward.Count-1].rewardType +" rewardAmount "+itemResult.reward[itemResult.reward.Count-1].rewardAmount );
					}
					
					uid2 = _data.popInt();
				}
				
				// These strings come after the reward list's end marker, so the reward loop must
				// consume it first.
				itemResult.extData1 = _data.popString();
				itemResult.extData2 = _data.popString();
				itemResult.title = _data.popString();
				itemResult.contents1 = _data.popString();
				itemResult.contents2 = _data.popString();
				itemResult.imagePath1 = _data.popString();
				itemResult.url1 = _data.popString();
				
				list.Add( itemResult );
				
				if( Logger.ENABLE_LOG ) {
					Logger.Instance.DE_LOG (" uid "+itemResult.eventNo+ " type "+itemResult.eventType +" endDate "+itemResult.endDate + " title "+itemResult.title + " image1 "+itemResult.imagePath1 + " url1 "+itemResult.url1);
				}
				
				uid = _data.popInt();
			}
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("EventActiveListCommand result : "+result);
		}
		
		// On failure this still runs, with the empty list.
		Network.Instance.SetActiveEventList(list);
	}

	/// <summary>
	/// Holds one parsed event. The lookup methods scan reward in list order and return the first
	/// match. A null or empty reward list gives false or null.
	/// </summary>
	public class EventListResult
	{
		public int eventNo;
		public int eventType;
		public long regDate;
		public long beginDate;
		public long endDate;
		public byte viewType;
		public byte exposureType;
		public List<EventRewardResult> reward;
		public String extData1;
		public String extData2;
		public String title;
		public String contents1;
		public String contents2;
		public String imagePath1;
		public String url1;
		
		public bool CanShowViewType() {
			// Only viewType 1 counts as showable. Every other value returns false.
			return viewType == 1;
		}
		
		public bool HasShopEvent() {
			if( reward != null && reward.Count > 0 ) {
				for( int i = 0; i < reward.Count; ++i )
				{
					// Any reward with placeType 1 is enough, whatever its rewardType.
					if( reward[i].placeType == 1 ) {
						return true;
					}
				}
			}
			return false;
		}
		
		public bool HasSpeicalCategoryEvent() {
			if( reward != null && reward.Count > 0 ) {
				for( int i = 0; i < reward.Count; ++i )
				{
					// Both conditions must hold: placeType 3 and rewardType 1.
					if( reward[i].placeType == 3 ) {
						if( reward[i].rewardType == 1 ) {
							return true;
						}
					}
				}
			}
			return false;
		}
		
		
		public EventRewardResult GetGemBonusEvent() {
			if( reward != null && reward.Count > 0 ) {
				for( int i = 0; i < reward.Count; ++i )
				{
					if( reward[i].placeType == 3 ) {
						// The returned entry is the reward object itself from the list, so
						// changing it changes the event's reward.
						if( reward[i].rewardType == 8002 ) {
							return reward[i];
						}	
					}
				}
			}
			return null;
		}
		
		public EventRewardResult GetEXPBonusEvent() {
			if( reward != null && reward.Count > 0 ) {
				for( int i = 0; i < reward.Count; ++i )
				{
					if( reward[i].placeType == 3 ) {
						if( reward[i].rewardType == 8003 ) {
							return reward[i];
						}	
					}
				}
			}
			return null;
		}
		
		public EventRewardResult GetPEBBonusEvent() {
			if( reward != null && reward.Count > 0 ) {
				for( int i = 0; i < reward.Count; ++i )
				{
					// Unlike the gem and EXP lookups, this one also accepts placeType 4.
					if( reward[i].placeType == 3 || reward[i].placeType == 4 ) {
						if( reward[i].rewardType == 8009 ) {
							return reward[i];
						}	
					}
				}
			}
			return null;
		}
	}
	
	/// <summary>
	/// Holds one reward entry, in the same field order as it is read from the packet.
	/// </summary>
	public class EventRewardResult
	{
		public int placeType;
		public sbyte classID;
		public int rewardType;
		public long rewardID;
		public int rewardAmount;
	}
}
