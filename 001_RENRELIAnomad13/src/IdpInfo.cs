/*
 * Holds one idp entry of three UTF-8 strings and a flag, with an optional leading message id, and
 * reads or writes it on a binary stream. AnsGetProfileDetail keeps these entries in idpInfoList
 * and passes each one through the serializer. GetLength, Save and Load share one field order.
 */
using System;
using System.IO;
using RENRELIA.XDR;
using Serializer = RENRELIA.XDR.Translator.Serializer;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class IdpInfo : IMessage
	{
		public const int nMsgID = 91724554;

		public System.String idpCode;
		public System.String idpId;
		public System.Boolean expose = false;
		/// <summary>
		/// Sized, written and read like the other strings, so it keeps its slot in the byte layout.
		/// </summary>
		public System.String reserved;

		bool bSubMessageFlag;
		public IdpInfo()
		{
			bSubMessageFlag = false;
		}
		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "IdpInfo";
		}
		public override int GetLength()
		{
			int nLength = 0;
			if (bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			nLength += Serializer.GetStringLength(idpCode, "utf-8");
			nLength += Serializer.GetStringLength(idpId, "utf-8");
			// The flag sits between the second and the last string here, as in Save and Load;
			// moving it in only one method breaks the layout.
			nLength += Serializer.GetBooleanLength(expose);
			nLength += Serializer.GetStringLength(reserved, "utf-8");
			return nLength;
		}

		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				stream.Write( IPAddress.HostToNetworkOrder(nMsgID) );
			}
			Serializer.SaveString(stream, idpCode, "utf-8" );
			Serializer.SaveString(stream, idpId, "utf-8" );
			Serializer.SaveBoolean(stream, expose);
			Serializer.SaveString(stream, reserved, "utf-8" );
		}

		public override void Load(BinaryReader stream)
		{
			if (bSubMessageFlag == false)
			{
				// With the sub-message flag false, a mismatched id throws XDRException before any
				// field is read.
				int nTid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if( nTid  != nMsgID )
				{
					throw new XDRException( "IdpInfo.Load() - Invalid message identifier" );
				}
			}
			idpCode = Serializer.LoadString(stream, "utf-8");
			idpId = Serializer.LoadString(stream, "utf-8");
			expose = Serializer.LoadBoolean(stream);
			reserved = Serializer.LoadString(stream, "utf-8");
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
