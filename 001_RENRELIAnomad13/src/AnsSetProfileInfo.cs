using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
/// <summary>
/// Answer that carries only the common header, so its whole size is the header plus the optional
/// id.
/// </summary>
public sealed class AnsSetProfileInfo : IMessage
{
	public const int nMsgID = 75400106;

	public AnsHeader	header = new AnsHeader();
	private bool			bSubMessageFlag;

	public AnsSetProfileInfo()
	{
		bSubMessageFlag = false;
	}

	// Returns the unique message id

	public override int GetID()
	{
		return(nMsgID);
	}

	// Returns the name of the message (for debugging)

	public override string GetName()
	{
		return("AnsSetProfileInfo");
	}

	// Returns the length of the serialized message

	public override int GetLength()
	{
		int	nLength = 0;

		// A sub-message omits the four-byte id.
		if (!bSubMessageFlag)
		{
			nLength = nLength + Serializer.GetIntLength(nMsgID);
		}

		nLength = nLength + Serializer.GetMessageLength(header);

		return(nLength);
	}

	// Write this message to a Stream

	public override void Save(BinaryWriter stream)
	{
		if (!bSubMessageFlag)
		{
			stream.Write(IPAddress.HostToNetworkOrder(AnsSetProfileInfo.nMsgID));
		}

		Serializer.SaveMessage(stream, header );
	}

	// Read this message from a Stream

	public override void Load(BinaryReader stream)
	{
		// The leading id is only verified when this is not a sub-message. A mismatch throws before
		// the header is read.
		if (!bSubMessageFlag)
		{
			int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

			if (nID != AnsSetProfileInfo.nMsgID)
			{
				throw new XDRException("AnsSetProfileInfo.Load() - Invalid message identifier");
			}
		}

		Serializer.LoadMessage(stream, header );
	}

	public override void SetSubMessageFlag(bool bSubMessageFlag)
	{
		this.bSubMessageFlag = bSubMessageFlag;
	}

	public override bool GetSubMessageFlag()
	{
		return(bSubMessageFlag);
	}

};

};	// end namespace
