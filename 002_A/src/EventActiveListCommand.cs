using System;
using System.Collections.Generic;

public class EventActiveListCommand : Command
{
	public EventActiveListCommand() : base() {
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);

		int result = _data.ReadInt();
		
		List<EventListResult> list = new List<EventListResult>();
		
		if( result == (int) NetworkAppShell.RESULT_OK )
		{
			// Events are a list ended by PROTOBUF_END_FLAG in place of the next event number, so
			// an event number equal to the flag can never be sent.
			int uid = _data.ReadInt();
			while( uid != (int)NetworkAppShell.PROTOBUF_END_FLAG ) 
			{
				EventListResult itemResult = new EventListResult();
				
				itemResult.eventNo = uid;
				itemResult.eventType = _data.ReadInt();
				itemResult.regDate = _data.ReadLong();
				itemResult.beginDate = _data.ReadLong();
				itemResult.endDate = _data.ReadLong();
				itemResult.viewType = _data.ReadByte();
				itemResult.exposureType = _data.ReadByte();
				
				itemResult.reward = new List<EventRewardResult>();
				
				// Each reward starts with its placeType, and the same end flag closes the reward
				// list, so an event with no rewards sends only the flag.
				int uid2 = _data.ReadInt();
				while( uid2 != (int)NetworkAppShell.PROTOBUF_END_FLAG ) {
					itemResult.reward.Add( new EventRewardResult(){
						placeType = uid2
						, classID = (sbyte)_data.ReadByte()
						, rewardType = _data.ReadInt()
						, rewardID = _data.ReadLong()
						, rewardAmount = _data.ReadInt()
					});
					
					if( Logger.ENABLE_LOG ) {
						Logger.Instance.DE_LOG ("placeType "+itemResult.reward[itemResult.reward.Count-1].placeType+" rewardType "+itemResult.reward[itemResult.reward.Count-1].rewardType +" rewardAmount "+itemResult.reward[itemResult.reward.Count-1].rewardAmount );
					}
					
					uid2 = _data.ReadInt();
				}
				
				// These strings follow the reward list, so they are read only after its end flag.
				itemResult.extData1 = _data.ReadString();
				itemResult.extData2 = _data.ReadString();
				itemResult.title = _data.ReadString();
				itemResult.contents1 = _data.ReadString();
				itemResult.contents2 = _data.ReadString();
				itemResult.imagePath1 = _data.ReadString();
				itemResult.url1 = _data.ReadString();
				
				list.Add( itemResult );
				
				if( Logger.ENABLE_LOG ) {
					Logger.Instance.DE_LOG (" uid "+itemResult.eventNo+ " type "+itemResult.eventType +" endDate "+itemResult.endDate + " title "+itemResult.title + " image1 "+itemResult.imagePath1 + " url1 "+itemResult.url1);
				}
				
				uid = _data.ReadInt();
			}
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("EventActiveListCommand result : "+result);
		}
		
		// Called on failure too, so a failed reply replaces the active list with an empty one.
		Network.Instance.SetActiveEventList(list);
	}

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
			// Only viewType 1 counts as showable; any other value hides the event.
			return viewType == 1;
		}
		
		/// <summary>
		/// True when any reward has placeType 1; a null or empty reward list gives false.
		/// </summary>
		public bool HasShopEvent() {
			if( reward != null && reward.Count > 0 ) {
				for( int i = 0; i < reward.Count; ++i )
				{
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
					if( reward[i].placeType == 3 ) {
						if( reward[i].rewardType == 1 ) {
							return true;
						}
					}
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// Returns the first reward with placeType 3 and rewardType 8002, or null when none
		/// matches.
		/// </summary>
		public EventRewardResult GetGemBonusEvent() {
			if( reward != null && reward.Count > 0 ) {
				for( int i = 0; i < reward.Count; ++i )
				{
					if( reward[i].placeType == 3 ) {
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
					// Unlike the gem and EXP lookups, placeType 4 also matches here.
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
	
	public class EventRewardResult
	{
		public int placeType;
		public sbyte classID;
		public int rewardType;
		public long rewardID;
		public int rewardAmount;
	}
}
