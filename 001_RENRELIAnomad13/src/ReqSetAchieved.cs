/*
 * Serializes a request carrying a ReqHeader, a member number, a game number and a UTF-8 string
 * identifier. Save writes the optional message identifier, then the header, memberNo, gameNo and
 * achieveId in that order. Load consumes the same sequence after validating the identifier.
 * GetLength sums the same pieces so the reported size matches the bytes produced.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqSetAchieved : IMessage
	{
		public const int nMsgID = 114225898;
		private bool bSubMessageFlag;
		public long memberNo;
		public int gameNo;
		/// <summary>
		/// Written and read with the UTF-8 encoding name, so its size is the encoded size, not the
		/// character count.
		/// </summary>
		public string achieveId;
		/// <summary>
		/// Present from construction, so Load fills an existing header and Save always has one to
		/// write.
		/// </summary>
		public ReqHeader header = new ReqHeader();
		public ReqSetAchieved() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqSetAchieved"; }
		public override int GetLength()
		{
			int nSize = 0;
			if( !bSubMessageFlag ) { nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID ); }
			nSize += RENRELIA.XDR.Translator.Serializer.GetMessageLength( header );
			nSize += RENRELIA.XDR.Translator.Serializer.GetLongLength( memberNo );
			nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( gameNo );
			// The string comes last in the size, just as it comes last in Save and Load.
			nSize += RENRELIA.XDR.Translator.Serializer.GetStringLength( achieveId, "utf-8" );
			return nSize;
		}
		public override void Save( BinaryWriter stream )
		{
			if( !bSubMessageFlag ) { stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) ); }
			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, memberNo );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, gameNo );
			RENRELIA.XDR.Translator.Serializer.SaveString( stream, achieveId, "utf-8" );
		}
		public override void Load( BinaryReader stream )
		{
			if( !bSubMessageFlag ) {
				int nCheckMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// A mismatch throws XDRException before any field is read, so the instance keeps
				// its earlier values.
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "ReqSetAchieved.Load() - Invalid message identifier" ); }
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			achieveId = RENRELIA.XDR.Translator.Serializer.LoadString( stream, "utf-8" );
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
