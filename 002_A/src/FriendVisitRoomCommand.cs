/*
 * Parses a visited friend's room: profile fields, equipped items, fusion id, doctor ids, a gacha
 * box byte, two skill lists and a promote value. Fields are read strictly in packet order, so
 * every pop must stay in sequence. On success a filled Player is returned; on failure info is null
 * and the gacha value is NResult.NONE. Both cases are wrapped in FriendVisitRoomCommandResult.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendVisitRoomCommand : Command
{
	public struct FriendVisitRoomCommandResult
	{
		public int result;
		public Player friendInfo;
		public int gachaBox;
		
		/// <summary>
		/// The gacha byte is widened into the int field gachaBox.
		/// </summary>
		public FriendVisitRoomCommandResult (int result, Player info , byte gachaboxon )
		{
			this.result = result;
			this.friendInfo = info;
			this.gachaBox = gachaboxon;
		}
	}
	
	public override void  Request (ZPacketOut _data)
	{
		_data.StartPacket(false);
		
		int result = _data.popInt ();

		Player info = null;
		byte gachaType = NResult.NONE;

		if (result == NResult.SUCCESS)
		{
			info = new Player ();
	
			info.uuiddb = _data.popLong ();	
			info.accountname = _data.popString ();
			info.playername = _data.popString ();
			info.level = _data.popInt ();
			info.byClass = _data.popByte ();	// playerclass = partners.class
			info.face = _data.popByte ();
			info.hair = _data.popByte ();

			Logger.Instance.DE_LOG ("accountname : " + info.accountname + ", playername : " + info.playername + "level : " + info.level + " getPlayerclass :" + info.byClass + 
			                     " face : " + info.face + ", hair : " + info.hair );


			List<CommonItem> listUserItems = new List<CommonItem>();
			// The counter advances by CommonItem.CHAR_COMMON_BUFFER_SIZE, so at most
			// MEM_VISIT_COUNT divided by that size (rounded up) items are read. An
			// INVALID_ITEM_TYPE byte ends the list earlier.
			for( int i =0 ; i < MemberItem.MEM_VISIT_COUNT ; i+= CommonItem.CHAR_COMMON_BUFFER_SIZE  )
			{
				byte type = _data.popByte();
				if (type == CommonItem.INVALID_ITEM_TYPE) 
				{
					break;
				}

				CommonItem commonitem = new CommonItem();
			
				// The item is added to the list even when GetItemBySlot returns false.
				bool success = InvenRefreshCommand.GetItemBySlot( _data , commonitem , type );
				
				Logger.Instance.DE_LOG( "type : " + type + " : " + commonitem.itemid );

				listUserItems.Add( commonitem );
			}
			
			info.items = listUserItems.ToArray();

			info.fusion_id = _data.popByte();

			List<int> listUserdoctor_ids = new List<int>();
			List<int> listUserdoctor_exps = new List<int>();
			List<long> listUserdoctor_cooltimes = new List<long>();

			short doctor_id = _data.popShort();
			while( doctor_id != NPlayerInfo.NULL )
			{
				Logger.Instance.DE_LOG( " _data.popShort() " +  doctor_id );
				listUserdoctor_ids.Add((int)doctor_id);
				// Only ids are sent, so the experience and cooldown arrays are padded with
				// NPlayerInfo.NULL to keep all three arrays the same length.
				listUserdoctor_exps.Add(NPlayerInfo.NULL);
				listUserdoctor_cooltimes.Add((long)NPlayerInfo.NULL);
				
				doctor_id =	_data.popShort();
			}

			info.doctor_ids = listUserdoctor_ids.ToArray();
			info.doctor_exps = listUserdoctor_exps.ToArray();
			info.doctor_cooltimes = listUserdoctor_cooltimes.ToArray();

			gachaType = _data.popByte();
		
			Logger.Instance.DE_LOG (ToString () + ", gachaType : " + gachaType );

			List<ushort> portraitList = new List<ushort>();

			// The first skill list ends at a BIND_SKILL_END value; the terminator itself is not
			// stored.
			while (true)
			{
				ushort currSkillId;
				currSkillId = _data.popUShort();

				if(currSkillId == NPortrait.BIND_SKILL_END)
				{
					break;
				}

				portraitList.Add(currSkillId);
			}

			// A second list with the same terminator follows. Its ids are appended to the same
			// array, so skillIDs holds both lists in order with no separator between them.
			while (true)
			{
				ushort currSkillId;				
				currSkillId = _data.popUShort();

				if(currSkillId == NPortrait.BIND_SKILL_END)
				{
					break;
				}

				portraitList.Add(currSkillId);
			}

			info.skillIDs = portraitList.ToArray();
			info.promotevalue = _data.popInt ();
			
		}
		else
		{
			Logger.Instance.LOG_ERROR (ToString () + ", result : " + result);
			bool playFail = Network.ShowNetworkErrorMessage (result, true);
		}

		Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol,
		                                         new FriendVisitRoomCommand.FriendVisitRoomCommandResult(result, info ,  gachaType ) );
	}
}
