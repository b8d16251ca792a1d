/*
 * Carries a request made of a member number, game number, OS number and sender and receiver e-mail
 * addresses, placed after the shared header. GetLength, Save and Load handle these in the same
 * order, which defines the wire layout. The sub-message flag decides whether the message
 * identifier comes first.
 */
namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class ReqSendRecommendEmail : IMessage
    {
        public const int nMsgID = 229761418;

        public ReqHeader header = new ReqHeader();

        public long memberNo;

        public int gameNo;

        public int osNo;

        public string senderEmailAddress;

        public string receiverEmailAddress;

		private bool bSubMessageFlag;


		public ReqSendRecommendEmail()
		{
			bSubMessageFlag = false;
		}


        public override int GetID()
        {
            return nMsgID;
        }


        public override string GetName()
        {
            return "ReqSendRecommendEmail";
        }


		public override int GetLength()
		{
			int ret = 0;

			if (!bSubMessageFlag)
			{
				// Counted only when the identifier is written, matching Save. A message embedded
				// with the flag set is shorter by this amount.
				ret+=Serializer.GetIntLength(nMsgID);
			}
			ret+=Serializer.GetMessageLength(header);
			ret+=Serializer.GetLongLength(memberNo);
			ret+=Serializer.GetIntLength(gameNo);
			ret+=Serializer.GetIntLength(osNo);
			ret+=Serializer.GetStringLength(senderEmailAddress, "utf-8");
			ret+=Serializer.GetStringLength(receiverEmailAddress, "utf-8");
			return ret;
		}


        public override void Save(BinaryWriter stream)
        {
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, memberNo);
			// gameNo is written before osNo, and Load reads them in that order. Swapping either
			// side would silently exchange the two ints instead of failing.
			Serializer.SaveInt(stream, gameNo);
			Serializer.SaveInt(stream, osNo);
			Serializer.SaveString(stream, senderEmailAddress, "utf-8");
			Serializer.SaveString(stream, receiverEmailAddress, "utf-8");
		}


        public override void Load(BinaryReader stream)
        {
			if (!bSubMessageFlag)
			{
				int nMsgID_read = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgID_read != nMsgID)
				{
					// Raised before any field is assigned, so the instance keeps its previous
					// values when the identifier does not match.
					throw new XDRException("ReqSendRecommendEmail.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
			memberNo = Serializer.LoadLong(stream);
			gameNo = Serializer.LoadInt(stream);
			osNo = Serializer.LoadInt(stream);
			senderEmailAddress = Serializer.LoadString(stream, "utf-8");
			receiverEmailAddress = Serializer.LoadString(stream, "utf-8");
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
