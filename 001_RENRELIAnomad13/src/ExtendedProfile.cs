/*
 * Holds a member's profile with photo and thumbnail URLs, a country code and a guest-login flag.
 * It encodes eleven fields after an optional message ID. The first six fields and the trailing
 * reserved string line up with Profile, and the four extra fields sit between lastLoginTime and
 * reserved. With different IDs and field counts, the two layouts cannot be read as each other.
 * GetLength, Save and Load list the fields in one order, and that order is the format.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class ExtendedProfile : IMessage
	{
		public const int nMsgID = 3459242;

		/// <summary>
		/// Starts false. When true, the ID is dropped and the stream begins with memberNo.
		/// </summary>
		private bool	bSubMessageFlag;

		public long	memberNo;
		public string nickname;
		public string validCode;
		public int	recentlyPlayedGameNo;
		public bool	exposeOnline;
		/// <summary>
		/// Kept and sent as a string, not parsed into a date.
		/// </summary>
		public string lastLoginTime;
		public string photoUrl;
		public string thumbnailUrl;
		public string countryCode;
		/// <summary>
		/// Written as a boolean right after countryCode and before reserved.
		/// </summary>
		public bool	guestLogin;
		public string reserved;
		
		public ExtendedProfile()
		{
			 bSubMessageFlag = false;

		}
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ExtendedProfile"; }
		
		
		/// <summary>
		/// Sums each field's encoded size in the order Save writes them. A field added to Save but
		/// not here makes the length come out short.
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
			nByteArray += Serializer.GetStringLength(photoUrl, "utf-8");
			nByteArray += Serializer.GetStringLength(thumbnailUrl, "utf-8");
			nByteArray += Serializer.GetStringLength(countryCode, "utf-8");
			nByteArray += Serializer.GetBooleanLength(guestLogin);
			nByteArray += Serializer.GetStringLength(reserved, "utf-8");
			
					
			return nByteArray;
		}
		
		
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
						
			// The sequence below is the wire format. Moving a line here requires the same move in
			// GetLength and Load.
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveString(stream, nickname, "utf-8");
			Serializer.SaveString(stream, validCode, "utf-8");
			Serializer.SaveInt(stream, recentlyPlayedGameNo);
			Serializer.SaveBoolean(stream, exposeOnline);
			Serializer.SaveString(stream, lastLoginTime, "utf-8");
			Serializer.SaveString(stream, photoUrl, "utf-8");
			Serializer.SaveString(stream, thumbnailUrl, "utf-8");
			Serializer.SaveString(stream, countryCode, "utf-8");
			Serializer.SaveBoolean(stream, guestLogin);
			Serializer.SaveString(stream, reserved, "utf-8");
		}
	
	
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int nMsgIDVar = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgIDVar != nMsgID)
					throw new XDRException("ExtendedProfile.Load() - Invalid message identifier");
			}
	
			// Reads back in Save's order, decoding each string as UTF-8 to match how it was
			// written.
			memberNo = Serializer.LoadLong(stream);
			nickname = Serializer.LoadString(stream, "utf-8");
			validCode = Serializer.LoadString(stream, "utf-8");
			recentlyPlayedGameNo = Serializer.LoadInt(stream);
			exposeOnline = Serializer.LoadBoolean(stream);
			lastLoginTime = Serializer.LoadString(stream, "utf-8");
			photoUrl = Serializer.LoadString(stream, "utf-8");
			thumbnailUrl = Serializer.LoadString(stream, "utf-8");
			countryCode = Serializer.LoadString(stream, "utf-8");
			guestLogin = Serializer.LoadBoolean(stream);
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
