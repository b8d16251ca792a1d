/*
 * Carries a detailed profile reply and reads it from or writes it to a binary stream: a header, a
 * Profile, a run of flags, strings and numbers, three counted lists and a trailing string.
 * GetLength, Save and Load walk the fields in one fixed order, so the computed size matches what
 * Save writes and what Load expects. Adding or moving a field means changing all three methods the
 * same way. IdpInfo and PunishInfo elements are nested messages handled through the serializer,
 * and the sub-message flag controls whether the leading id is present.
 */
using System;
using System.IO;
using RENRELIA.XDR;
using Serializer = RENRELIA.XDR.Translator.Serializer;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsGetProfileDetail : IMessage
	{
		public const int nMsgID = 140591610;

		public AnsHeader header = new AnsHeader();
		public Profile profile = new Profile();
		public System.Boolean nicknameChanged = false;
		public System.String todayWord;
		public System.Boolean exposeGender = false;
		public System.String gender;
		public System.Boolean exposeAge = false;
		/// <summary>
		/// A signed byte, so it can hold only values from -128 to 127.
		/// </summary>
		public System.SByte age = 0;
		public System.Int32 adminGameNo = 0;
		public System.String phoneNo;
		public System.Collections.Generic.List<IdpInfo> idpInfoList = new System.Collections.Generic.List<IdpInfo>();
		public System.Collections.Generic.List<PunishInfo> punishInfoList = new System.Collections.Generic.List<PunishInfo>();
		public System.Collections.Generic.List<System.Int32> playedGameNoList = new System.Collections.Generic.List<System.Int32>();
		public System.String gameUserData;

		/// <summary>
		/// When true, the message id is neither counted, written nor checked.
		/// </summary>
		bool bSubMessageFlag;
		public AnsGetProfileDetail()
		{
			bSubMessageFlag = false;
		}
		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "AnsGetProfileDetail";
		}
		public override int GetLength()
		{
			int nLength = 0;
			if (bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetMessageLength(profile);
			nLength += Serializer.GetBooleanLength(nicknameChanged);
			nLength += Serializer.GetStringLength(todayWord, "utf-8");
			nLength += Serializer.GetBooleanLength(exposeGender);
			nLength += Serializer.GetStringLength(gender, "utf-8");
			nLength += Serializer.GetBooleanLength(exposeAge);
			nLength += Serializer.GetSByteLength(age);
			nLength += Serializer.GetIntLength(adminGameNo);
			nLength += Serializer.GetStringLength(phoneNo, "utf-8");
			// Each of the three lists is preceded by a 4-byte count from BinaryWriter.Write(int);
			// with all lists empty the three prefixes still add 12 bytes.
			nLength += 4;
			foreach (IMessage it in idpInfoList)
			{
				nLength += Serializer.GetMessageLength(it);
			}
			nLength += 4;
			foreach (IMessage it in punishInfoList)
			{
				nLength += Serializer.GetMessageLength(it);
			}
			nLength += 4;
			foreach (System.Int32 it in playedGameNoList)
			{
				nLength += Serializer.GetIntLength(it);
			}
			nLength += Serializer.GetStringLength(gameUserData, "utf-8");
			return nLength;
		}

		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				stream.Write( IPAddress.HostToNetworkOrder(nMsgID) );
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveMessage(stream, profile);
			Serializer.SaveBoolean(stream, nicknameChanged);
			Serializer.SaveString(stream, todayWord, "utf-8" );
			Serializer.SaveBoolean(stream, exposeGender);
			Serializer.SaveString(stream, gender, "utf-8" );
			Serializer.SaveBoolean(stream, exposeAge);
			Serializer.SaveSByte(stream, age);
			Serializer.SaveInt(stream, adminGameNo);
			Serializer.SaveString(stream, phoneNo, "utf-8" );
			// Counts are written in big-endian order through HostToNetworkOrder, and Load reverses
			// this with NetworkToHostOrder before looping.
			stream.Write( IPAddress.HostToNetworkOrder( idpInfoList.Count ) );
			foreach (IMessage it in idpInfoList)
			{
				Serializer.SaveMessage(stream, it);
			}
			stream.Write( IPAddress.HostToNetworkOrder( punishInfoList.Count ) );
			foreach (IMessage it in punishInfoList)
			{
				Serializer.SaveMessage(stream, it);
			}
			stream.Write( IPAddress.HostToNetworkOrder( playedGameNoList.Count ) );
			foreach (System.Int32 it in playedGameNoList)
			{
				Serializer.SaveInt(stream, it);
			}
			// Comes after the three lists, so a reader must consume every list element before it
			// can reach this string.
			Serializer.SaveString(stream, gameUserData, "utf-8" );
		}

		public override void Load(BinaryReader stream)
		{
			if (bSubMessageFlag == false)
			{
				// Reads the 4-byte id and throws XDRException if it differs from nMsgID, before
				// any field is read.
				int nTid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if( nTid  != nMsgID )
				{
					throw new XDRException( "AnsGetProfileDetail.Load() - Invalid message identifier" );
				}
			}
			Serializer.LoadMessage(stream, header);
			Serializer.LoadMessage(stream, profile);
			nicknameChanged = Serializer.LoadBoolean(stream);
			todayWord = Serializer.LoadString(stream, "utf-8");
			exposeGender = Serializer.LoadBoolean(stream);
			gender = Serializer.LoadString(stream, "utf-8");
			exposeAge = Serializer.LoadBoolean(stream);
			age = Serializer.LoadSByte(stream);
			adminGameNo = Serializer.LoadInt(stream);
			phoneNo = Serializer.LoadString(stream, "utf-8");
			{
				// Each list is cleared before filling so a reused instance holds only this
				// stream's elements; a count of zero or less skips the loop.
				idpInfoList.Clear();
				int nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				for (int n = 0; n < nCount; ++n)
				{
					// A new element is created for each entry, so loaded objects are not shared
					// with earlier loads.
					IdpInfo val = new IdpInfo();
					Serializer.LoadMessage(stream, val );
					idpInfoList.Add( val );
				}
			}
			{
				punishInfoList.Clear();
				int nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				for (int n = 0; n < nCount; ++n)
				{
					PunishInfo val = new PunishInfo();
					Serializer.LoadMessage(stream, val );
					punishInfoList.Add( val );
				}
			}
			{
				playedGameNoList.Clear();
				int nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				for (int n = 0; n < nCount; ++n)
				{
					System.Int32 val = Serializer.LoadInt(stream);
					playedGameNoList.Add( val );
				}
			}
			// Read last to mirror Save; if an earlier count is wrong, this string is read from the
			// wrong offset.
			gameUserData = Serializer.LoadString(stream, "utf-8");
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}
}
