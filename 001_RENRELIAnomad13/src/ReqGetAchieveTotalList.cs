/*
 * A request message carrying only a ReqHeader and a member number, with no game number. Save emits
 * the optional identifier, then the header, then memberNo. Load reads the same sequence back and
 * validates the identifier first.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetAchieveTotalList : IMessage
	{
		public const int nMsgID = 161266954;
		private bool bSubMessageFlag;
		public long memberNo;
		/// <summary>
		/// Always present from construction, so GetLength and Save have a header to size and write,
		/// and Load overwrites its contents.
		/// </summary>
		public ReqHeader header = new ReqHeader();
		public ReqGetAchieveTotalList() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqGetAchieveTotalList"; }
		public override int GetLength()
		{
			int nSize = 0;
			// The identifier adds to the size only when the sub-message flag is clear, matching
			// whether Save writes it.
			if( !bSubMessageFlag ) { nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID ); }
			nSize += RENRELIA.XDR.Translator.Serializer.GetMessageLength( header );
			nSize += RENRELIA.XDR.Translator.Serializer.GetLongLength( memberNo );
			return nSize;
		}
		public override void Save( BinaryWriter stream )
		{
			if( !bSubMessageFlag ) { stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) ); }
			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, memberNo );
		}
		public override void Load( BinaryReader stream )
		{
			if( !bSubMessageFlag ) {
				int nCheckMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// On a mismatched identifier XDRException is thrown and memberNo keeps its prior
				// value.
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "ReqGetAchieveTotalList.Load() - Invalid message identifier" ); }
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
