/*
 * Holds the basic profile of one member, seven fields, and encodes them after an optional message
 * ID. AnsGetProfileList and AnsGetProfileList2 store it as map values and create a fresh instance
 * for each entry they load. The field order shared by GetLength, Save and Load defines the bytes.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class Profile : IMessage
	{
		public const int nMsgID = 212005594;

		/// <summary>
		/// When true, no ID is counted, written or read.
		/// </summary>
		private bool	bSubMessageFlag;

		public long	memberNo;
		public string nickname;
		public string validCode;
		public int	recentlyPlayedGameNo;
		public bool	exposeOnline;
		public string lastLoginTime;
		public string reserved;
		
		public Profile()
		{
			 bSubMessageFlag = false;

		}
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "Profile"; }
		
		
		/// <summary>
		/// Adds the size of each of the seven fields in Save's order. Each string is counted as
		/// UTF-8, the same as it is written.
		/// </summary>
		public override int GetLength()
		{
			int nByteArray = 0;
			
			if (!bSubMessageFlag)
			{
				nByteArray += Serializer.GetIntLength(nMsgID);
			}

				
			nByteArray += Serializer.GetLongLength(memberNo);
			nByteArray += Serializer.GetStringLength(nickname, "utf-8");
			nByteArray += Serializer.GetStringLength(validCode, "utf-8");
			nByteArray += Serializer.GetIntLength(recentlyPlayedGameNo);
			nByteArray += Serializer.GetBooleanLength(exposeOnline);
			nByteArray += Serializer.GetStringLength(lastLoginTime, "utf-8");
			nByteArray += Serializer.GetStringLength(reserved, "utf-8");
			
					
			return nByteArray;
		}
		
		
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
						
			// memberNo comes first and reserved comes last. Any new field must go into GetLength
			// and Load at the same place.
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveString(stream, nickname, "utf-8");
			Serializer.SaveString(stream, validCode, "utf-8");
			Serializer.SaveInt(stream, recentlyPlayedGameNo);
			Serializer.SaveBoolean(stream, exposeOnline);
			Serializer.SaveString(stream, lastLoginTime, "utf-8");
			Serializer.SaveString(stream, reserved, "utf-8");
		}
	
	
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int nMsgIDVar = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgIDVar != nMsgID)
					throw new XDRException("Profile.Load() - Invalid message identifier");
			}
	
			// Fields are filled straight from the stream in write order. A short or misordered
			// stream assigns wrong values rather than being detected field by field.
			memberNo = Serializer.LoadLong(stream);
			nickname = Serializer.LoadString(stream, "utf-8");
			validCode = Serializer.LoadString(stream, "utf-8");
			recentlyPlayedGameNo = Serializer.LoadInt(stream);
			exposeOnline = Serializer.LoadBoolean(stream);
			lastLoginTime = Serializer.LoadString(stream, "utf-8");
			reserved = Serializer.LoadString(stream, "utf-8");
		}
		
		
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
		
	}
}
