/*
 * Parses the list of a visited friend's partners into Player objects. Each record starts with a
 * class byte, and the loop stops when that byte equals NPlayerInfo.NULL. The resulting array, or
 * null on failure, goes to CallbackServerResponse.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendVisitPartnerCommand : Command
{
	public struct FriendVisitPartnerCommandResult
	{
		public int result;
		public Player[] partnerInfos;
		
		public FriendVisitPartnerCommandResult(int result, Player[] partnerInfos)
		{
			this.result = result;
			this.partnerInfos = partnerInfos;
		}
	}
	
	public override void  Request (ZPacketOut _data)
	{
		_data.StartPacket(false);

		int result = _data.popInt ();
		Player[] resInfos = null;
		
		if (result == NResult.SUCCESS)
		{
			List<Player> listResInfos = new List<Player>();
			
			byte count = _data.popByte ();

			// Partners get generated ids because the packet carries none: the pre-increment gives
			// the first partner 0x100000 and the second 0x100001, and uuiddb repeats the uuid.
			int fakeUuid = 0x0FFFFF;
			while (count != NPlayerInfo.NULL)
			{
				Player playerInfo = new Player ();
				playerInfo.Init ();

				playerInfo.uuid = ++fakeUuid;
				playerInfo.uuiddb = fakeUuid;

				playerInfo.byClass = count;	// playerclass = partners.class
				playerInfo.level = _data.popInt ();
				playerInfo.exp = _data.popInt ();

				ushort normalSkillId = _data.popUShort ();
				ushort classSkillId = _data.popUShort ();
				playerInfo.status = _data.popByte ();
				playerInfo.isNewPartner = false;

				List<ushort> skillIds = new List<ushort>();
				// A zero skill id is skipped, so skillIDs holds zero, one or two entries.
				if (normalSkillId != 0)
				{
					skillIds.Add (normalSkillId);
				}
				if (classSkillId != 0)
				{
					skillIds.Add (classSkillId);
				}
				
				playerInfo.skillIDs = skillIds.ToArray ();

				
				Logger.Instance.DE_LOG ("PartnerClass : " + count);

				listResInfos.Add (playerInfo);
				
				// The next class byte doubles as the loop test, so an empty list is a single
				// terminator byte.
				count = _data.popByte ();
			}
			
			Logger.Instance.DE_LOG (ToString () + " result:" + result);
			
			resInfos = listResInfos.ToArray ();
		}
		else
		{
			Logger.Instance.LOG_ERROR (ToString () + ", result : " + result);
			bool playFail = Network.ShowNetworkErrorMessage (result, true);
		}
		
		Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, new FriendVisitPartnerCommand.FriendVisitPartnerCommandResult(result, resInfos));
	}
}
