/*
 * Defines the request messages for profile lookups, each turned into a binary stream and back. A
 * message starts with an optional 4-byte message ID in network byte order, then the request
 * header, then its own fields in a fixed order. GetLength counts the bytes that Save will write,
 * so both methods must list the same fields in the same order. Load reads the fields back in that
 * order and throws if the leading ID does not match. The sub-message flag removes the ID from all
 * three methods, and list fields are written as a big-endian int count followed by each entry.
 */
#region Namespace

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

#endregion

namespace RENRELIA.nomad_1_3
{
	//일괄 프로필 조회 , 메시지 ID: RENRELIA000019
	public sealed class ReqGetProfileListByHidList : IMessage
	{
		/// <summary>
		/// Save writes this ID first and Load compares against it, which lets a reader reject a
		/// stream that holds a different message type.
		/// </summary>
		public const int nMsgID = 259016058;
		public ReqHeader header = new ReqHeader();
		// 조회할 대상자 해시값 목록
		public List<String> hidList = new List<String>();
		
		/// <summary>
		/// Written right after the header and before the list, in both Save and Load.
		/// </summary>
		public long requesterMemberNo;
		
		/// <summary>
		/// False by default, so a new instance writes and expects the leading message ID; when
		/// true, the ID is left out of the length, the save and the load alike.
		/// </summary>
		bool bSubMessageFlag = false;

        	
		public ReqGetProfileListByHidList()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ReqGetProfileListByHidList";
		}

		/// <summary>
		/// Mirrors Save field by field. With three hashes, the total is the ID length (unless this
		/// is a sub-message), plus the header, plus the requester number, plus 4 for the count,
		/// plus each string's encoded length.
		/// </summary>
		override public int GetLength()
		{
			int nLength = 0;
			
			if(bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetLongLength(requesterMemberNo);
			
			// The 4 bytes of the entry count, which are counted even when the list is empty.
			nLength += sizeof(int);
			foreach( var entry in hidList)
			{
				nLength += Serializer.GetStringLength(entry, "utf-8");
			}
		
			return nLength;
		}
		
		override public void Save(BinaryWriter stream)
		{
			if(bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, requesterMemberNo);

			// The count comes from the list at the moment of writing, so if the list changes
			// between GetLength and Save, the two no longer agree.
			stream.Write(IPAddress.HostToNetworkOrder(hidList.Count));
			foreach( var entry in hidList)
			{
				Serializer.SaveString(stream, entry, "utf-8");
			}
		}
		
		/// <summary>
		/// Reads fields in the exact order Save wrote them; if the order differs, every later field
		/// is misread and no error is raised.
		/// </summary>
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				// The ID is checked before any field is read, so a wrong message fails early,
				// although its four ID bytes have already been consumed.
				if(nMessageID != nMsgID)
					throw new XDRException("ReqGetProfileListByHidList.Load() - Invalid message identifier");
			}
			
			Serializer.LoadMessage(stream, header);
			requesterMemberNo = Serializer.LoadLong(stream);
			
			// Clearing first stops a reused instance from appending to entries left over from an
			// earlier load.
			hidList.Clear();
			// If the count is zero or negative, the loop body never runs and the list stays empty.
			int hidListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int hidListi = 0; hidListi < hidListCount; ++hidListi)
            {
                String value = Serializer.LoadString(stream, "utf-8");

                hidList.Add(value);
            }
		}
		
		/// <summary>
		/// Must be set before GetLength, Save or Load to have any effect, and the reading side must
		/// use the same setting as the writing side.
		/// </summary>
		override public void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		override public bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	//🈶 해당 사용자 실시간 접속 유무 조회, 메시지 ID: RENRELIA000020
	public sealed class ReqGetProfileOnlineList : IMessage
	{
		/// <summary>
		/// Differs from the IDs of the other requests here, so Load can tell these messages apart.
		/// </summary>
		public const int nMsgID = 49779066;
		public ReqHeader header = new ReqHeader();
		// 조회할 대상자의 경로 일련번호 목록
		public List<long> memberNoList = new List<long>();
		
		public long requesterMemberNo;
		
		bool bSubMessageFlag = false;

        	
		public ReqGetProfileOnlineList()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ReqGetProfileOnlineList";
		}

		/// <summary>
		/// Each entry adds one long length, so the size grows with the list: n members cost 4 plus
		/// n long lengths after the header and requester number.
		/// </summary>
		override public int GetLength()
		{
			int nLength = 0;
			
			if(bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetLongLength(requesterMemberNo);
			
			nLength += sizeof(int);
			foreach( var entry in memberNoList)
			{
				nLength += Serializer.GetLongLength(entry);
			}
		
			return nLength;
		}
		
		override public void Save(BinaryWriter stream)
		{
			if(bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, requesterMemberNo);

			// Written as a big-endian int through HostToNetworkOrder, matching the
			// NetworkToHostOrder read in Load.
			stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count));
			foreach( var entry in memberNoList)
			{
				Serializer.SaveLong(stream, entry);
			}
		}
		
		/// <summary>
		/// Reads the requester number before the list, in the same order Save writes them.
		/// </summary>
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				if(nMessageID != nMsgID)
					throw new XDRException("ReqGetProfileOnlineList.Load() - Invalid message identifier");
			}
			
			Serializer.LoadMessage(stream, header);
			requesterMemberNo = Serializer.LoadLong(stream);
			
			// Reset so that a second Load on the same object holds only the newly read members.
			memberNoList.Clear();
			int memberNoListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int memberNoListi = 0; memberNoListi < memberNoListCount; ++memberNoListi)
            {
                long value = Serializer.LoadLong(stream);

                memberNoList.Add(value);
            }
		}
		
		override public void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		override public bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	//🈶 해당 사용자 실시간 접속 유무 조회 2, 메시지 ID: 
	public sealed class ReqGetProfileOnline2List : IMessage
	{
		/// <summary>
		/// Same field layout as ReqGetProfileOnlineList; only this ID differs, so the ID check in
		/// Load is what keeps one from being read as the other.
		/// </summary>
		public const int nMsgID = 95297530;
		public ReqHeader header = new ReqHeader();
		// 조회할 대상자의 경로 일련번호 목록
		public List<long> memberNoList = new List<long>();
		
		public long requesterMemberNo;
		
		bool bSubMessageFlag = false;

        	
		public ReqGetProfileOnline2List()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ReqGetProfileOnline2List";
		}

		override public int GetLength()
		{
			int nLength = 0;
			
			if(bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetLongLength(requesterMemberNo);
			
			nLength += sizeof(int);
			foreach( var entry in memberNoList)
			{
				nLength += Serializer.GetLongLength(entry);
			}
		
			return nLength;
		}
		
		/// <summary>
		/// Writes the ID, header, requester number, count and then each member number, and Load
		/// must follow this same order.
		/// </summary>
		override public void Save(BinaryWriter stream)
		{
			if(bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, requesterMemberNo);

			stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count));
			foreach( var entry in memberNoList)
			{
				Serializer.SaveLong(stream, entry);
			}
		}
		
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				if(nMessageID != nMsgID)
					throw new XDRException("ReqGetProfileOnline2List.Load() - Invalid message identifier");
			}
			
			Serializer.LoadMessage(stream, header);
			requesterMemberNo = Serializer.LoadLong(stream);
			
			memberNoList.Clear();
			// Read in network byte order, matching the count written by Save.
			int memberNoListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int memberNoListi = 0; memberNoListi < memberNoListCount; ++memberNoListi)
            {
                long value = Serializer.LoadLong(stream);

                memberNoList.Add(value);
            }
		}
		
		override public void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		override public bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	//일괄 공개 프로필 조회 , 메시지 ID: RENRELIA000025
	public sealed class ReqGetExtendedProfileList : IMessage
	{
		/// <summary>
		/// Load checks this ID unless the sub-message flag is set.
		/// </summary>
		public const int nMsgID = 79316634;
		public ReqHeader header = new ReqHeader();
		// 조회할 게임 번호 0이면 기본 프로필 필드만 응답
		public int gameNo;
		// 조회할 대상자의 경로 일련번호 목록
		public List<long> memberNoList = new List<long>();
		// 실시간 접속상태 함께 반환 옵션
		public bool realTime;
		
		bool bSubMessageFlag = false;

        	
		public ReqGetExtendedProfileList()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ReqGetExtendedProfileList";
		}

		/// <summary>
		/// Unlike the other list requests, this one has no requester number: the game number
		/// follows the header, and the real-time flag follows the list.
		/// </summary>
		override public int GetLength()
		{
			int nLength = 0;
			
			if(bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetIntLength(gameNo);
			
			nLength += sizeof(int);
			foreach( var entry in memberNoList)
			{
				nLength += Serializer.GetLongLength(entry);
			}
			// The boolean sits after the list, so where it appears in the stream depends on the
			// number of entries.
			nLength += Serializer.GetBooleanLength(realTime);
		
			return nLength;
		}
		
		override public void Save(BinaryWriter stream)
		{
			if(bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, gameNo);

			stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count));
			foreach( var entry in memberNoList)
			{
				Serializer.SaveLong(stream, entry);
			}
			// Must stay after the list entries, because Load reads realTime only once it has
			// consumed every counted entry.
			Serializer.SaveBoolean(stream, realTime);
		}
		
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				if(nMessageID != nMsgID)
					throw new XDRException("ReqGetExtendedProfileList.Load() - Invalid message identifier");
			}
			
			Serializer.LoadMessage(stream, header);
			// The game number is read before the list count, matching its place in Save.
			gameNo = Serializer.LoadInt(stream);
			
			memberNoList.Clear();
			int memberNoListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int memberNoListi = 0; memberNoListi < memberNoListCount; ++memberNoListi)
            {
                long value = Serializer.LoadLong(stream);

                memberNoList.Add(value);
            }
			// Reached only after the list loop; if the count read earlier was wrong, this flag is
			// taken from the wrong bytes.
			realTime = Serializer.LoadBoolean(stream);
		}
		
		override public void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		override public bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	//내 프로필 조회,프로필 Admin 추가 조회, 메시지 ID: RENRELIA000026
	public sealed class ReqGetMyProfile : IMessage
	{
		/// <summary>
		/// Load checks this ID unless the sub-message flag is set.
		/// </summary>
		public const int nMsgID = 229191402;
		public ReqHeader header = new ReqHeader();
		// 대상자 경로번호
		public long memberNo;
		
		bool bSubMessageFlag = false;

        	
		public ReqGetMyProfile()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ReqGetMyProfile";
		}

		/// <summary>
		/// Apart from the ID and the header, the size is fixed: a single long follows the header.
		/// </summary>
		override public int GetLength()
		{
			int nLength = 0;
			
			if(bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetLongLength(memberNo);
		
			return nLength;
		}
		
		override public void Save(BinaryWriter stream)
		{
			if(bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			// Only the header and one member number are written, and Load reads them in the same
			// order.
			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, memberNo);
		}
		
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				if(nMessageID != nMsgID)
					throw new XDRException("ReqGetMyProfile.Load() - Invalid message identifier");
			}
			
			Serializer.LoadMessage(stream, header);
			memberNo = Serializer.LoadLong(stream);
		}
		
		override public void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		override public bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	//🈶 대상자 프로필 단일 조회 , 메시지 ID: RENRELIA000027
	public sealed class ReqGetProfileDetail : IMessage
	{
		public const int nMsgID = 167459338;
		public ReqHeader header = new ReqHeader();
		// 조회할 대상자의 경로 일련번호
		public long memberNo;
		
		/// <summary>
		/// On the wire this comes before memberNo, even though it is declared after it.
		/// </summary>
		public long requesterMemberNo;
		
		bool bSubMessageFlag = false;

        	
		public ReqGetProfileDetail()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ReqGetProfileDetail";
		}

		/// <summary>
		/// The wire order is the requester number and then the target number, the reverse of the
		/// declaration order; GetLength, Save and Load all follow this order.
		/// </summary>
		override public int GetLength()
		{
			int nLength = 0;
			
			if(bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetLongLength(requesterMemberNo);
			nLength += Serializer.GetLongLength(memberNo);
		
			return nLength;
		}
		
		override public void Save(BinaryWriter stream)
		{
			if(bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveMessage(stream, header);
			// Both values are untagged longs, so swapping these two writes would make a reader
			// take each number for the other.
			Serializer.SaveLong(stream, requesterMemberNo);
			Serializer.SaveLong(stream, memberNo);
		}
		
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				if(nMessageID != nMsgID)
					throw new XDRException("ReqGetProfileDetail.Load() - Invalid message identifier");
			}
			
			// Reads the requester number first and the target second, matching Save.
			Serializer.LoadMessage(stream, header);
			requesterMemberNo = Serializer.LoadLong(stream);
			memberNo = Serializer.LoadLong(stream);
		}
		
		override public void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		override public bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	//ProfileDetail2, 메시지 ID: 
	public sealed class ReqGetProfileDetail2 : IMessage
	{
		/// <summary>
		/// Load checks this ID unless the sub-message flag is set.
		/// </summary>
		public const int nMsgID = 111393546;
		public ReqHeader header = new ReqHeader();
		// 조회할 대상자의 경로 일련번호
		public long memberNo;
		
		public long requesterMemberNo;
		// 게임번호
		public int gameNo;
		
		bool bSubMessageFlag = false;

        	
		public ReqGetProfileDetail2()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ReqGetProfileDetail2";
		}

		/// <summary>
		/// Same layout as ReqGetProfileDetail, plus a game number int at the end.
		/// </summary>
		override public int GetLength()
		{
			int nLength = 0;
			
			if(bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetLongLength(requesterMemberNo);
			nLength += Serializer.GetLongLength(memberNo);
			nLength += Serializer.GetIntLength(gameNo);
		
			return nLength;
		}
		
		override public void Save(BinaryWriter stream)
		{
			if(bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, requesterMemberNo);
			Serializer.SaveLong(stream, memberNo);
			// The game number is written last, after both member numbers, and Load reads it last
			// as well.
			Serializer.SaveInt(stream, gameNo);
		}
		
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				if(nMessageID != nMsgID)
					throw new XDRException("ReqGetProfileDetail2.Load() - Invalid message identifier");
			}
			
			Serializer.LoadMessage(stream, header);
			requesterMemberNo = Serializer.LoadLong(stream);
			memberNo = Serializer.LoadLong(stream);
			gameNo = Serializer.LoadInt(stream);
		}
		
		override public void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		override public bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	//current game no, 메시지 ID: 
	public sealed class ReqGetCurrentGameNo : IMessage
	{
		/// <summary>
		/// Load checks this ID unless the sub-message flag is set.
		/// </summary>
		public const int nMsgID = 97885690;
		public ReqHeader header = new ReqHeader();
		// 조회할 멤버 번호 리스트
		public List<long> memberNoList = new List<long>();
		
		bool bSubMessageFlag = false;

        	
		public ReqGetCurrentGameNo()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ReqGetCurrentGameNo";
		}

		/// <summary>
		/// There is no requester number here: the count comes directly after the header.
		/// </summary>
		override public int GetLength()
		{
			int nLength = 0;
			
			if(bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			
			nLength += Serializer.GetMessageLength(header);
			
			nLength += sizeof(int);
			foreach( var entry in memberNoList)
			{
				nLength += Serializer.GetLongLength(entry);
			}
		
			return nLength;
		}
		
		override public void Save(BinaryWriter stream)
		{
			if(bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveMessage(stream, header);

			// With an empty list, only the four count bytes are written after the header.
			stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count));
			foreach( var entry in memberNoList)
			{
				Serializer.SaveLong(stream, entry);
			}
		}
		
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				if(nMessageID != nMsgID)
					throw new XDRException("ReqGetCurrentGameNo.Load() - Invalid message identifier");
			}
			
			Serializer.LoadMessage(stream, header);
			
			memberNoList.Clear();
			// The count is converted from network byte order before it drives the read loop.
			int memberNoListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int memberNoListi = 0; memberNoListi < memberNoListCount; ++memberNoListi)
            {
                long value = Serializer.LoadLong(stream);

                memberNoList.Add(value);
            }
		}
		
		override public void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		override public bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}
}
