/*
 * Holds Profile's seven fields plus an online flag, eight in all, encoded after an optional
 * message ID. The flag sits between lastLoginTime and reserved, so the layout is Profile's with
 * one boolean inserted. It has its own ID as well. GetLength, Save and Load keep one field order,
 * and that order is the format.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class ProfileOnline : IMessage
	{
		public const int nMsgID = 228291466;

		/// <summary>
		/// Starts false. When true, the stream starts directly at memberNo with no ID.
		/// </summary>
		private bool	bSubMessageFlag;

		public long	memberNo;
		public string nickname;
		public string validCode;
		public int	recentlyPlayedGameNo;
		public bool	exposeOnline;
		public string lastLoginTime;
		/// <summary>
		/// This comes between lastLoginTime and reserved in all three methods. exposeOnline comes
		/// earlier, after recentlyPlayedGameNo.
		/// </summary>
		public bool	online;
		public string reserved;
		
		public ProfileOnline()
		{
			 bSubMessageFlag = false;

		}
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ProfileOnline"; }
		
		
		/// <summary>
		/// The sum follows Save field by field. The ID length is added only when the flag is false.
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
			nByteArray += Serializer.GetBooleanLength(online);
			nByteArray += Serializer.GetStringLength(reserved, "utf-8");
			
					
			return nByteArray;
		}
		
		
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
						
			// Changing this order breaks Load on the other side unless GetLength and Load change
			// with it.
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveString(stream, nickname, "utf-8");
			Serializer.SaveString(stream, validCode, "utf-8");
			Serializer.SaveInt(stream, recentlyPlayedGameNo);
			Serializer.SaveBoolean(stream, exposeOnline);
			Serializer.SaveString(stream, lastLoginTime, "utf-8");
			Serializer.SaveBoolean(stream, online);
			Serializer.SaveString(stream, reserved, "utf-8");
		}
	
	
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int nMsgIDVar = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgIDVar != nMsgID)
					throw new XDRException("ProfileOnline.Load() - Invalid message identifier");
			}
	
			memberNo = Serializer.LoadLong(stream);
			nickname = Serializer.LoadString(stream, "utf-8");
			validCode = Serializer.LoadString(stream, "utf-8");
			recentlyPlayedGameNo = Serializer.LoadInt(stream);
			exposeOnline = Serializer.LoadBoolean(stream);
			lastLoginTime = Serializer.LoadString(stream, "utf-8");
			// Read just before reserved, matching where Save wrote it.
			online = Serializer.LoadBoolean(stream);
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
