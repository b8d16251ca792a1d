/*
 * Carries a connector registration that holds only a header and a game number. It converts them to
 * a binary stream and back using the Serializer helpers, in the order identifier, header, gameNo.
 * The identifier is left out of the length, the output and the input when the sub-message flag is
 * set.
 */
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqRegisterRenreliaConnector : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Load checks the first int read from a standalone message against this value before it
		/// reads anything else.
		/// </summary>
		public const int nMsgID = 0x1fffe9a;
		bool bSubMessageFlag;

		public int gameNo;
		public ReqHeader header = new ReqHeader();

		public ReqRegisterRenreliaConnector()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqRegisterRenreliaConnector";
		}

		public override int GetLength()
		{
			int l = 0;

			if (!bSubMessageFlag)
			{
				l += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			l += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			// The total is the identifier (unless nested) plus the header plus one int for gameNo.
			l += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);

			return l;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder((int)(nMsgID)));
			}

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (messageID != nMsgID)
				{
					throw new RENRELIA.XDR.XDRException("ReqRegisterRenreliaConnector.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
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
