/*
 * Request messages that write themselves to a BinaryWriter and read themselves back from a
 * BinaryReader in a fixed field order. Each class follows one pattern: an optional 4-byte
 * big-endian message ID, then the nested header through Serializer, then its scalar fields in
 * declaration order. Lists go out as a raw 4-byte big-endian count followed by the elements.
 * GetLength adds up a length for each part Save writes, in the same order, and Load reads those
 * parts back in that order. The private sub-message flag is false after construction; when set,
 * GetLength, Save and Load all skip the ID prefix.
 */
using System;
using System.IO;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3 {
	/// <summary>
	/// Wire layout: [ID when standalone][header][gameNo Int32][memberNo Int64][opponent Int64].
	/// There are no tags or separators, so position alone tells a reader which field it is reading.
	/// </summary>
	public 	sealed	class	ReqSetGameFollower  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// Save writes this value as the first 4 bytes when the message is standalone, and Load
		/// rejects a stream whose first 4 bytes differ. GetID repeats the same literal, so the two
		/// must be changed together.
		/// </summary>
		public const int nMsgID = 125447882;

		/// <summary>
		/// The header is created up front so that GetLength and Save of a freshly built message
		/// have an instance to work on. Load passes this same instance to Serializer.LoadMessage.
		/// </summary>
		public	ReqHeader	header = new ReqHeader();
		/// <summary>
		/// Int32 fields go through the Serializer Int helpers and Int64 fields through the Long
		/// helpers, so changing a field's type means changing its helper in GetLength, Save and
		/// Load together.
		/// </summary>
		public	Int32	gameNo;
		public	Int64	memberNo;
		public	Int64	opponent;

		public ReqSetGameFollower() {
			// A new message starts as standalone, so its ID is counted, written and checked unless
			// SetSubMessageFlag(true) is called first.
			bSubMessageFlag			=	false;
		}

		/// <summary>
		/// Returns a literal rather than nMsgID; it matches the constant above, and keeping them
		/// equal keeps GetID consistent with the ID that Save writes.
		/// </summary>
		override public	int	GetID() {
			return 125447882;
		}

		/// <summary>
		/// The name is a literal string, so renaming the class does not change what GetName
		/// reports.
		/// </summary>
		override public string GetName() {
			return "ReqSetGameFollower";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			// The total starts at zero and grows by one term for each part Save writes.
			int	nMessageLength	= 0 ;

			// This uses the same condition as Save, so the ID's length is counted only when Save
			// actually writes the ID.
			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqSetGameFollower.nMsgID);
			}

			// The header's size comes from Serializer, so this total follows whatever the header
			// contains.
			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			// The terms follow Save's field order. A field added to Save but not here would make
			// the reported length too short.
			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);
			nMessageLength	+=	Serializer.GetLongLength(this.opponent);

			return	nMessageLength;
		}


		/// <summary>
		/// The field order here is the wire format. Load must read in exactly this order, because a
		/// swapped pair of fields of the same type would load without error but with their values
		/// exchanged.
		/// </summary>
		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				// BinaryWriter.Write(int) emits little-endian bytes, and HostToNetworkOrder swaps
				// them on a little-endian host, so the ID goes out big-endian. For example, a
				// value of 1 becomes the bytes 00 00 00 01.
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqSetGameFollower.nMsgID) );
			}


			// The header always comes right after the optional ID and before any field of this
			// class.
			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			Serializer.SaveLong( stream, this.memberNo);
			Serializer.SaveLong( stream, this.opponent);
		}


		/// <summary>
		/// Load fills this instance in place. Fields read before an exception keep their new
		/// values, and fields after that point keep their old ones.
		/// </summary>
		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				// Reads the same 4 bytes Save wrote and undoes the byte swap, so 00 00 00 01
				// becomes 1 again.
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// On a mismatch, Load throws before touching the header or any field. The reader
				// has already consumed the 4 ID bytes at that point.
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqSetGameFollower.nMsgID) {
					throw new RENRELIA.XDR.XDRException("ReqSetGameFollower.Load() - Invalid message identifier");
				}
			}


			// The header is read into the existing object, mirroring Save, which writes it at the
			// same position.
			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			this.memberNo		=	Serializer.LoadLong( stream);
			this.opponent		=	Serializer.LoadLong( stream);
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// The flag changes the byte layout of the next GetLength, Save and Load calls. Writer
			// and reader must use the same setting, or the reader either takes 4 header bytes as
			// the ID or leaves the ID in place as header data, shifting every later field.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		/// <summary>
		/// This is the only state the class keeps besides its public fields. It is never
		/// serialized, so a loaded message keeps whatever flag the caller set before Load.
		/// </summary>
		private	bool	bSubMessageFlag;
	};


	/// <summary>
	/// Wire layout: [ID][header][gameNo][memberNo][count Int32][count × Int64]. This is the list
	/// form of ReqSetGameFollower with the single opponent replaced by opponentList.
	/// </summary>
	public 	sealed	class	ReqSetGameFollowers  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// Checked by Load and written by Save exactly as in ReqSetGameFollower. GetID repeats this
		/// literal.
		/// </summary>
		public const int nMsgID = 168252586;

		public	ReqHeader	header = new ReqHeader();
		public	Int32	gameNo;
		public	Int64	memberNo;
		/// <summary>
		/// The list is created up front because GetLength and Save enumerate it with foreach, which
		/// throws NullReferenceException if the field is set to null.
		/// </summary>
		public List<Int64>	opponentList = new List<Int64>();

		/// <summary>
		/// Starts standalone, so the ID prefix is included until SetSubMessageFlag(true) is called.
		/// </summary>
		public ReqSetGameFollowers() {
			bSubMessageFlag			=	false;
		}

		override public	int	GetID() {
			return 168252586;
		}

		override public string GetName() {
			return "ReqSetGameFollowers";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			// Sums the same parts Save writes, in the same order.
			int	nMessageLength	= 0 ;

			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqSetGameFollowers.nMsgID);
			}

			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);
			// The 4 bytes match the Int32 count that Save writes with BinaryWriter directly rather
			// than through Serializer. An empty list still contributes these 4 bytes.
			nMessageLength	+= 4; // for Count

			// One long length per element. With 3 opponents, the total is the count's 4 plus three
			// long lengths.
			foreach( Int64 item in this.opponentList  ) {
				nMessageLength	+=	Serializer.GetLongLength( item ); 
			}

			return	nMessageLength;
		}


		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				// The same big-endian ID prefix as the single-opponent form.
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqSetGameFollowers.nMsgID) );
			}


			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			Serializer.SaveLong( stream, this.memberNo);
			// The count goes out as 4 big-endian bytes before the elements, so a count of 3 is
			// written as 00 00 00 03. Load needs it first to know how many longs follow.
			stream.Write( System.Net.IPAddress.HostToNetworkOrder(opponentList.Count )); 

			// Elements are written in list order, and Load appends them in the order read, so the
			// order survives a round trip.
			foreach( Int64 item in this.opponentList  ) {
				Serializer.SaveLong( stream, item ); 
			}
		}


		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				// The ID check comes before any other read, as in every class here.
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqSetGameFollowers.nMsgID) {
					throw new RENRELIA.XDR.XDRException("ReqSetGameFollowers.Load() - Invalid message identifier");
				}
			}


			// Header, gameNo and memberNo are read in Save's order, before the list.
			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			this.memberNo		=	Serializer.LoadLong( stream);
			// Clearing first means that loading into a reused instance replaces the old opponents
			// instead of appending to them.
			this.opponentList.Clear();
			// The count is read raw and byte-swapped to match how Save wrote it. A zero or
			// negative value leaves the list empty because the loop body never runs.
			int nSize = System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			// After a successful Load, the loop has read exactly nSize longs, so
			// opponentList.Count equals nSize.
			for(int i = 0 ; i < nSize ; ++i ) {
				Int64 item	= Serializer.LoadLong( stream); 
				this.opponentList.Add( item );
			}
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// Sets whether the ID prefix is used, exactly as in the other classes.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		private	bool	bSubMessageFlag;
	};


	/// <summary>
	/// Has the same field layout as ReqSetGameFollower; only the ID and the name differ. A
	/// standalone reader can tell the two apart only by the 4-byte prefix, and with the sub-message
	/// flag set their bytes are identical.
	/// </summary>
	public 	sealed	class	ReqDismissGameFollower  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// Load compares this value against the stream's first 4 bytes, and GetID repeats the same
		/// literal.
		/// </summary>
		public const int nMsgID = 254646138;

		public	ReqHeader	header = new ReqHeader();
		public	Int32	gameNo;
		public	Int64	memberNo;
		/// <summary>
		/// The one opponent, written last as an Int64.
		/// </summary>
		public	Int64	opponent;

		public ReqDismissGameFollower() {
			bSubMessageFlag			=	false;
		}

		override public	int	GetID() {
			return 254646138;
		}

		override public string GetName() {
			return "ReqDismissGameFollower";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			// Adds an ID term, then the header, then three field terms, in Save's order.
			int	nMessageLength	= 0 ;

			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqDismissGameFollower.nMsgID);
			}

			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);
			// The opponent's term comes last because Save writes the opponent last.
			nMessageLength	+=	Serializer.GetLongLength(this.opponent);

			return	nMessageLength;
		}


		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				// The big-endian ID prefix, written only when standalone.
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqDismissGameFollower.nMsgID) );
			}


			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			Serializer.SaveLong( stream, this.memberNo);
			// The last write. Nothing follows the opponent, so the message ends here.
			Serializer.SaveLong( stream, this.opponent);
		}


		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqDismissGameFollower.nMsgID) {
					// A stream holding a ReqSetGameFollower fails here, because the layouts differ
					// only in this ID.
					throw new RENRELIA.XDR.XDRException("ReqDismissGameFollower.Load() - Invalid message identifier");
				}
			}


			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			this.memberNo		=	Serializer.LoadLong( stream);
			// Read last to mirror Save.
			this.opponent		=	Serializer.LoadLong( stream);
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// Changes layout on both ends, so both sides must agree.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		private	bool	bSubMessageFlag;
	};


	/// <summary>
	/// The list form of ReqDismissGameFollower, with the same layout as ReqSetGameFollowers. The
	/// two are distinguished only by the ID prefix.
	/// </summary>
	public 	sealed	class	ReqDismissGameFollowers  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// GetID repeats this literal, so both must change together.
		/// </summary>
		public const int nMsgID = 28893322;

		public	ReqHeader	header = new ReqHeader();
		public	Int32	gameNo;
		public	Int64	memberNo;
		/// <summary>
		/// The list is created up front because foreach in GetLength and Save throws
		/// NullReferenceException on null.
		/// </summary>
		public List<Int64>	opponentList = new List<Int64>();

		public ReqDismissGameFollowers() {
			bSubMessageFlag			=	false;
		}

		override public	int	GetID() {
			return 28893322;
		}

		override public string GetName() {
			return "ReqDismissGameFollowers";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			int	nMessageLength	= 0 ;

			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqDismissGameFollowers.nMsgID);
			}

			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);
			// 4 bytes for the raw Int32 count that Save writes directly, present even when the
			// list is empty.
			nMessageLength	+= 4; // for Count

			foreach( Int64 item in this.opponentList  ) {
				// Adds one long length per opponent.
				nMessageLength	+=	Serializer.GetLongLength( item ); 
			}

			return	nMessageLength;
		}


		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqDismissGameFollowers.nMsgID) );
			}


			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			Serializer.SaveLong( stream, this.memberNo);
			// The count goes out big-endian before the elements, so Load knows how many longs to
			// read.
			stream.Write( System.Net.IPAddress.HostToNetworkOrder(opponentList.Count )); 

			foreach( Int64 item in this.opponentList  ) {
				// Elements are written in list order.
				Serializer.SaveLong( stream, item ); 
			}
		}


		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqDismissGameFollowers.nMsgID) {
					throw new RENRELIA.XDR.XDRException("ReqDismissGameFollowers.Load() - Invalid message identifier");
				}
			}


			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			this.memberNo		=	Serializer.LoadLong( stream);
			// Clearing first makes Load replace any opponents left from earlier use of this
			// instance.
			this.opponentList.Clear();
			// A zero or negative count yields an empty list.
			int nSize = System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			for(int i = 0 ; i < nSize ; ++i ) {
				Int64 item	= Serializer.LoadLong( stream); 
				// Each element is appended in read order, preserving Save's ordering.
				this.opponentList.Add( item );
			}
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// Changes the layout of all three serialization calls.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		private	bool	bSubMessageFlag;
	};


	/// <summary>
	/// Wire layout: [ID][header][gameNo][memberNo]. There is no opponent or list, so this is the
	/// smallest layout in this group.
	/// </summary>
	public 	sealed	class	ReqGetGameFollowersCount  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// Load checks this value and GetID returns the same literal.
		/// </summary>
		public const int nMsgID = 212758362;

		public	ReqHeader	header = new ReqHeader();
		public	Int32	gameNo;
		/// <summary>
		/// The last field on the wire.
		/// </summary>
		public	Int64	memberNo;

		public ReqGetGameFollowersCount() {
			bSubMessageFlag			=	false;
		}

		override public	int	GetID() {
			return 212758362;
		}

		override public string GetName() {
			return "ReqGetGameFollowersCount";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			// Adds an ID term, then the header, then two field terms.
			int	nMessageLength	= 0 ;

			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqGetGameFollowersCount.nMsgID);
			}

			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			// memberNo is the final term because Save writes nothing after it.
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);

			return	nMessageLength;
		}


		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				// The big-endian ID prefix, written only when standalone.
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqGetGameFollowersCount.nMsgID) );
			}


			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			// The final write. Anything added after it must also be added to GetLength and Load.
			Serializer.SaveLong( stream, this.memberNo);
		}


		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqGetGameFollowersCount.nMsgID) {
					// A mismatched ID throws before the header is read.
					throw new RENRELIA.XDR.XDRException("ReqGetGameFollowersCount.Load() - Invalid message identifier");
				}
			}


			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			// Mirrors Save's final write.
			this.memberNo		=	Serializer.LoadLong( stream);
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// Changes the layout, as in the other classes.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		private	bool	bSubMessageFlag;
	};


	/// <summary>
	/// Wire layout: [ID][header][gameNo][memberNo][offset][count][setProfile].
	/// </summary>
	public 	sealed	class	ReqGetGameFollowers  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// Compared by Load and returned as a literal by GetID.
		/// </summary>
		public const int nMsgID = 177042666;

		public	ReqHeader	header = new ReqHeader();
		public	Int32	gameNo;
		public	Int64	memberNo;
		/// <summary>
		/// offset and count are sent exactly as set. This class does no range checking, so negative
		/// values reach the stream unchanged.
		/// </summary>
		public	Int32	offset;
		public	Int32	count;
		/// <summary>
		/// Goes through the Serializer Boolean helpers, so its width on the wire is whatever
		/// GetBooleanLength reports.
		/// </summary>
		public	Boolean	setProfile;

		public ReqGetGameFollowers() {
			bSubMessageFlag			=	false;
		}

		override public	int	GetID() {
			return 177042666;
		}

		override public string GetName() {
			return "ReqGetGameFollowers";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			// Adds an ID term, the header, then five field terms in Save's order.
			int	nMessageLength	= 0 ;

			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqGetGameFollowers.nMsgID);
			}

			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);
			// offset comes before count here, in Save and in Load. Since both are Int32, reversing
			// them in only one place would not fail but would swap their values.
			nMessageLength	+=	Serializer.GetIntLength(this.offset);
			nMessageLength	+=	Serializer.GetIntLength(this.count);
			// The Boolean's length term is last, matching its position in Save.
			nMessageLength	+=	Serializer.GetBooleanLength(this.setProfile);

			return	nMessageLength;
		}


		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				// The big-endian ID prefix, written only when standalone.
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqGetGameFollowers.nMsgID) );
			}


			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			Serializer.SaveLong( stream, this.memberNo);
			// offset is written before count. Load depends on that order because the two are
			// indistinguishable on the wire.
			Serializer.SaveInt( stream, this.offset);
			Serializer.SaveInt( stream, this.count);
			// setProfile is written last.
			Serializer.SaveBoolean( stream, this.setProfile);
		}


		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqGetGameFollowers.nMsgID) {
					// A mismatched ID throws before any field is read.
					throw new RENRELIA.XDR.XDRException("ReqGetGameFollowers.Load() - Invalid message identifier");
				}
			}


			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			this.memberNo		=	Serializer.LoadLong( stream);
			// Read in Save's order: offset, then count, then setProfile.
			this.offset		=	Serializer.LoadInt( stream);
			this.count		=	Serializer.LoadInt( stream);
			this.setProfile		=	Serializer.LoadBoolean( stream);
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// Changes the layout, as in the other classes.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		private	bool	bSubMessageFlag;
	};


	/// <summary>
	/// Same layout as ReqGetGameFollowersCount: the header, gameNo and memberNo. The ID prefix
	/// alone distinguishes the two.
	/// </summary>
	public 	sealed	class	ReqGetGameFolloweesCount  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// GetID returns the same literal.
		/// </summary>
		public const int nMsgID = 258417786;

		public	ReqHeader	header = new ReqHeader();
		public	Int32	gameNo;
		public	Int64	memberNo;

		public ReqGetGameFolloweesCount() {
			bSubMessageFlag			=	false;
		}

		override public	int	GetID() {
			return 258417786;
		}

		override public string GetName() {
			return "ReqGetGameFolloweesCount";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			// Adds an ID term, the header, then two field terms.
			int	nMessageLength	= 0 ;

			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqGetGameFolloweesCount.nMsgID);
			}

			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);

			return	nMessageLength;
		}


		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				// The big-endian ID prefix, written only when standalone.
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqGetGameFolloweesCount.nMsgID) );
			}


			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			// The final write. Nothing follows memberNo.
			Serializer.SaveLong( stream, this.memberNo);
		}


		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqGetGameFolloweesCount.nMsgID) {
					// The only check separating this message from ReqGetGameFollowersCount when
					// both are standalone.
					throw new RENRELIA.XDR.XDRException("ReqGetGameFolloweesCount.Load() - Invalid message identifier");
				}
			}


			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			// Mirrors Save's final write.
			this.memberNo		=	Serializer.LoadLong( stream);
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// Changes the layout, as in the other classes.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		private	bool	bSubMessageFlag;
	};


	/// <summary>
	/// Same layout as ReqGetGameFollowers, including the paging pair and setProfile. Only the ID
	/// and the name differ.
	/// </summary>
	public 	sealed	class	ReqGetGameFollowees  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// Compared by Load and repeated by GetID.
		/// </summary>
		public const int nMsgID = 182295018;

		public	ReqHeader	header = new ReqHeader();
		public	Int32	gameNo;
		public	Int64	memberNo;
		/// <summary>
		/// Passed through unchecked, like the paging fields of ReqGetGameFollowers.
		/// </summary>
		public	Int32	offset;
		public	Int32	count;
		public	Boolean	setProfile;

		public ReqGetGameFollowees() {
			bSubMessageFlag			=	false;
		}

		override public	int	GetID() {
			return 182295018;
		}

		override public string GetName() {
			return "ReqGetGameFollowees";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			// Sums the same seven parts Save writes.
			int	nMessageLength	= 0 ;

			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqGetGameFollowees.nMsgID);
			}

			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);
			// Keeping offset before count here must match Save and Load, since both are Int32.
			nMessageLength	+=	Serializer.GetIntLength(this.offset);
			nMessageLength	+=	Serializer.GetIntLength(this.count);
			nMessageLength	+=	Serializer.GetBooleanLength(this.setProfile);

			return	nMessageLength;
		}


		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				// The big-endian ID prefix, written only when standalone.
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqGetGameFollowees.nMsgID) );
			}


			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			Serializer.SaveLong( stream, this.memberNo);
			// offset is written before count.
			Serializer.SaveInt( stream, this.offset);
			Serializer.SaveInt( stream, this.count);
			Serializer.SaveBoolean( stream, this.setProfile);
		}


		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqGetGameFollowees.nMsgID) {
					// A mismatched ID throws before the header is read.
					throw new RENRELIA.XDR.XDRException("ReqGetGameFollowees.Load() - Invalid message identifier");
				}
			}


			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			this.memberNo		=	Serializer.LoadLong( stream);
			// Read in Save's order.
			this.offset		=	Serializer.LoadInt( stream);
			this.count		=	Serializer.LoadInt( stream);
			this.setProfile		=	Serializer.LoadBoolean( stream);
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// Changes the layout, as in the other classes.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		private	bool	bSubMessageFlag;
	};


	/// <summary>
	/// Wire layout: [ID][header][gameNo][memberNo][count Int32][count × string]. This is the only
	/// list of strings in this group.
	/// </summary>
	public 	sealed	class	ReqGetGameMateRelationsCount  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// Load checks this value and GetID repeats it.
		/// </summary>
		public const int nMsgID = 47746938;

		public	ReqHeader	header = new ReqHeader();
		public	Int32	gameNo;
		public	Int64	memberNo;
		/// <summary>
		/// Created up front, because GetLength and Save enumerate it with foreach and would throw
		/// NullReferenceException on null.
		/// </summary>
		public	List<String>	relationCodeList = new List<String>();

		public ReqGetGameMateRelationsCount() {
			bSubMessageFlag			=	false;
		}

		override public	int	GetID() {
			return 47746938;
		}

		override public string GetName() {
			return "ReqGetGameMateRelationsCount";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			// Sums the same parts Save writes.
			int	nMessageLength	= 0 ;

			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqGetGameMateRelationsCount.nMsgID);
			}

			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);
			// The raw Int32 count Save writes, 4 bytes even when the list holds no codes.
			nMessageLength	+= 4; // for Count

			foreach( string item in this.relationCodeList  ) {
				// Each string's length is computed with the same "utf-8" encoding name that Save
				// and Load use. Changing the encoding in one of these three places only would make
				// them disagree.
				nMessageLength	+=	Serializer.GetStringLength( item, "utf-8" ); 
			}

			return	nMessageLength;
		}


		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				// The big-endian ID prefix, written only when standalone.
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqGetGameMateRelationsCount.nMsgID) );
			}


			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			Serializer.SaveLong( stream, this.memberNo);
			// The count goes out as 4 big-endian bytes before the strings, so two codes give 00 00
			// 00 02.
			stream.Write( System.Net.IPAddress.HostToNetworkOrder(relationCodeList.Count )); 

			foreach( string item in this.relationCodeList  ) {
				// Strings are written in list order, and each is laid out by
				// Serializer.SaveString.
				Serializer.SaveString( stream, item, "utf-8" ); 
			}
		}


		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqGetGameMateRelationsCount.nMsgID) {
					// A mismatched ID throws before any field is read.
					throw new RENRELIA.XDR.XDRException("ReqGetGameMateRelationsCount.Load() - Invalid message identifier");
				}
			}


			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			this.memberNo		=	Serializer.LoadLong( stream);
			// Clearing first makes Load replace codes left from earlier use rather than append to
			// them.
			this.relationCodeList.Clear();
			// A zero or negative count leaves the list empty.
			int nSize = System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			for(int i = 0 ; i < nSize ; ++i ) {
				// Each string is decoded with the encoding Save used and appended in read order.
				string item	= Serializer.LoadString( stream, "utf-8"); 
				this.relationCodeList.Add( item );
			}
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// Changes the layout, as in the other classes.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		private	bool	bSubMessageFlag;
	};


	// SetSocialPoint
	public 	sealed	class	ReqSetSocialPoint  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// Wire layout: [ID][header][gameNo][memberNo][opponent][socialPoint]. The ID is checked by
		/// Load and repeated as a literal in GetID.
		/// </summary>
		public const int nMsgID = 212278442;

		public	ReqHeader	header = new ReqHeader();
		public	Int32	gameNo;
		public	Int64	memberNo;
		public	Int64	opponent;
		/// <summary>
		/// An Int32 written last. Any value, including a negative one, is sent unchanged.
		/// </summary>
		public	Int32	socialPoint;

		public ReqSetSocialPoint() {
			bSubMessageFlag			=	false;
		}

		override public	int	GetID() {
			return 212278442;
		}

		override public string GetName() {
			return "ReqSetSocialPoint";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			// Adds an ID term, the header, then four field terms in Save's order.
			int	nMessageLength	= 0 ;

			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqSetSocialPoint.nMsgID);
			}

			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);
			nMessageLength	+=	Serializer.GetLongLength(this.opponent);
			// socialPoint is the final term, matching its position in Save.
			nMessageLength	+=	Serializer.GetIntLength(this.socialPoint);

			return	nMessageLength;
		}


		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				// The big-endian ID prefix, written only when standalone.
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqSetSocialPoint.nMsgID) );
			}


			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			Serializer.SaveLong( stream, this.memberNo);
			Serializer.SaveLong( stream, this.opponent);
			// The final write.
			Serializer.SaveInt( stream, this.socialPoint);
		}


		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqSetSocialPoint.nMsgID) {
					// A mismatched ID throws before the header is read.
					throw new RENRELIA.XDR.XDRException("ReqSetSocialPoint.Load() - Invalid message identifier");
				}
			}


			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			this.memberNo		=	Serializer.LoadLong( stream);
			this.opponent		=	Serializer.LoadLong( stream);
			// Mirrors Save's final write.
			this.socialPoint		=	Serializer.LoadInt( stream);
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// Changes the layout, as in the other classes.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		private	bool	bSubMessageFlag;
	};


	// AddSocialPoint
	public 	sealed	class	ReqAddSocialPoint  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// Same layout as ReqSetSocialPoint, field for field. The two differ only in this ID, which
		/// Load checks and GetID repeats.
		/// </summary>
		public const int nMsgID = 184917242;

		public	ReqHeader	header = new ReqHeader();
		public	Int32	gameNo;
		public	Int64	memberNo;
		public	Int64	opponent;
		/// <summary>
		/// Sent unchanged, including negative values, as the last field.
		/// </summary>
		public	Int32	socialPoint;

		public ReqAddSocialPoint() {
			bSubMessageFlag			=	false;
		}

		override public	int	GetID() {
			return 184917242;
		}

		override public string GetName() {
			return "ReqAddSocialPoint";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			// Sums the same parts as ReqSetSocialPoint's GetLength.
			int	nMessageLength	= 0 ;

			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqAddSocialPoint.nMsgID);
			}

			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);
			nMessageLength	+=	Serializer.GetLongLength(this.opponent);
			nMessageLength	+=	Serializer.GetIntLength(this.socialPoint);

			return	nMessageLength;
		}


		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				// The big-endian ID prefix, written only when standalone.
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqAddSocialPoint.nMsgID) );
			}


			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			Serializer.SaveLong( stream, this.memberNo);
			Serializer.SaveLong( stream, this.opponent);
			// The final write.
			Serializer.SaveInt( stream, this.socialPoint);
		}


		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqAddSocialPoint.nMsgID) {
					// A ReqSetSocialPoint stream fails here, since only the ID differs.
					throw new RENRELIA.XDR.XDRException("ReqAddSocialPoint.Load() - Invalid message identifier");
				}
			}


			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			this.memberNo		=	Serializer.LoadLong( stream);
			this.opponent		=	Serializer.LoadLong( stream);
			// Mirrors Save's final write.
			this.socialPoint		=	Serializer.LoadInt( stream);
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// Changes the layout, as in the other classes.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		private	bool	bSubMessageFlag;
	};


	// GetSocialPoint
	public 	sealed	class	ReqGetSocialPoint  : RENRELIA.XDR.IMessage {

		/// <summary>
		/// Same field layout as ReqSetGameFollower: the header, gameNo, memberNo and opponent, with
		/// no socialPoint. Only the ID prefix, checked by Load and repeated by GetID, sets it
		/// apart.
		/// </summary>
		public const int nMsgID = 106795562;

		public	ReqHeader	header = new ReqHeader();
		public	Int32	gameNo;
		public	Int64	memberNo;
		public	Int64	opponent;

		public ReqGetSocialPoint() {
			bSubMessageFlag			=	false;
		}

		override public	int	GetID() {
			return 106795562;
		}

		override public string GetName() {
			return "ReqGetSocialPoint";
		}


		///////////////////////////////////////////////////////////////////////////
		// IMessage Function
		///////////////////////////////////////////////////////////////////////////

		public override int GetLength() {

			// Adds an ID term, the header, then three field terms.
			int	nMessageLength	= 0 ;

			if( bSubMessageFlag==false ) {
				nMessageLength	+=	Serializer.GetIntLength( RENRELIA.nomad_1_3.ReqGetSocialPoint.nMsgID);
			}

			nMessageLength	+=	Serializer.GetMessageLength( this.header );

			nMessageLength	+=	Serializer.GetIntLength(this.gameNo);
			nMessageLength	+=	Serializer.GetLongLength(this.memberNo);
			// The opponent's term is last, matching Save.
			nMessageLength	+=	Serializer.GetLongLength(this.opponent);

			return	nMessageLength;
		}


		public override void Save( BinaryWriter stream ) { 

			if ( bSubMessageFlag == false ) {
				// The big-endian ID prefix, written only when standalone.
				stream.Write( System.Net.IPAddress.HostToNetworkOrder(RENRELIA.nomad_1_3.ReqGetSocialPoint.nMsgID) );
			}


			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveInt( stream, this.gameNo);
			Serializer.SaveLong( stream, this.memberNo);
			// The final write. Nothing follows the opponent.
			Serializer.SaveLong( stream, this.opponent);
		}


		public override void Load( BinaryReader stream ) {

			if ( bSubMessageFlag == false ) { 
				int	nMsgID	= System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nMsgID !=  RENRELIA.nomad_1_3.ReqGetSocialPoint.nMsgID) {
					// A mismatched ID throws before any field is read.
					throw new RENRELIA.XDR.XDRException("ReqGetSocialPoint.Load() - Invalid message identifier");
				}
			}


			Serializer.LoadMessage( stream, this.header);
			this.gameNo		=	Serializer.LoadInt( stream);
			this.memberNo		=	Serializer.LoadLong( stream);
			// Mirrors Save's final write.
			this.opponent		=	Serializer.LoadLong( stream);
		}



		///////////////////////////////////////////////////////////////////////////
		// SubMessage Process
		///////////////////////////////////////////////////////////////////////////
		public override void	SetSubMessageFlag(bool bSubMessageFlag) {
			// Changes the layout, as in the other classes.
			this.bSubMessageFlag		=	bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag() {
			return	bSubMessageFlag;
		}

		/// <summary>
		/// Not serialized, so a loaded instance keeps whatever the caller set before Load.
		/// </summary>
		private	bool	bSubMessageFlag;
	};


}

// EOF
