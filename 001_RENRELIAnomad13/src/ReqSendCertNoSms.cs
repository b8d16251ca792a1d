/*
 * Carries a request made of a member number, phone number, telecom, cmail, OS number and OS
 * version, placed after the shared header. GetLength, Save and Load visit these fields in one
 * fixed order, which is the wire layout, so the three must change together. The message identifier
 * leads the layout only while the sub-message flag is clear.
 */
namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class ReqSendCertNoSms : IMessage
    {
        public const int nMsgID = 45320714;

        public ReqHeader header = new ReqHeader();

        public long memberNo;

        public string phoneNo;

        public string telecom;

        public string cmail;

        public int osNo;

        public string osVer;

		/// <summary>
		/// Set through SetSubMessageFlag before calling GetLength, Save or Load. Toggling it
		/// between computing the length and saving would make the reported size differ from the
		/// written bytes by the identifier's length.
		/// </summary>
		private bool bSubMessageFlag;


		public ReqSendCertNoSms()
		{
			bSubMessageFlag = false;
		}


        public override int GetID()
        {
            return nMsgID;
        }


        public override string GetName()
        {
            return "ReqSendCertNoSms";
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
			ret+=Serializer.GetStringLength(phoneNo, "utf-8");
			ret+=Serializer.GetStringLength(telecom, "utf-8");
			ret+=Serializer.GetStringLength(cmail, "utf-8");
			ret+=Serializer.GetIntLength(osNo);
			ret+=Serializer.GetStringLength(osVer, "utf-8");
			return ret;
		}


        public override void Save(BinaryWriter stream)
        {
			if (!bSubMessageFlag)
			{
				// The host-to-network conversion writes the identifier big-endian, which matches
				// the NetworkToHostOrder read in Load.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveString(stream, phoneNo, "utf-8");
			Serializer.SaveString(stream, telecom, "utf-8");
			Serializer.SaveString(stream, cmail, "utf-8");
			Serializer.SaveInt(stream, osNo);
			Serializer.SaveString(stream, osVer, "utf-8");
		}


        public override void Load(BinaryReader stream)
        {
			if (!bSubMessageFlag)
			{
				int nMsgID_read = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgID_read != nMsgID)
				{
					// Thrown before any field is assigned, so a mismatched identifier leaves the
					// instance's previous values in place.
					throw new XDRException("ReqSendCertNoSms.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
			memberNo = Serializer.LoadLong(stream);
			phoneNo = Serializer.LoadString(stream, "utf-8");
			telecom = Serializer.LoadString(stream, "utf-8");
			cmail = Serializer.LoadString(stream, "utf-8");
			osNo = Serializer.LoadInt(stream);
			osVer = Serializer.LoadString(stream, "utf-8");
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
