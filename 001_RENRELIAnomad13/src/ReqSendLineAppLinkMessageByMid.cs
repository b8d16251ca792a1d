/*
 * Carries a request from one sender member number to a list of receiver mids held as strings, with
 * the same text and link fields as the member-number variant. Each receiver is a variable-length
 * UTF-8 string, so the list's size depends on its contents, and GetLength sums every entry after
 * the four-byte count. GetLength, Save and Load share one field order. The sub-message flag
 * decides whether the message identifier leads it.
 */
namespace RENRELIA.nomad_1_3
{
    using System;
    using System.IO;
    using System.Net;
    using System.Collections.Generic;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class ReqSendLineAppLinkMessageByMid : IMessage
    {
        public const int nMsgID = 226024090;

        public ReqHeader header = new ReqHeader();

        public long senderMemberNo;

        public List<string> receiverMidList = new List<string>();

        public string text;

        public string previewUrl;

        public string subText;

        public string altText;

        public string linkText;

        public string iLinkUri;

        public string aLinkUri;

		private bool bSubMessageFlag;


		public ReqSendLineAppLinkMessageByMid()
		{
			bSubMessageFlag = false;
		}


        public override int GetID()
        {
            return nMsgID;
        }


        public override string GetName()
        {
            return "ReqSendLineAppLinkMessageByMid";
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
			// Four bytes for the count prefix, then the length GetStringLength reports for every
			// mid. For two mids the list contributes 4 plus both of their lengths.
			ret+=4;
			foreach (string vReceiverMidList in receiverMidList)
			{
				ret+=Serializer.GetStringLength(vReceiverMidList, "utf-8");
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
			// This is a count of strings, not bytes; Load uses it to decide how many LoadString
			// calls to make.
			stream.Write(IPAddress.HostToNetworkOrder(receiverMidList.Count));
			foreach (string vReceiverMidList in receiverMidList)
			{
				Serializer.SaveString(stream, vReceiverMidList, "utf-8");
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
					// Thrown before the header is read, so on a mismatch this instance keeps its
					// earlier field values.
					throw new XDRException("ReqSendLineAppLinkMessageByMid.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
			senderMemberNo = Serializer.LoadLong(stream);
			// Cleared so a reused instance does not keep mids from a previous load.
			receiverMidList.Clear();
			// A negative count skips the loop and leaves the list empty.
			int receiverMidList_length = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int receiverMidList_seq = 0; receiverMidList_seq < receiverMidList_length; receiverMidList_seq++)
			{
				string vReceiverMidList;
				vReceiverMidList = Serializer.LoadString(stream, "utf-8");
				// Mids are added in wire order, so after Load the list has the same order in which
				// Save wrote them.
				receiverMidList.Add(vReceiverMidList);
			}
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
