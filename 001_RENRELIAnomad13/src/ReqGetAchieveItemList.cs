/*
 * A request message made of a ReqHeader, a member number and a game number. Save writes the
 * optional identifier, then the header, then memberNo, then gameNo, and Load consumes them in that
 * order. The wire order therefore follows Save, not the order the fields are declared in. The
 * header object is created with the message and filled in place by Load rather than replaced.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetAchieveItemList : IMessage
	{
		public const int nMsgID = 25571162;
		private bool bSubMessageFlag;
		public long memberNo;
		public int gameNo;
		/// <summary>
		/// Created up front so a new message already has a header for GetLength and Save, and Load
		/// can populate this same object.
		/// </summary>
		public ReqHeader header = new ReqHeader();
		public ReqGetAchieveItemList() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqGetAchieveItemList"; }
		public override int GetLength()
		{
			int nSize = 0;
			if( !bSubMessageFlag ) { nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID ); }
			// The header's size is counted before the two numbers to mirror its position in Save's
			// output.
			nSize += RENRELIA.XDR.Translator.Serializer.GetMessageLength( header );
			nSize += RENRELIA.XDR.Translator.Serializer.GetLongLength( memberNo );
			nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( gameNo );
			return nSize;
		}
		public override void Save( BinaryWriter stream )
		{
			if( !bSubMessageFlag ) { stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) ); }
			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, memberNo );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, gameNo );
		}
		public override void Load( BinaryReader stream )
		{
			if( !bSubMessageFlag ) {
				int nCheckMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// The identifier check only runs when the flag is clear. A mismatch throws
				// XDRException before the header is read.
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "ReqGetAchieveItemList.Load() - Invalid message identifier" ); }
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
