using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
/// <summary>
/// Answer that carries only the header, so its size is the header plus the optional id.
/// </summary>
public sealed class AnsSetGameUserData : IMessage
{
	public const int nMsgID = 230146186;

	public AnsHeader	header = new AnsHeader();
	private bool			bSubMessageFlag;

	public AnsSetGameUserData()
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
		return("AnsSetGameUserData");
	}

	// Returns the length of the serialized message

	public override int GetLength()
	{
		int	nLength = 0;

		// A sub-message does not write the id, so its length leaves it out.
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
			stream.Write(IPAddress.HostToNetworkOrder(AnsSetGameUserData.nMsgID));
		}

		Serializer.SaveMessage(stream, header );
	}

	// Read this message from a Stream

	public override void Load(BinaryReader stream)
	{
		// The id is only verified when this is not a sub-message, and the flag must match how the
		// writer set it.
		if (!bSubMessageFlag)
		{
			int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

			if (nID != AnsSetGameUserData.nMsgID)
			{
				throw new XDRException("AnsSetGameUserData.Load() - Invalid message identifier");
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
