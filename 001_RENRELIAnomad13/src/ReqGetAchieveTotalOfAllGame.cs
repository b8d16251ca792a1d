/*
 * A request message of a ReqHeader followed by a member number. Save writes the optional
 * identifier, the header and memberNo in that order. Load reads them back in the same order after
 * checking the identifier. GetLength sums the same pieces.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetAchieveTotalOfAllGame : IMessage
	{
		public const int nMsgID = 232240618;
		private bool bSubMessageFlag;
		public long memberNo;
		/// <summary>
		/// Built with the message so Load fills it in place and Save never has to create one.
		/// </summary>
		public ReqHeader header = new ReqHeader();
		public ReqGetAchieveTotalOfAllGame() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqGetAchieveTotalOfAllGame"; }
		public override int GetLength()
		{
			int nSize = 0;
			// Counted only when this message is not nested, mirroring the same condition in Save
			// and Load.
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
				// A different leading identifier throws XDRException before the header or memberNo
				// are read.
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "ReqGetAchieveTotalOfAllGame.Load() - Invalid message identifier" ); }
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
