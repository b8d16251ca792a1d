/*
 * Defines message classes that turn their fields into a byte stream and back through the IMessage
 * contract. In each class GetLength predicts the byte count, Save writes the fields and Load reads
 * them, and all three walk the same fields in the same order. A message sent at top level starts
 * with its four-byte numeric ID in network byte order, and Load checks that ID before reading the
 * body. Once SetSubMessageFlag(true) marks an instance as nested, that ID is neither counted,
 * written nor expected. Several classes start with an AnsHeader and then carry a MsgInfo, a Mail,
 * a list or a count, while MsgInfo, Mail and Mail2 nest two Profile instances among their scalar
 * and utf-8 string fields.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using XDRException = RENRELIA.XDR.XDRException;
using RENRELIA.XDR.Translator;
using System.Collections.Generic;

namespace RENRELIA.nomad_1_3
{
	//---------------------------------------------------------
	//      AnsSendPacket
	//---------------------------------------------------------
	public sealed class AnsSendPacket : IMessage
	{
		//	Sub Message Member Variables.
		public AnsHeader header = new AnsHeader();

		//	Message Member Variables.
		public const int nMsgID = 223203050;
		/// <summary>
		/// When false, the instance is a standalone message and its four-byte ID leads the
		/// encoding; when true it is nested and the ID is left out. GetLength, Save and Load all
		/// branch on this one value, so it must not change between sizing and writing a message.
		/// </summary>
		private bool bSubMessageFlag;

		//	Constructor
		public AnsSendPacket()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		/// <summary>
		/// Returns the class constant, so every instance of this class reports the same ID whatever
		/// its flag.
		/// </summary>
		public override int GetID()
		{
			return AnsSendPacket.nMsgID;
		}

		public override string GetName()
		{
			return "AnsSendPacket";
		}

		/// <summary>
		/// Adds up exactly what Save writes. A top-level instance counts GetIntLength(nMsgID) plus
		/// the header's length, and a nested one counts the header alone. If Save gains or loses a
		/// field, this sum must change with it or the predicted size will be wrong.
		/// </summary>
		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Sub Message Length
			ret += Serializer.GetMessageLength( ( IMessage ) header );

			return ret;
		}

		/// <summary>
		/// Writing the ID first matters because Load reads and checks those four bytes before it
		/// hands the rest of the stream to the header.
		/// </summary>
		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				// HostToNetworkOrder swaps the bytes on a little-endian host, so BinaryWriter's
				// little-endian Write(int) still puts the most significant byte first. The reader
				// undoes this with NetworkToHostOrder.
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Save Sub Message.
			Serializer.SaveMessage( stream, ( IMessage ) header );
		}

		/// <summary>
		/// Mirrors Save: it checks the optional ID and then fills the existing header instance in
		/// place rather than creating a new one.
		/// </summary>
		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				// ReadInt32 consumes four bytes before the comparison, so after a mismatch the
				// stream already sits past them. A stream with fewer than four bytes left throws
				// EndOfStreamException here instead.
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nID != nMsgID )
					throw new XDRException( "AnsSendPacket.Load() - Invalid message identifier" );
			}

			//	Read Sub Message
			Serializer.LoadMessage( stream, ( IMessage ) header );
		}

		/// <summary>
		/// Writer and reader must set the same value before Save and Load. Otherwise the reader
		/// either takes the first four body bytes as an ID or starts reading the body at the ID.
		/// </summary>
		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	//---------------------------------------------------------
	//      MsgInfo
	//---------------------------------------------------------
	public sealed class MsgInfo : IMessage
	{
		//	Message Member Variables.
		public long messageNo = 0;
		/// <summary>
		/// Scalar fields start at zero and strings at null, so a freshly built instance can be
		/// sized and saved before any field is set.
		/// </summary>
		public int senderAdminGameNo = 0;
		public int receiverAdminGameNo = 0;
		public int messageContentType = 0;
		public string messageContent = null;
		public string timestamp = null;
		public string reserved = null;

		//	Sub Message Member Variables.
		public Profile sender = new Profile();
		/// <summary>
		/// Both Profile instances are created with the message and reused. Load fills them in
		/// place, so a reference taken to sender or receiver before a Load sees the loaded values.
		/// </summary>
		public Profile receiver = new Profile();

		//	Message Member Variables.
		public const int nMsgID = 92107450;
		private bool bSubMessageFlag;

		//	Constructor
		public MsgInfo()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return MsgInfo.nMsgID;
		}

		public override string GetName()
		{
			return "MsgInfo";
		}

		/// <summary>
		/// The order here differs from the declaration order: messageNo, sender, senderAdminGameNo,
		/// receiver, receiverAdminGameNo, contentType, then the three strings. Save and Load use
		/// the same interleaving, and reordering any one of the three methods alone breaks the
		/// format.
		/// </summary>
		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Field and Sub Message Length
			ret += Serializer.GetLongLength( this.messageNo );
			// Each Profile contributes whatever GetMessageLength reports for it, so the total
			// depends on that nested content as well as on these fields.
			ret += Serializer.GetMessageLength( ( IMessage ) this.sender );
			ret += Serializer.GetIntLength( this.senderAdminGameNo );
			ret += Serializer.GetMessageLength( ( IMessage ) this.receiver );
			ret += Serializer.GetIntLength( this.receiverAdminGameNo );
			ret += Serializer.GetIntLength( this.messageContentType );
			// Each string is measured with the same utf-8 encoding used by SaveString. Text with
			// multi-byte characters therefore counts by encoded bytes, which can exceed the
			// character count.
			ret += Serializer.GetStringLength( this.messageContent, "utf-8" );
			ret += Serializer.GetStringLength( this.timestamp, "utf-8" );
			ret += Serializer.GetStringLength( this.reserved, "utf-8" );

			return ret;
		}

		/// <summary>
		/// Writes the optional ID and then nine items in the fixed order that GetLength sizes and
		/// Load reads.
		/// </summary>
		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Write Field and Sub Message
			Serializer.SaveLong( stream, this.messageNo );
			// The profile is written between messageNo and senderAdminGameNo. A reader that took
			// the two integers first would misread every field after it.
			Serializer.SaveMessage( stream, ( IMessage ) this.sender );
			Serializer.SaveInt( stream, this.senderAdminGameNo );
			Serializer.SaveMessage( stream, ( IMessage ) this.receiver );
			Serializer.SaveInt( stream, this.receiverAdminGameNo );
			Serializer.SaveInt( stream, this.messageContentType );
			Serializer.SaveString( stream, this.messageContent, "utf-8" );
			Serializer.SaveString( stream, this.timestamp, "utf-8" );
			Serializer.SaveString( stream, this.reserved, "utf-8" );
			
		}

		/// <summary>
		/// Scalar and string fields are replaced by the values read, while the two profiles are
		/// loaded into their existing objects. If a read fails partway, the fields read before the
		/// failure already hold new values and the rest keep the old ones.
		/// </summary>
		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nID != nMsgID )
					throw new XDRException( "MsgInfo.Load() - Invalid message identifier" );
			}

			//	Read Field and Sub Message
			this.messageNo = Serializer.LoadLong( stream );
			// This must follow LoadLong for messageNo exactly as SaveMessage follows SaveLong in
			// Save, since the stream carries no field tags to resync on.
			Serializer.LoadMessage( stream, ( IMessage ) this.sender );
			this.senderAdminGameNo = Serializer.LoadInt( stream );
			Serializer.LoadMessage( stream, ( IMessage ) this.receiver );
			this.receiverAdminGameNo = Serializer.LoadInt( stream );
			this.messageContentType = Serializer.LoadInt( stream );
			// Reads back with utf-8, matching SaveString; a different encoding would decode the
			// same bytes to different text.
			this.messageContent = Serializer.LoadString( stream, "utf-8" );
			this.timestamp = Serializer.LoadString( stream, "utf-8" );
			this.reserved = Serializer.LoadString( stream, "utf-8" );
		}

		/// <summary>
		/// Only this instance's flag changes; the nested sender and receiver keep whatever flags
		/// they have.
		/// </summary>
		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	//---------------------------------------------------------
	//      AnsSendMsg
	//---------------------------------------------------------
	public sealed class AnsSendMsg : IMessage
	{
		//	Sub Message Member Variables.
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// The nested MsgInfo follows the header on the wire. It is created here and filled in
		/// place by Load.
		/// </summary>
		public MsgInfo msg = new MsgInfo();

		//	Message Member Variables.
		public const int nMsgID = 262452250;
		private bool bSubMessageFlag;

		//	Constructor
		public AnsSendMsg()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return AnsSendMsg.nMsgID;
		}

		public override string GetName()
		{
			return "AnsSendMsg";
		}

		/// <summary>
		/// Example for a top-level instance: GetIntLength(nMsgID) + header length + msg length,
		/// where msg's own length depends on its profiles and strings.
		/// </summary>
		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Sub Message Length
			ret += Serializer.GetMessageLength( ( IMessage ) header );
			// msg is sized through GetMessageLength rather than by calling its GetLength directly,
			// the same way Save and Load go through the Serializer for it.
			ret += Serializer.GetMessageLength( ( IMessage ) msg );

			return ret;
		}

		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Save Sub Message.
			Serializer.SaveMessage( stream, ( IMessage ) header );
			// Header comes first and msg second; Load reads them in that same order.
			Serializer.SaveMessage( stream, ( IMessage ) msg );
		}

		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nID != nMsgID )
					throw new XDRException( "AnsSendMsg.Load() - Invalid message identifier" );
			}

			//	Read Sub Message
			Serializer.LoadMessage( stream, ( IMessage ) header );
			// Only after the header has been read does the stream sit at the start of msg.
			Serializer.LoadMessage( stream, ( IMessage ) msg );
		}

		/// <summary>
		/// Setting this affects only whether this wrapper's own ID is written, not anything about
		/// header or msg.
		/// </summary>
		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	//---------------------------------------------------------
	//      AnsGetReceivedMsgs
	//---------------------------------------------------------
	public sealed class AnsGetReceivedMsgs : IMessage
	{
		//	Sub Message Member Variables.
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// Holds the received MsgInfo entries. Load empties it and rebuilds it from the stream, so
		/// references to earlier items no longer belong to this list afterward.
		/// </summary>
		public List< MsgInfo > msgList = new List< MsgInfo >();

		//	Message Member Variables.
		public const int nMsgID = 99801066;
		private bool bSubMessageFlag;

		//	Constructor
		public AnsGetReceivedMsgs()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return AnsGetReceivedMsgs.nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetReceivedMsgs";
		}

		/// <summary>
		/// Besides the optional ID and the header, the list costs four bytes for its count plus
		/// each item's message length. Example: with three MsgInfo items, nested use gives header +
		/// 4 + the three item lengths.
		/// </summary>
		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Sub Message Length
			ret += Serializer.GetMessageLength( ( IMessage ) header );
			// These four bytes are the list count that Save writes as a raw int32. They are
			// counted even when the list is empty.
			ret += 4;
			// The sum is taken over the list as it is now, so the list must not change between
			// GetLength and Save.
			foreach (IMessage msgList_item in msgList) {
				ret += Serializer.GetMessageLength (msgList_item);
			}

			return ret;
		}

		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Save Sub Message.
			Serializer.SaveMessage( stream, ( IMessage ) header );
			// The count goes out in network byte order through the same HostToNetworkOrder path as
			// the message ID, and Load reads it back with NetworkToHostOrder before any items.
			stream.Write( IPAddress.HostToNetworkOrder( msgList.Count ) );
			// Items are written in list order, so Load rebuilds the list in the same order.
			foreach (IMessage msgList_item in msgList) {
				Serializer.SaveMessage (stream, msgList_item);
			}
		}

		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nID != nMsgID )
					throw new XDRException( "AnsGetReceivedMsgs.Load() - Invalid message identifier" );
			}

			//	Read Sub Message
			Serializer.LoadMessage( stream, ( IMessage ) header );
			// Clearing first means a reused instance does not append new items to ones left over
			// from an earlier Load.
			this.msgList.Clear();
			// A zero or negative count leaves the list empty, because the loop below never runs. A
			// count larger than the items present makes the loop keep reading until a read fails.
			int nmsgList = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			for( int i = 0; i < nmsgList; ++ i) {
				// Each item is a fresh MsgInfo whose constructor sets its flag to false, so no
				// state carries over from earlier items or from an earlier Load.
				MsgInfo item = new MsgInfo ();
				Serializer.LoadMessage( stream, ( IMessage ) item );
				msgList.Add( item );
			}
		}

		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	//---------------------------------------------------------
	//      AnsGetNewMsg
	//---------------------------------------------------------
	public sealed class AnsGetNewMsg : IMessage
	{
		//	Message Member Variables.
		public int msgCount = 0;

		//	Sub Message Member Variables.
		public AnsHeader header = new AnsHeader();

		//	Message Member Variables.
		public const int nMsgID = 124241722;
		/// <summary>
		/// The flag gates the ID the same way as in the other classes here, while msgCount is
		/// carried as a plain integer after the header.
		/// </summary>
		private bool bSubMessageFlag;

		//	Constructor
		public AnsGetNewMsg()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return AnsGetNewMsg.nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetNewMsg";
		}

		/// <summary>
		/// Example for a top-level instance: GetIntLength(nMsgID) + header length +
		/// GetIntLength(msgCount). The header is counted before msgCount even though msgCount is
		/// declared first.
		/// </summary>
		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Field and Sub Message Length
			ret += Serializer.GetMessageLength( ( IMessage ) this.header );
			ret += Serializer.GetIntLength( this.msgCount );

			return ret;
		}

		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Write Field and Sub Message
			Serializer.SaveMessage( stream, ( IMessage ) this.header );
			// msgCount goes after the header, matching GetLength and Load; declaration order has
			// no effect on the wire.
			Serializer.SaveInt( stream, this.msgCount );
			
		}

		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nID != nMsgID )
					throw new XDRException( "AnsGetNewMsg.Load() - Invalid message identifier" );
			}

			//	Read Field and Sub Message
			Serializer.LoadMessage( stream, ( IMessage ) this.header );
			// This is read only after the header has consumed its bytes; reversing these two reads
			// would put header bytes into msgCount.
			this.msgCount = Serializer.LoadInt( stream );
		}

		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	//---------------------------------------------------------
	//      Mail
	//---------------------------------------------------------
	public sealed class Mail : IMessage
	{
		//	Message Member Variables.
		public long mailNo = 0;
		/// <summary>
		/// Mail keeps the same field kinds as MsgInfo but adds a second timestamp, so its string
		/// section holds four strings instead of three.
		/// </summary>
		public int senderAdminGameNo = 0;
		public int receiverAdminGameNo = 0;
		public int contentType = 0;
		public string content = null;
		public string sentTimestamp = null;
		public string receivedTimestamp = null;
		public string reserved = null;

		//	Sub Message Member Variables.
		public Profile sender = new Profile();
		public Profile receiver = new Profile();

		//	Message Member Variables.
		public const int nMsgID = 71272778;
		private bool bSubMessageFlag;

		//	Constructor
		public Mail()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return Mail.nMsgID;
		}

		public override string GetName()
		{
			return "Mail";
		}

		/// <summary>
		/// Counts mailNo, sender, senderAdminGameNo, receiver, receiverAdminGameNo, contentType,
		/// then content, sentTimestamp, receivedTimestamp and reserved, in that order.
		/// </summary>
		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Field and Sub Message Length
			ret += Serializer.GetLongLength( this.mailNo );
			ret += Serializer.GetMessageLength( ( IMessage ) this.sender );
			ret += Serializer.GetIntLength( this.senderAdminGameNo );
			ret += Serializer.GetMessageLength( ( IMessage ) this.receiver );
			ret += Serializer.GetIntLength( this.receiverAdminGameNo );
			ret += Serializer.GetIntLength( this.contentType );
			ret += Serializer.GetStringLength( this.content, "utf-8" );
			ret += Serializer.GetStringLength( this.sentTimestamp, "utf-8" );
			ret += Serializer.GetStringLength( this.receivedTimestamp, "utf-8" );
			ret += Serializer.GetStringLength( this.reserved, "utf-8" );

			return ret;
		}

		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Write Field and Sub Message
			Serializer.SaveLong( stream, this.mailNo );
			Serializer.SaveMessage( stream, ( IMessage ) this.sender );
			Serializer.SaveInt( stream, this.senderAdminGameNo );
			Serializer.SaveMessage( stream, ( IMessage ) this.receiver );
			Serializer.SaveInt( stream, this.receiverAdminGameNo );
			Serializer.SaveInt( stream, this.contentType );
			Serializer.SaveString( stream, this.content, "utf-8" );
			Serializer.SaveString( stream, this.sentTimestamp, "utf-8" );
			Serializer.SaveString( stream, this.receivedTimestamp, "utf-8" );
			Serializer.SaveString( stream, this.reserved, "utf-8" );
			
		}

		/// <summary>
		/// The ID check uses this class's own constant, so bytes saved by another message class
		/// with a different ID are rejected here before any field is touched.
		/// </summary>
		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nID != nMsgID )
					throw new XDRException( "Mail.Load() - Invalid message identifier" );
			}

			//	Read Field and Sub Message
			this.mailNo = Serializer.LoadLong( stream );
			// The sender profile is filled in place right after mailNo, the same position Save
			// gives it.
			Serializer.LoadMessage( stream, ( IMessage ) this.sender );
			this.senderAdminGameNo = Serializer.LoadInt( stream );
			Serializer.LoadMessage( stream, ( IMessage ) this.receiver );
			this.receiverAdminGameNo = Serializer.LoadInt( stream );
			this.contentType = Serializer.LoadInt( stream );
			this.content = Serializer.LoadString( stream, "utf-8" );
			this.sentTimestamp = Serializer.LoadString( stream, "utf-8" );
			// receivedTimestamp comes third among the strings and reserved last; both sides must
			// keep this order.
			this.receivedTimestamp = Serializer.LoadString( stream, "utf-8" );
			this.reserved = Serializer.LoadString( stream, "utf-8" );
		}

		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	//---------------------------------------------------------
	//      Mail2
	//---------------------------------------------------------
	public sealed class Mail2 : IMessage
	{
		//	Message Member Variables.
		public long mailNo = 0;
		public int senderAdminGameNo = 0;
		public int receiverAdminGameNo = 0;
		public int contentType = 0;
		public string content = null;
		public string sentTimestamp = null;
		public string receivedTimestamp = null;
		/// <summary>
		/// deletedTime and deleteReqAddress sit between receivedTimestamp and reserved on the wire.
		/// So the first nine fields line up with Mail, but the layouts part at the tenth.
		/// </summary>
		public string deletedTime = null;
		public string deleteReqAddress = null;
		public string reserved = null;

		//	Sub Message Member Variables.
		public Profile sender = new Profile();
		public Profile receiver = new Profile();

		//	Message Member Variables.
		public const int nMsgID = 193769066;
		private bool bSubMessageFlag;

		//	Constructor
		public Mail2()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return Mail2.nMsgID;
		}

		public override string GetName()
		{
			return "Mail2";
		}

		/// <summary>
		/// Same sum as Mail plus two more utf-8 strings. Example: for the same field values, a
		/// nested Mail2 is larger than a nested Mail by the encoded lengths of deletedTime and
		/// deleteReqAddress.
		/// </summary>
		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Field and Sub Message Length
			ret += Serializer.GetLongLength( this.mailNo );
			ret += Serializer.GetMessageLength( ( IMessage ) this.sender );
			ret += Serializer.GetIntLength( this.senderAdminGameNo );
			ret += Serializer.GetMessageLength( ( IMessage ) this.receiver );
			ret += Serializer.GetIntLength( this.receiverAdminGameNo );
			ret += Serializer.GetIntLength( this.contentType );
			ret += Serializer.GetStringLength( this.content, "utf-8" );
			ret += Serializer.GetStringLength( this.sentTimestamp, "utf-8" );
			ret += Serializer.GetStringLength( this.receivedTimestamp, "utf-8" );
			// The two extra strings are counted just before reserved, mirroring their place in
			// Save.
			ret += Serializer.GetStringLength( this.deletedTime, "utf-8" );
			ret += Serializer.GetStringLength( this.deleteReqAddress, "utf-8" );
			ret += Serializer.GetStringLength( this.reserved, "utf-8" );

			return ret;
		}

		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Write Field and Sub Message
			Serializer.SaveLong( stream, this.mailNo );
			Serializer.SaveMessage( stream, ( IMessage ) this.sender );
			Serializer.SaveInt( stream, this.senderAdminGameNo );
			Serializer.SaveMessage( stream, ( IMessage ) this.receiver );
			Serializer.SaveInt( stream, this.receiverAdminGameNo );
			Serializer.SaveInt( stream, this.contentType );
			Serializer.SaveString( stream, this.content, "utf-8" );
			Serializer.SaveString( stream, this.sentTimestamp, "utf-8" );
			Serializer.SaveString( stream, this.receivedTimestamp, "utf-8" );
			// Written after receivedTimestamp and before reserved. Load reads them in that same
			// slot.
			Serializer.SaveString( stream, this.deletedTime, "utf-8" );
			Serializer.SaveString( stream, this.deleteReqAddress, "utf-8" );
			Serializer.SaveString( stream, this.reserved, "utf-8" );
			
		}

		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// With the ID present, this check keeps a Mail byte stream from being read as
				// Mail2, since the two classes use different constants.
				if( nID != nMsgID )
					throw new XDRException( "Mail2.Load() - Invalid message identifier" );
			}

			//	Read Field and Sub Message
			this.mailNo = Serializer.LoadLong( stream );
			Serializer.LoadMessage( stream, ( IMessage ) this.sender );
			this.senderAdminGameNo = Serializer.LoadInt( stream );
			Serializer.LoadMessage( stream, ( IMessage ) this.receiver );
			this.receiverAdminGameNo = Serializer.LoadInt( stream );
			this.contentType = Serializer.LoadInt( stream );
			this.content = Serializer.LoadString( stream, "utf-8" );
			this.sentTimestamp = Serializer.LoadString( stream, "utf-8" );
			this.receivedTimestamp = Serializer.LoadString( stream, "utf-8" );
			// Reading these here assumes the writer was a Mail2 and not a Mail; nested data
			// carries no ID to tell them apart.
			this.deletedTime = Serializer.LoadString( stream, "utf-8" );
			this.deleteReqAddress = Serializer.LoadString( stream, "utf-8" );
			this.reserved = Serializer.LoadString( stream, "utf-8" );
		}

		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	//---------------------------------------------------------
	//      AnsSendGameMail
	//---------------------------------------------------------
	public sealed class AnsSendGameMail : IMessage
	{
		//	Sub Message Member Variables.
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// The nested Mail follows the header and is filled in place by Load, like msg in
		/// AnsSendMsg.
		/// </summary>
		public Mail mail = new Mail();

		//	Message Member Variables.
		public const int nMsgID = 153024474;
		private bool bSubMessageFlag;

		//	Constructor
		public AnsSendGameMail()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return AnsSendGameMail.nMsgID;
		}

		public override string GetName()
		{
			return "AnsSendGameMail";
		}

		/// <summary>
		/// Example for a top-level instance: GetIntLength(nMsgID) + header length + mail length.
		/// </summary>
		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Sub Message Length
			ret += Serializer.GetMessageLength( ( IMessage ) header );
			ret += Serializer.GetMessageLength( ( IMessage ) mail );

			return ret;
		}

		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Save Sub Message.
			Serializer.SaveMessage( stream, ( IMessage ) header );
			// Mail is written after the header, the only order Load accepts.
			Serializer.SaveMessage( stream, ( IMessage ) mail );
		}

		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nID != nMsgID )
					throw new XDRException( "AnsSendGameMail.Load() - Invalid message identifier" );
			}

			//	Read Sub Message
			Serializer.LoadMessage( stream, ( IMessage ) header );
			// The Mail instance is reused, so its sender and receiver profiles are also loaded in
			// place.
			Serializer.LoadMessage( stream, ( IMessage ) mail );
		}

		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	//---------------------------------------------------------
	//      AnsSendGameMails
	//---------------------------------------------------------
	public sealed class AnsSendGameMails : IMessage
	{
		//	Sub Message Member Variables.
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// The list holds plain long values, not messages, so each item is sized and written with
		/// the long helpers instead of the message helpers.
		/// </summary>
		public List< long > deletedMemberNoList = new List< long >();

		//	Message Member Variables.
		public const int nMsgID = 38967722;
		private bool bSubMessageFlag;

		//	Constructor
		public AnsSendGameMails()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return AnsSendGameMails.nMsgID;
		}

		public override string GetName()
		{
			return "AnsSendGameMails";
		}

		/// <summary>
		/// Example with two numbers in the list at top level: GetIntLength(nMsgID) + header length
		/// + 4 + two GetLongLength results.
		/// </summary>
		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Sub Message Length
			ret += Serializer.GetMessageLength( ( IMessage ) header );
			// These four bytes account for the count that Save writes before the numbers.
			ret += 4;
			foreach (long deletedMemberNoList_item in deletedMemberNoList) {
				ret += Serializer.GetLongLength (deletedMemberNoList_item);
			}

			return ret;
		}

		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Save Sub Message.
			Serializer.SaveMessage( stream, ( IMessage ) header );
			// The count is written from the list's current Count, so it and the numbers that
			// follow always agree within one Save call.
			stream.Write( IPAddress.HostToNetworkOrder( deletedMemberNoList.Count ) );
			foreach (long deletedMemberNoList_item in deletedMemberNoList) {
				Serializer.SaveLong (stream, deletedMemberNoList_item);
			}
		}

		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nID != nMsgID )
					throw new XDRException( "AnsSendGameMails.Load() - Invalid message identifier" );
			}

			//	Read Sub Message
			Serializer.LoadMessage( stream, ( IMessage ) header );
			this.deletedMemberNoList.Clear();
			// A zero or negative value yields an empty list. Each counted entry needs one
			// LoadLong, so a count larger than the data runs the stream out partway.
			int ndeletedMemberNoList = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			for( int i = 0; i < ndeletedMemberNoList; ++ i) {
				// Numbers are appended in stream order, so the list keeps the order in which Save
				// wrote them.
				long item = Serializer.LoadLong( stream );
				deletedMemberNoList.Add( item );
			}
		}

		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	//---------------------------------------------------------
	//      AnsModifyGameMail
	//---------------------------------------------------------
	public sealed class AnsModifyGameMail : IMessage
	{
		//	Sub Message Member Variables.
		public AnsHeader header = new AnsHeader();

		//	Message Member Variables.
		public const int nMsgID = 139012922;
		/// <summary>
		/// This class carries only the header, so its layout matches AnsSendPacket except for the
		/// ID value that Load checks.
		/// </summary>
		private bool bSubMessageFlag;

		//	Constructor
		public AnsModifyGameMail()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return AnsModifyGameMail.nMsgID;
		}

		public override string GetName()
		{
			return "AnsModifyGameMail";
		}

		/// <summary>
		/// With the flag false this is GetIntLength(nMsgID) plus the header length; with it true,
		/// the header length alone.
		/// </summary>
		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Sub Message Length
			ret += Serializer.GetMessageLength( ( IMessage ) header );

			return ret;
		}

		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Save Sub Message.
			Serializer.SaveMessage( stream, ( IMessage ) header );
		}

		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// The ID is the only thing that tells these bytes apart from the other header-only
				// classes here, so a mismatch is rejected before the header is read.
				if( nID != nMsgID )
					throw new XDRException( "AnsModifyGameMail.Load() - Invalid message identifier" );
			}

			//	Read Sub Message
			Serializer.LoadMessage( stream, ( IMessage ) header );
		}

		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	//---------------------------------------------------------
	//      AnsModifyGameMail2
	//---------------------------------------------------------
	public sealed class AnsModifyGameMail2 : IMessage
	{
		//	Sub Message Member Variables.
		public AnsHeader header = new AnsHeader();

		//	Message Member Variables.
		public const int nMsgID = 31562330;
		/// <summary>
		/// Header-only like AnsModifyGameMail, but with its own ID constant; nested instances of
		/// the two classes produce the same bytes for the same header.
		/// </summary>
		private bool bSubMessageFlag;

		//	Constructor
		public AnsModifyGameMail2()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return AnsModifyGameMail2.nMsgID;
		}

		public override string GetName()
		{
			return "AnsModifyGameMail2";
		}

		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Sub Message Length
			ret += Serializer.GetMessageLength( ( IMessage ) header );

			return ret;
		}

		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Save Sub Message.
			Serializer.SaveMessage( stream, ( IMessage ) header );
		}

		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// A top-level AnsModifyGameMail stream fails here because its leading ID differs
				// from this class's constant.
				if( nID != nMsgID )
					throw new XDRException( "AnsModifyGameMail2.Load() - Invalid message identifier" );
			}

			//	Read Sub Message
			Serializer.LoadMessage( stream, ( IMessage ) header );
		}

		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	//---------------------------------------------------------
	//      AnsModifyGameMailReceivedTime
	//---------------------------------------------------------
	public sealed class AnsModifyGameMailReceivedTime : IMessage
	{
		//	Sub Message Member Variables.
		public AnsHeader header = new AnsHeader();

		//	Message Member Variables.
		public const int nMsgID = 80709434;
		/// <summary>
		/// Another header-only class; only its ID constant and its name separate its top-level
		/// encoding from the other header-only classes.
		/// </summary>
		private bool bSubMessageFlag;

		//	Constructor
		public AnsModifyGameMailReceivedTime()
		{
			//	Member Variable Initialization.
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return AnsModifyGameMailReceivedTime.nMsgID;
		}

		public override string GetName()
		{
			return "AnsModifyGameMailReceivedTime";
		}

		/// <summary>
		/// Sized like the other header-only classes: the optional ID plus the header.
		/// </summary>
		public override int GetLength()
		{
			int ret = 0;

			//	ID Field Length			
			if( false == bSubMessageFlag ) {
				ret += Serializer.GetIntLength( nMsgID );
			}

			//	Sub Message Length
			ret += Serializer.GetMessageLength( ( IMessage ) header );

			return ret;
		}

		public override void Save( BinaryWriter stream )
		{
			//	Write Message ID
			if( false == bSubMessageFlag ) {
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//	Save Sub Message.
			Serializer.SaveMessage( stream, ( IMessage ) header );
		}

		public override void Load( BinaryReader stream )
		{
			//	Read Message ID If nessasary
			if( false == bSubMessageFlag ) {
				int nID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// Checks the leading ID against this class's own constant. A mismatch throws
				// before the header is read, with the stream four bytes further on.
				if( nID != nMsgID )
					throw new XDRException( "AnsModifyGameMailReceivedTime.Load() - Invalid message identifier" );
			}

			//	Read Sub Message
			Serializer.LoadMessage( stream, ( IMessage ) header );
		}

		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		/// <summary>
		/// Reports the flag last set, or false for a fresh instance, since the constructor sets it
		/// to false.
		/// </summary>
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

}
