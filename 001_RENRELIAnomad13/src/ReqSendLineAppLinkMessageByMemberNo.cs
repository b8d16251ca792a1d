/*
 * Carries a request from one sender member number to a list of receiver member numbers, together
 * with text, preview, sub, alt and link text and two link URIs. The receiver list is framed as a
 * four-byte count followed by one long per receiver. GetLength, Save and Load must all agree on
 * that framing and on the field order that follows it. The sub-message flag controls whether the
 * message identifier is written, counted and expected in front of the header.
 */
namespace RENRELIA.nomad_1_3
{
    using System;
    using System.IO;
    using System.Net;
    using System.Collections.Generic;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class ReqSendLineAppLinkMessageByMemberNo : IMessage
    {
        public const int nMsgID = 39006698;

        public ReqHeader header = new ReqHeader();

        public long senderMemberNo;

        public List<long> receiverMemberNoList = new List<long>();

        public string text;

        public string previewUrl;

        public string subText;

        public string altText;

        public string linkText;

        public string iLinkUri;

        public string aLinkUri;

		private bool bSubMessageFlag;


		public ReqSendLineAppLinkMessageByMemberNo()
		{
			bSubMessageFlag = false;
		}


        public override int GetID()
        {
            return nMsgID;
        }


        public override string GetName()
        {
            return "ReqSendLineAppLinkMessageByMemberNo";
        }


		public override int GetLength()
		{
			int ret = 0;

			if (!bSubMessageFlag)
			{
				ret+=Serializer.GetIntLength(nMsgID);
			}
			ret+=Serializer.GetMessageLength(header);
			ret+=Serializer.GetLongLength(senderMemberNo);
			// Accounts for the four-byte receiver count that Save writes. For two receivers the
			// list contributes 4 plus two per-long lengths; for none it contributes just 4.
			ret+=4;
			foreach (long vReceiverMemberNoList in receiverMemberNoList)
			{
				ret+=Serializer.GetLongLength(vReceiverMemberNoList);
			}
			ret+=Serializer.GetStringLength(text, "utf-8");
			ret+=Serializer.GetStringLength(previewUrl, "utf-8");
			ret+=Serializer.GetStringLength(subText, "utf-8");
			ret+=Serializer.GetStringLength(altText, "utf-8");
			ret+=Serializer.GetStringLength(linkText, "utf-8");
			ret+=Serializer.GetStringLength(iLinkUri, "utf-8");
			ret+=Serializer.GetStringLength(aLinkUri, "utf-8");
			return ret;
		}


        public override void Save(BinaryWriter stream)
        {
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, senderMemberNo);
			// The count goes out in network byte order before the elements, so Load knows how many
			// longs to read before the text fields start.
			stream.Write(IPAddress.HostToNetworkOrder(receiverMemberNoList.Count));
			foreach (long vReceiverMemberNoList in receiverMemberNoList)
			{
				Serializer.SaveLong(stream, vReceiverMemberNoList);
			}
			Serializer.SaveString(stream, text, "utf-8");
			Serializer.SaveString(stream, previewUrl, "utf-8");
			Serializer.SaveString(stream, subText, "utf-8");
			Serializer.SaveString(stream, altText, "utf-8");
			Serializer.SaveString(stream, linkText, "utf-8");
			Serializer.SaveString(stream, iLinkUri, "utf-8");
			Serializer.SaveString(stream, aLinkUri, "utf-8");
		}


        public override void Load(BinaryReader stream)
        {
			if (!bSubMessageFlag)
			{
				int nMsgID_read = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgID_read != nMsgID)
				{
					// Raised before the header is touched, so on a mismatch no field of this
					// instance changes.
					throw new XDRException("ReqSendLineAppLinkMessageByMemberNo.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
			senderMemberNo = Serializer.LoadLong(stream);
			// Emptied first so repeated Load calls on one instance do not append receivers from an
			// earlier message.
			receiverMemberNoList.Clear();
			// A negative count yields no iterations and an empty list.
			int receiverMemberNoList_length = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int receiverMemberNoList_seq = 0; receiverMemberNoList_seq < receiverMemberNoList_length; receiverMemberNoList_seq++)
			{
				long vReceiverMemberNoList;
				vReceiverMemberNoList = Serializer.LoadLong(stream);
				receiverMemberNoList.Add(vReceiverMemberNoList);
			}
			// The text fields start right after the last receiver, so their position depends on
			// the count just read.
			text = Serializer.LoadString(stream, "utf-8");
			previewUrl = Serializer.LoadString(stream, "utf-8");
			subText = Serializer.LoadString(stream, "utf-8");
			altText = Serializer.LoadString(stream, "utf-8");
			linkText = Serializer.LoadString(stream, "utf-8");
			iLinkUri = Serializer.LoadString(stream, "utf-8");
			aLinkUri = Serializer.LoadString(stream, "utf-8");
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
