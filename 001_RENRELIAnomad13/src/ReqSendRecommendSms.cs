/*
 * Carries a request made of a member number, game number, sender and receiver phone numbers and a
 * receiver name, placed after the shared header. GetLength, Save and Load follow one field order,
 * which is the wire layout. The sub-message flag decides whether the message identifier is
 * counted, written and checked in front of it.
 */
namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class ReqSendRecommendSms : IMessage
    {
        public const int nMsgID = 235902090;

        public ReqHeader header = new ReqHeader();

        public long memberNo;

        public int gameNo;

        public string senderPhoneNo;

        public string receiverPhoneNo;

        public string receiverName;

		/// <summary>
		/// Must match between writer and reader. If Save ran with the flag set and Load without it,
		/// Load would read the header's first four bytes as the identifier and typically throw.
		/// </summary>
		private bool bSubMessageFlag;


		public ReqSendRecommendSms()
		{
			bSubMessageFlag = false;
		}


        public override int GetID()
        {
            return nMsgID;
        }


        public override string GetName()
        {
            return "ReqSendRecommendSms";
        }


		public override int GetLength()
		{
			int ret = 0;

			if (!bSubMessageFlag)
			{
				ret+=Serializer.GetIntLength(nMsgID);
			}
			ret+=Serializer.GetMessageLength(header);
			ret+=Serializer.GetLongLength(memberNo);
			ret+=Serializer.GetIntLength(gameNo);
			ret+=Serializer.GetStringLength(senderPhoneNo, "utf-8");
			ret+=Serializer.GetStringLength(receiverPhoneNo, "utf-8");
			ret+=Serializer.GetStringLength(receiverName, "utf-8");
			return ret;
		}


        public override void Save(BinaryWriter stream)
        {
			if (!bSubMessageFlag)
			{
				// Written big-endian via HostToNetworkOrder, the form Load converts back before
				// comparing.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveInt(stream, gameNo);
			// The three strings are written back to back in UTF-8. Load reads them in this exact
			// order, so moving one shifts every later value.
			Serializer.SaveString(stream, senderPhoneNo, "utf-8");
			Serializer.SaveString(stream, receiverPhoneNo, "utf-8");
			Serializer.SaveString(stream, receiverName, "utf-8");
		}


        public override void Load(BinaryReader stream)
        {
			if (!bSubMessageFlag)
			{
				int nMsgID_read = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgID_read != nMsgID)
				{
					throw new XDRException("ReqSendRecommendSms.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
			memberNo = Serializer.LoadLong(stream);
			gameNo = Serializer.LoadInt(stream);
			senderPhoneNo = Serializer.LoadString(stream, "utf-8");
			receiverPhoneNo = Serializer.LoadString(stream, "utf-8");
			receiverName = Serializer.LoadString(stream, "utf-8");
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
