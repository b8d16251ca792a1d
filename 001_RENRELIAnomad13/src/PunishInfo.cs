/*
 * Holds one punishment entry: a code string, a 32-bit count and two more UTF-8 strings, with an
 * optional leading message id, read from or written to a binary stream. AnsGetProfileDetail
 * carries these in punishInfoList. GetLength, Save and Load go through the fields in the same
 * order.
 */
using System;
using System.IO;
using RENRELIA.XDR;
using Serializer = RENRELIA.XDR.Translator.Serializer;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class PunishInfo : IMessage
	{
		public const int nMsgID = 167442410;

		public System.String punishCode;
		public System.Int32 punishCount = 0;
		/// <summary>
		/// Kept as a plain string; nothing here parses it or checks it as a date.
		/// </summary>
		public System.String punishValidDate;
		public System.String reserved;

		bool bSubMessageFlag;
		public PunishInfo()
		{
			bSubMessageFlag = false;
		}
		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "PunishInfo";
		}
		public override int GetLength()
		{
			int nLength = 0;
			if (bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			nLength += Serializer.GetStringLength(punishCode, "utf-8");
			// The integer sits between the first and the second string, as in Save and Load;
			// changing this order in only one method breaks the layout.
			nLength += Serializer.GetIntLength(punishCount);
			nLength += Serializer.GetStringLength(punishValidDate, "utf-8");
			nLength += Serializer.GetStringLength(reserved, "utf-8");
			return nLength;
		}

		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				stream.Write( IPAddress.HostToNetworkOrder(nMsgID) );
			}
			Serializer.SaveString(stream, punishCode, "utf-8" );
			Serializer.SaveInt(stream, punishCount);
			Serializer.SaveString(stream, punishValidDate, "utf-8" );
			Serializer.SaveString(stream, reserved, "utf-8" );
		}

		public override void Load(BinaryReader stream)
		{
			if (bSubMessageFlag == false)
			{
				// Only when the sub-message flag is false: the 4-byte id is read and compared, and
				// a mismatch throws XDRException.
				int nTid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if( nTid  != nMsgID )
				{
					throw new XDRException( "PunishInfo.Load() - Invalid message identifier" );
				}
			}
			punishCode = Serializer.LoadString(stream, "utf-8");
			punishCount = Serializer.LoadInt(stream);
			punishValidDate = Serializer.LoadString(stream, "utf-8");
			// Read last to match Save; a missing or extra field earlier would shift this read.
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
