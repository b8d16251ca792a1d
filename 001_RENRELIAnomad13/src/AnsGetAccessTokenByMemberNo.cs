/*
 * Serializes a reply that carries a header and a single UTF-8 access-token string. GetLength, Save
 * and Load visit the same fields in the same order: the optional message id, then the header, then
 * the token. A change to one of the three must be made to all of them. When the sub-message flag
 * is set, the id is dropped from all three at once, so the writer and the reader must agree on the
 * flag.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class AnsGetAccessTokenByMemberNo : IMessage
{
	public const int nMsgID = 242759722;

	public AnsHeader	header = new AnsHeader();
	public string			    accessToken;
	/// <summary>
	/// False from construction, and only SetSubMessageFlag changes it.
	/// </summary>
	private bool			bSubMessageFlag;

	public AnsGetAccessTokenByMemberNo()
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
		return("AnsGetAccessTokenByMemberNo");
	}

	// Returns the length of the serialized message

	public override int GetLength()
	{
		int	nLength = 0;

		if (!bSubMessageFlag)
		{
			nLength = nLength + Serializer.GetIntLength(nMsgID);
		}

		nLength = nLength + Serializer.GetMessageLength(header);
		nLength = nLength + Serializer.GetStringLength(accessToken, "utf-8");

		return(nLength);
	}

	// Write this message to a Stream

	public override void Save(BinaryWriter stream)
	{
		if (!bSubMessageFlag)
		{
			stream.Write(IPAddress.HostToNetworkOrder(AnsGetAccessTokenByMemberNo.nMsgID));
		}

		Serializer.SaveMessage(stream, header );
		Serializer.SaveString(stream, accessToken, "utf-8");
	}

	// Read this message from a Stream

	public override void Load(BinaryReader stream)
	{
		if (!bSubMessageFlag)
		{
			int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

			// The check runs before the header is read, so on a mismatched id the header and the
			// token keep their previous values.
			if (nID != AnsGetAccessTokenByMemberNo.nMsgID)
			{
				throw new XDRException("AnsGetAccessTokenByMemberNo.Load() - Invalid message identifier");
			}
		}

		Serializer.LoadMessage(stream, header );
		accessToken = Serializer.LoadString(stream, "utf-8");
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
