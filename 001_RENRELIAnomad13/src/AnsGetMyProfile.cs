using System;
using System.IO;
using RENRELIA.XDR;
using Serializer = RENRELIA.XDR.Translator.Serializer;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// Reply with the caller's own profile. Order on the wire: id, header, profile, phoneNo,
	/// allowedPhoneBook, drametorId.
	/// </summary>
	public sealed class AnsGetMyProfile : IMessage
	{
		public const int nMsgID = 102838874;

		public AnsHeader header = new AnsHeader();
		public Profile profile = new Profile();
		/// <summary>
		/// phoneNo and drametorId have no initial value, so they stay null unless they are set or
		/// loaded. They are still passed to the string length and save calls.
		/// </summary>
		public System.String phoneNo;
		public System.Boolean allowedPhoneBook = false;
		public System.String drametorId;

		bool bSubMessageFlag;
		public AnsGetMyProfile()
		{
			bSubMessageFlag = false;
		}
		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "AnsGetMyProfile";
		}
		public override int GetLength()
		{
			int nLength = 0;
			// The id counts only for a top-level message, matching Save and Load.
			if (bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetMessageLength(profile);
			nLength += Serializer.GetStringLength(phoneNo, "utf-8");
			nLength += Serializer.GetBooleanLength(allowedPhoneBook);
			nLength += Serializer.GetStringLength(drametorId, "utf-8");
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
			// Strings are encoded as UTF-8, and their length comes from GetStringLength with the
			// same encoding.
			Serializer.SaveString(stream, phoneNo, "utf-8" );
			Serializer.SaveBoolean(stream, allowedPhoneBook);
			Serializer.SaveString(stream, drametorId, "utf-8" );
		}

		public override void Load(BinaryReader stream)
		{
			if (bSubMessageFlag == false)
			{
				int nTid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// A wrong id throws before the header is read.
				if( nTid  != nMsgID )
				{
					throw new XDRException( "AnsGetMyProfile.Load() - Invalid message identifier" );
				}
			}
			Serializer.LoadMessage(stream, header);
			// profile is loaded in place into the existing instance, not replaced.
			Serializer.LoadMessage(stream, profile);
			phoneNo = Serializer.LoadString(stream, "utf-8");
			allowedPhoneBook = Serializer.LoadBoolean(stream);
			drametorId = Serializer.LoadString(stream, "utf-8");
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
