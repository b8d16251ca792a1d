/*
 * Encodes a member profile of twelve fields after an optional message ID. It has no lastLoginTime,
 * but it adds gender, age and todayWord, each with a boolean written before it where the names
 * pair up. online follows exposeOnline directly, unlike in ProfileOnline, so the two layouts
 * differ beyond their IDs. GetLength, Save and Load keep the same field order, and that order is
 * the format.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class ProfileOnline2 : IMessage
	{
		public const int nMsgID = 94750634;

		/// <summary>
		/// When true, the ID is neither counted, written nor checked.
		/// </summary>
		private bool	bSubMessageFlag;

		public long	memberNo;
		public string nickname;
		public string validCode;
		public int	recentlyPlayedGameNo;
		public bool	exposeOnline;
		public bool	online;
		/// <summary>
		/// Written right before gender, just as exposeAge is written right before age.
		/// </summary>
		public bool	exposeGender;
		public string gender;
		public bool	exposeAge;
		/// <summary>
		/// Sent as a plain int, with no range check here.
		/// </summary>
		public int	age;
		public string todayWord;
		public string reserved;
		
		public ProfileOnline2()
		{
			 bSubMessageFlag = false;

		}
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ProfileOnline2"; }
		
		
		/// <summary>
		/// Adds each field's size in Save's order: four booleans, two ints, five strings and one
		/// long, plus the ID when it is not a sub-message.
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
			nByteArray += Serializer.GetBooleanLength(online);
			nByteArray += Serializer.GetBooleanLength(exposeGender);
			nByteArray += Serializer.GetStringLength(gender, "utf-8");
			nByteArray += Serializer.GetBooleanLength(exposeAge);
			nByteArray += Serializer.GetIntLength(age);
			nByteArray += Serializer.GetStringLength(todayWord, "utf-8");
			nByteArray += Serializer.GetStringLength(reserved, "utf-8");
			
					
			return nByteArray;
		}
		
		
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
						
			// This order is the format, and Load reads it back line for line.
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveString(stream, nickname, "utf-8");
			Serializer.SaveString(stream, validCode, "utf-8");
			Serializer.SaveInt(stream, recentlyPlayedGameNo);
			Serializer.SaveBoolean(stream, exposeOnline);
			Serializer.SaveBoolean(stream, online);
			Serializer.SaveBoolean(stream, exposeGender);
			Serializer.SaveString(stream, gender, "utf-8");
			Serializer.SaveBoolean(stream, exposeAge);
			Serializer.SaveInt(stream, age);
			Serializer.SaveString(stream, todayWord, "utf-8");
			Serializer.SaveString(stream, reserved, "utf-8");
		}
	
	
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int nMsgIDVar = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgIDVar != nMsgID)
					throw new XDRException("ProfileOnline2.Load() - Invalid message identifier");
			}
	
			// A stream written by ProfileOnline would not decode here, because the field order
			// differs after exposeOnline. With the ID checked, it is rejected first.
			memberNo = Serializer.LoadLong(stream);
			nickname = Serializer.LoadString(stream, "utf-8");
			validCode = Serializer.LoadString(stream, "utf-8");
			recentlyPlayedGameNo = Serializer.LoadInt(stream);
			exposeOnline = Serializer.LoadBoolean(stream);
			online = Serializer.LoadBoolean(stream);
			exposeGender = Serializer.LoadBoolean(stream);
			gender = Serializer.LoadString(stream, "utf-8");
			exposeAge = Serializer.LoadBoolean(stream);
			age = Serializer.LoadInt(stream);
			// todayWord and reserved are the last two strings, both decoded as UTF-8.
			todayWord = Serializer.LoadString(stream, "utf-8");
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
