/*
 * Packs a member number and a package identifier into one request message and reads it back
 * through the shared Serializer. GetLength, Save and Load walk the same fields in the same order:
 * optional identifier, header, memberNo, packageId. Because of that, the size GetLength reports
 * matches the bytes Save writes and Load consumes. The sub-message flag decides whether the
 * leading identifier is part of that layout, so the writing and reading sides must set it the same
 * way.
 */
namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class ReqApproveLineMissionStickerDownload : IMessage
    {
        public const int nMsgID = 146332842;

        public ReqHeader header = new ReqHeader();

        public long memberNo;

        public string packageId;

		private bool bSubMessageFlag;


		public ReqApproveLineMissionStickerDownload()
		{
			bSubMessageFlag = false;
		}


        public override int GetID()
        {
            return nMsgID;
        }


        public override string GetName()
        {
            return "ReqApproveLineMissionStickerDownload";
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
			ret+=Serializer.GetStringLength(packageId, "utf-8");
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
			Serializer.SaveString(stream, packageId, "utf-8");
		}


        public override void Load(BinaryReader stream)
        {
			if (!bSubMessageFlag)
			{
				// The identifier is stored big-endian, so it is converted back before the
				// comparison. Any other value stops the load before the header is read.
				int nMsgID_read = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgID_read != nMsgID)
				{
					throw new XDRException("ReqApproveLineMissionStickerDownload.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
			memberNo = Serializer.LoadLong(stream);
			packageId = Serializer.LoadString(stream, "utf-8");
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
