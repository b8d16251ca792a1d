/*
 * Defines the wire messages for promotion data: two flat record types, Promotion and PromotionEx,
 * and several answer messages that carry an AnsHeader, a result code and, in the two check
 * answers, two embedded Promotion records. Each class follows one pattern: GetLength adds up the
 * serialized size, Save writes the message, and Load reads it back. All three visit the members in
 * one fixed order through the Serializer helpers. Unless the sub-message flag is set, each of them
 * first counts, writes or checks a 32-bit message identifier in network byte order, and Load
 * throws XDRException on a mismatch. Any member that is added, removed or reordered must change
 * all three methods together, or sizes and offsets stop agreeing.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// Flat promotion record of integer, string and boolean members. It is read and written on its
	/// own with an identifier, and it is also embedded in AnsCheckPromotion and AnsCheckPromotion2
	/// as promoInfo and rewardInfo.
	/// </summary>
	public sealed class Promotion : IMessage
	{
		#region Constants
		/// <summary>
		/// Written before the members unless this is a sub-message, and compared on Load. Changing
		/// it makes data saved with the old value fail to load with XDRException.
		/// </summary>
		public const Int32 nMsgID = 33930138;
		#endregion
		#region members
		 /// <summary>
		 /// When true, GetLength, Save and Load all skip the identifier. The writer and the reader
		 /// must use the same value, because one extra or missing identifier shifts every member
		 /// that follows.
		 /// </summary>
		 private Boolean bSubMessageFlag = false;
		 /// <summary>
		 /// The members are declared in the same order as the calls in GetLength, Save and Load.
		 /// The wire layout follows those calls, so keep this list and the three methods aligned.
		 /// </summary>
		 public System.Int32 promotionId;
		 public System.String name;
		 public System.Int32 rewardGameNo;
		 public System.String gameAndroidstoreUrl;
		 public System.String gameAppstoreUrl;
		 public System.String gameCustomUrl;
		 public System.Int32 adhostGameNo;
		 public System.String adhostGamePlatform;
		 public System.Int32 typeCode;
		 public System.String buttonUrl;
		 public System.String bubbleText;
		 public System.String packageName;
		 public System.String bannerLandUrl;
		 public System.String bannerPortUrl;
		 public System.Boolean rewardBeforePromotion;
		 public System.String rewardCode;
		 public System.Int32 rewardValue;
		 public System.String promoPageUrl;
		 public System.Int32 promoGameNo;
		 #endregion
		 
		 #region Methods
		/// <summary>
		/// Leaves the flag false, so a new instance writes and expects its identifier until
		/// SetSubMessageFlag(true) is called.
		/// </summary>
		public Promotion()
		{
			bSubMessageFlag = false;
		}
		
		#region override Methods : IMessage
		/// <summary>
		/// Returns the constant above. GetName returns a literal, so renaming the class does not
		/// change the reported name.
		/// </summary>
		public override Int32 GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "Promotion";
		}
		
		/// <summary>
		/// Adds the Serializer size of each member in the order Save writes them, plus the
		/// identifier size when not a sub-message. The total must equal the byte count Save
		/// produces, or a buffer sized from it will be wrong.
		/// </summary>
		public override Int32 GetLength()
		{
			Int32 nLength = 0;
			
			//Header
			if( !bSubMessageFlag )
			{
				nLength += Serializer.GetIntLength( nMsgID );
			}
			
			//Members...
				nLength += Serializer.GetIntLength( promotionId );
				// String sizes are measured with utf-8, the same encoding Save and Load pass, so a
				// length depends on the encoded bytes of the text and not on its character count.
				nLength += Serializer.GetStringLength( name , "utf-8" );
				nLength += Serializer.GetIntLength( rewardGameNo );
				nLength += Serializer.GetStringLength( gameAndroidstoreUrl , "utf-8" );
				nLength += Serializer.GetStringLength( gameAppstoreUrl , "utf-8" );
				nLength += Serializer.GetStringLength( gameCustomUrl , "utf-8" );
				nLength += Serializer.GetIntLength( adhostGameNo );
				nLength += Serializer.GetStringLength( adhostGamePlatform , "utf-8" );
				nLength += Serializer.GetIntLength( typeCode );
				nLength += Serializer.GetStringLength( buttonUrl , "utf-8" );
				nLength += Serializer.GetStringLength( bubbleText , "utf-8" );
				nLength += Serializer.GetStringLength( packageName , "utf-8" );
				nLength += Serializer.GetStringLength( bannerLandUrl , "utf-8" );
				nLength += Serializer.GetStringLength( bannerPortUrl , "utf-8" );
				// The single boolean sits between bannerPortUrl and rewardCode. Moving it in only
				// one of the three methods shifts every member after it.
				nLength += Serializer.GetBooleanLength( rewardBeforePromotion );
				nLength += Serializer.GetStringLength( rewardCode , "utf-8" );
				nLength += Serializer.GetIntLength( rewardValue );
				nLength += Serializer.GetStringLength( promoPageUrl , "utf-8" );
				nLength += Serializer.GetIntLength( promoGameNo );

			return nLength;
		}

		/// <summary>
		/// Writes the identifier, then the nineteen members in fixed order. The writer ends
		/// positioned just past promoGameNo, so whatever the caller writes next follows on
		/// directly.
		/// </summary>
		public override void Save( BinaryWriter stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				// HostToNetworkOrder reverses the bytes on a little-endian host before
				// BinaryWriter writes them. For 33930138, which is 0x0205BB9A, the stream receives
				// 02 05 BB 9A on such a host.
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//Members...
				Serializer.SaveInt( stream , promotionId );
				// Every string in this record is passed utf-8, matching the encoding used in
				// GetLength and Load.
				Serializer.SaveString( stream , name , "utf-8" );
				Serializer.SaveInt( stream , rewardGameNo );
				Serializer.SaveString( stream , gameAndroidstoreUrl , "utf-8" );
				Serializer.SaveString( stream , gameAppstoreUrl , "utf-8" );
				Serializer.SaveString( stream , gameCustomUrl , "utf-8" );
				Serializer.SaveInt( stream , adhostGameNo );
				Serializer.SaveString( stream , adhostGamePlatform , "utf-8" );
				Serializer.SaveInt( stream , typeCode );
				Serializer.SaveString( stream , buttonUrl , "utf-8" );
				Serializer.SaveString( stream , bubbleText , "utf-8" );
				Serializer.SaveString( stream , packageName , "utf-8" );
				Serializer.SaveString( stream , bannerLandUrl , "utf-8" );
				Serializer.SaveString( stream , bannerPortUrl , "utf-8" );
				// Written as a boolean at this exact position. Load reads it with LoadBoolean at
				// the same point.
				Serializer.SaveBoolean( stream , rewardBeforePromotion );
				Serializer.SaveString( stream , rewardCode , "utf-8" );
				Serializer.SaveInt( stream , rewardValue );
				Serializer.SaveString( stream , promoPageUrl , "utf-8" );
				Serializer.SaveInt( stream , promoGameNo );

		}
		
		/// <summary>
		/// Reads the members back into this instance in the order Save wrote them, overwriting each
		/// field in place.
		/// </summary>
		public override void Load( BinaryReader stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				// Undoes the byte swap done in Save, so the comparison below works on the
				// host-order value.
				Int32 nNetOrderID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// A mismatch means the stream holds another message type or is out of step. The
				// throw happens before any member is assigned, so the instance keeps its previous
				// values.
				if( nNetOrderID != nMsgID )
				{
					throw new XDRException( "Promotion.Load() - Invalid message identifier" );
				}
			}
			
			//Members...
				promotionId = Serializer.LoadInt( stream );
				name = Serializer.LoadString( stream , "utf-8" );
				rewardGameNo = Serializer.LoadInt( stream );
				gameAndroidstoreUrl = Serializer.LoadString( stream , "utf-8" );
				gameAppstoreUrl = Serializer.LoadString( stream , "utf-8" );
				gameCustomUrl = Serializer.LoadString( stream , "utf-8" );
				adhostGameNo = Serializer.LoadInt( stream );
				adhostGamePlatform = Serializer.LoadString( stream , "utf-8" );
				typeCode = Serializer.LoadInt( stream );
				buttonUrl = Serializer.LoadString( stream , "utf-8" );
				bubbleText = Serializer.LoadString( stream , "utf-8" );
				packageName = Serializer.LoadString( stream , "utf-8" );
				bannerLandUrl = Serializer.LoadString( stream , "utf-8" );
				bannerPortUrl = Serializer.LoadString( stream , "utf-8" );
				// Must stay a boolean read at this position. Reading another type here would
				// misalign rewardCode and every later member.
				rewardBeforePromotion = Serializer.LoadBoolean( stream );
				rewardCode = Serializer.LoadString( stream , "utf-8" );
				rewardValue = Serializer.LoadInt( stream );
				promoPageUrl = Serializer.LoadString( stream , "utf-8" );
				// Last member. After it the reader sits on the first byte following this record,
				// which is where an enclosing message continues reading.
				promoGameNo = Serializer.LoadInt( stream );

		}
		
		/// <summary>
		/// Set this before GetLength, Save or Load. Changing it between GetLength and Save makes
		/// the computed size differ from the bytes written by the identifier's size.
		/// </summary>
		public override void SetSubMessageFlag( Boolean bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		public override Boolean GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
		
		#endregion // IMessage
		#endregion // methods
	} // Promotion
	
	/// <summary>
	/// Larger promotion record with its own identifier and a different member set. It is a separate
	/// wire type, not an extension of Promotion's layout. Several member names, such as rewardCode
	/// and buttonUrl, appear in both, but at different positions.
	/// </summary>
	public sealed class PromotionEx : IMessage
	{
		#region Constants
		/// <summary>
		/// Compared on Load against the first integer read. A Promotion stream passed to this Load
		/// fails there with XDRException instead of being misparsed.
		/// </summary>
		public const Int32 nMsgID = 15402362;
		#endregion
		#region members
		 /// <summary>
		 /// Same role as in Promotion: when true, the identifier is neither counted, written nor
		 /// checked.
		 /// </summary>
		 private Boolean bSubMessageFlag = false;
		 public System.Int32 promotionNo;
		 public System.String promotionName;
		 public System.Int32 serviceType;
		 /// <summary>
		 /// The only boolean in this record. It is fourth on the wire, right after serviceType.
		 /// </summary>
		 public System.Boolean allowAlreadyInstalledUser;
		 public System.Int32 adhostGameNo;
		 public System.String adhostGamePlatform;
		 public System.Int32 targetGameNo;
		 public System.String impressionType;
		 public System.Int32 rewardGameNo;
		 public System.String rewardType;
		 public System.String rewardCode;
		 public System.Int32 rewardValue;
		 public System.String storeUrl;
		 public System.String appId;
		 public System.String buttonUrl;
		 public System.String bubbleText;
		 public System.String imageLandUrl;
		 public System.String imagePortUrl;
		 public System.String imagePageUrl;
		 public System.Int32 promotionType;
		 public System.Int32 progressStatus;
		 /// <summary>
		 /// Final member in all three methods. New members appended after it leave the offsets of
		 /// earlier members unchanged.
		 /// </summary>
		 public System.String reserved;
		 #endregion
		 
		 #region Methods
		/// <summary>
		/// A new instance starts with the flag false, so it writes and expects the identifier.
		/// </summary>
		public PromotionEx()
		{
			bSubMessageFlag = false;
		}
		
		#region override Methods : IMessage
		public override Int32 GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "PromotionEx";
		}
		
		/// <summary>
		/// Adds the identifier size, unless this is a sub-message, plus the sizes of the 22 members
		/// in Save order. Fourteen of them are utf-8 strings, so the total varies with text
		/// content.
		/// </summary>
		public override Int32 GetLength()
		{
			Int32 nLength = 0;
			
			//Header
			if( !bSubMessageFlag )
			{
				// Skipped for sub-messages, matching the skipped write in Save and the skipped
				// check in Load.
				nLength += Serializer.GetIntLength( nMsgID );
			}
			
			//Members...
				nLength += Serializer.GetIntLength( promotionNo );
				nLength += Serializer.GetStringLength( promotionName , "utf-8" );
				nLength += Serializer.GetIntLength( serviceType );
				// The boolean size is counted fourth. Save and Load handle it at the same
				// position.
				nLength += Serializer.GetBooleanLength( allowAlreadyInstalledUser );
				nLength += Serializer.GetIntLength( adhostGameNo );
				nLength += Serializer.GetStringLength( adhostGamePlatform , "utf-8" );
				nLength += Serializer.GetIntLength( targetGameNo );
				nLength += Serializer.GetStringLength( impressionType , "utf-8" );
				nLength += Serializer.GetIntLength( rewardGameNo );
				nLength += Serializer.GetStringLength( rewardType , "utf-8" );
				nLength += Serializer.GetStringLength( rewardCode , "utf-8" );
				nLength += Serializer.GetIntLength( rewardValue );
				nLength += Serializer.GetStringLength( storeUrl , "utf-8" );
				nLength += Serializer.GetStringLength( appId , "utf-8" );
				nLength += Serializer.GetStringLength( buttonUrl , "utf-8" );
				nLength += Serializer.GetStringLength( bubbleText , "utf-8" );
				nLength += Serializer.GetStringLength( imageLandUrl , "utf-8" );
				nLength += Serializer.GetStringLength( imagePortUrl , "utf-8" );
				nLength += Serializer.GetStringLength( imagePageUrl , "utf-8" );
				nLength += Serializer.GetIntLength( promotionType );
				nLength += Serializer.GetIntLength( progressStatus );
				// Keep this as the last entry, matching the last write in Save and the last read
				// in Load.
				nLength += Serializer.GetStringLength( reserved , "utf-8" );

			return nLength;
		}

		/// <summary>
		/// Writes the optional identifier, then all 22 members in the same order GetLength counts
		/// them.
		/// </summary>
		public override void Save( BinaryWriter stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				// Same big-endian conversion as in Promotion, using this class's own identifier.
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//Members...
				Serializer.SaveInt( stream , promotionNo );
				Serializer.SaveString( stream , promotionName , "utf-8" );
				Serializer.SaveInt( stream , serviceType );
				// Written with SaveBoolean between serviceType and adhostGameNo. Load reads it
				// with LoadBoolean at the same place.
				Serializer.SaveBoolean( stream , allowAlreadyInstalledUser );
				Serializer.SaveInt( stream , adhostGameNo );
				Serializer.SaveString( stream , adhostGamePlatform , "utf-8" );
				Serializer.SaveInt( stream , targetGameNo );
				Serializer.SaveString( stream , impressionType , "utf-8" );
				Serializer.SaveInt( stream , rewardGameNo );
				Serializer.SaveString( stream , rewardType , "utf-8" );
				Serializer.SaveString( stream , rewardCode , "utf-8" );
				Serializer.SaveInt( stream , rewardValue );
				Serializer.SaveString( stream , storeUrl , "utf-8" );
				Serializer.SaveString( stream , appId , "utf-8" );
				Serializer.SaveString( stream , buttonUrl , "utf-8" );
				Serializer.SaveString( stream , bubbleText , "utf-8" );
				Serializer.SaveString( stream , imageLandUrl , "utf-8" );
				Serializer.SaveString( stream , imagePortUrl , "utf-8" );
				Serializer.SaveString( stream , imagePageUrl , "utf-8" );
				Serializer.SaveInt( stream , promotionType );
				Serializer.SaveInt( stream , progressStatus );
				Serializer.SaveString( stream , reserved , "utf-8" );

		}
		
		/// <summary>
		/// Fills this instance from the stream. It validates the identifier first unless this is a
		/// sub-message.
		/// </summary>
		public override void Load( BinaryReader stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				Int32 nNetOrderID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// If this fails, nothing below runs and the members keep their prior values.
				if( nNetOrderID != nMsgID )
				{
					// The message names the class, which tells apart failures between message
					// types that share this code pattern.
					throw new XDRException( "PromotionEx.Load() - Invalid message identifier" );
				}
			}
			
			//Members...
				promotionNo = Serializer.LoadInt( stream );
				promotionName = Serializer.LoadString( stream , "utf-8" );
				serviceType = Serializer.LoadInt( stream );
				// Read at the fourth member position, matching Save.
				allowAlreadyInstalledUser = Serializer.LoadBoolean( stream );
				adhostGameNo = Serializer.LoadInt( stream );
				adhostGamePlatform = Serializer.LoadString( stream , "utf-8" );
				targetGameNo = Serializer.LoadInt( stream );
				impressionType = Serializer.LoadString( stream , "utf-8" );
				rewardGameNo = Serializer.LoadInt( stream );
				rewardType = Serializer.LoadString( stream , "utf-8" );
				rewardCode = Serializer.LoadString( stream , "utf-8" );
				rewardValue = Serializer.LoadInt( stream );
				storeUrl = Serializer.LoadString( stream , "utf-8" );
				appId = Serializer.LoadString( stream , "utf-8" );
				buttonUrl = Serializer.LoadString( stream , "utf-8" );
				bubbleText = Serializer.LoadString( stream , "utf-8" );
				imageLandUrl = Serializer.LoadString( stream , "utf-8" );
				imagePortUrl = Serializer.LoadString( stream , "utf-8" );
				imagePageUrl = Serializer.LoadString( stream , "utf-8" );
				promotionType = Serializer.LoadInt( stream );
				progressStatus = Serializer.LoadInt( stream );
				// Last read. The stream is left just past this record.
				reserved = Serializer.LoadString( stream , "utf-8" );

		}
		
		/// <summary>
		/// Controls only whether the identifier is present. The layout of the members is the same
		/// either way.
		/// </summary>
		public override void SetSubMessageFlag( Boolean bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		public override Boolean GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
		
		#endregion // IMessage
		#endregion // methods
	} // PromotionEx
	
	/// <summary>
	/// Answer carrying an AnsHeader, a result code, two flags, an event type and two embedded
	/// Promotion records. The nested messages are sized, written and read through Serializer's
	/// message helpers rather than member by member.
	/// </summary>
	public sealed class AnsCheckPromotion : IMessage
	{
		#region Constants
		/// <summary>
		/// Distinguishes this layout from AnsCheckPromotion2, which has one extra integer.
		/// </summary>
		public const Int32 nMsgID = 136783290;
		#endregion
		#region members
		 private Boolean bSubMessageFlag = false;
		 /// <summary>
		 /// Created with the object so that the three methods always have an instance to pass to
		 /// Serializer. Load fills this same object.
		 /// </summary>
		 public AnsHeader header = new AnsHeader();
		 public System.Int32 result;
		 public System.Boolean rewardCheck;
		 public System.Boolean promoCheck;
		 public System.Int32 eventType;
		 /// <summary>
		 /// promoInfo and rewardInfo share the Promotion layout. On the wire promoInfo always comes
		 /// first, so the call order decides which record is which.
		 /// </summary>
		 public Promotion promoInfo = new Promotion();
		 public Promotion rewardInfo = new Promotion();
		 #endregion
		 
		 #region Methods
		public AnsCheckPromotion()
		{
			bSubMessageFlag = false;
		}
		
		#region override Methods : IMessage
		public override Int32 GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsCheckPromotion";
		}
		
		/// <summary>
		/// Nested sizes come from GetMessageLength. A change to AnsHeader or Promotion therefore
		/// changes this total without any edit here.
		/// </summary>
		public override Int32 GetLength()
		{
			Int32 nLength = 0;
			
			//Header
			if( !bSubMessageFlag )
			{
				nLength += Serializer.GetIntLength( nMsgID );
			}
			
			//Members...
				nLength += Serializer.GetMessageLength( header );
				nLength += Serializer.GetIntLength( result );
				nLength += Serializer.GetBooleanLength( rewardCheck );
				nLength += Serializer.GetBooleanLength( promoCheck );
				nLength += Serializer.GetIntLength( eventType );
				// Both Promotion records are counted through GetMessageLength, the same helper
				// family Save and Load use for them.
				nLength += Serializer.GetMessageLength( promoInfo );
				nLength += Serializer.GetMessageLength( rewardInfo );

			return nLength;
		}

		/// <summary>
		/// Writes the identifier, header, scalars and then both Promotion records back to back,
		/// with nothing between them.
		/// </summary>
		public override void Save( BinaryWriter stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//Members...
				Serializer.SaveMessage( stream , header );
				Serializer.SaveInt( stream , result );
				Serializer.SaveBoolean( stream , rewardCheck );
				Serializer.SaveBoolean( stream , promoCheck );
				Serializer.SaveInt( stream , eventType );
				// rewardInfo starts immediately after promoInfo ends. A size error in one record
				// therefore shifts the other.
				Serializer.SaveMessage( stream , promoInfo );
				Serializer.SaveMessage( stream , rewardInfo );

		}
		
		/// <summary>
		/// Reads in the same sequence Save writes. The nested objects are refilled rather than
		/// replaced.
		/// </summary>
		public override void Load( BinaryReader stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				Int32 nNetOrderID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nNetOrderID != nMsgID )
				{
					// Thrown before the header is read, so header, promoInfo and rewardInfo keep
					// their earlier contents.
					throw new XDRException( "AnsCheckPromotion.Load() - Invalid message identifier" );
				}
			}
			
			//Members...
				Serializer.LoadMessage( stream , header );
				result = Serializer.LoadInt( stream );
				rewardCheck = Serializer.LoadBoolean( stream );
				promoCheck = Serializer.LoadBoolean( stream );
				eventType = Serializer.LoadInt( stream );
				// promoInfo must be consumed in full before rewardInfo starts. Both rely on
				// Promotion's Load order.
				Serializer.LoadMessage( stream , promoInfo );
				Serializer.LoadMessage( stream , rewardInfo );

		}
		
		public override void SetSubMessageFlag( Boolean bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		public override Boolean GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
		
		#endregion // IMessage
		#endregion // methods
	} // AnsCheckPromotion
	
	/// <summary>
	/// Same as AnsCheckPromotion except for its identifier and an extra promotionType integer
	/// between eventType and promoInfo. Because of the identifier check, reading one layout with
	/// the other's class fails instead of misreading.
	/// </summary>
	public sealed class AnsCheckPromotion2 : IMessage
	{
		#region Constants
		/// <summary>
		/// The identifier Load checks. It is the only guard against reading an AnsCheckPromotion
		/// stream, which lacks promotionType, with this class.
		/// </summary>
		public const Int32 nMsgID = 59724106;
		#endregion
		#region members
		 private Boolean bSubMessageFlag = false;
		 public AnsHeader header = new AnsHeader();
		 public System.Int32 result;
		 public System.Boolean rewardCheck;
		 public System.Boolean promoCheck;
		 public System.Int32 eventType;
		 /// <summary>
		 /// The member that makes this layout differ. It is sized, written and read right after
		 /// eventType.
		 /// </summary>
		 public System.Int32 promotionType;
		 /// <summary>
		 /// Embedded records created up front, so the nested Serializer calls always receive an
		 /// instance.
		 /// </summary>
		 public Promotion promoInfo = new Promotion();
		 public Promotion rewardInfo = new Promotion();
		 #endregion
		 
		 #region Methods
		public AnsCheckPromotion2()
		{
			bSubMessageFlag = false;
		}
		
		#region override Methods : IMessage
		public override Int32 GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsCheckPromotion2";
		}
		
		/// <summary>
		/// Adds the same sizes as AnsCheckPromotion, plus one integer for promotionType.
		/// </summary>
		public override Int32 GetLength()
		{
			Int32 nLength = 0;
			
			//Header
			if( !bSubMessageFlag )
			{
				nLength += Serializer.GetIntLength( nMsgID );
			}
			
			//Members...
				nLength += Serializer.GetMessageLength( header );
				nLength += Serializer.GetIntLength( result );
				nLength += Serializer.GetBooleanLength( rewardCheck );
				nLength += Serializer.GetBooleanLength( promoCheck );
				nLength += Serializer.GetIntLength( eventType );
				// Placed after eventType and before promoInfo. Moving it would change where both
				// Promotion records begin.
				nLength += Serializer.GetIntLength( promotionType );
				nLength += Serializer.GetMessageLength( promoInfo );
				nLength += Serializer.GetMessageLength( rewardInfo );

			return nLength;
		}

		/// <summary>
		/// Writes the identifier, header, five scalars and then both Promotion records.
		/// </summary>
		public override void Save( BinaryWriter stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//Members...
				Serializer.SaveMessage( stream , header );
				Serializer.SaveInt( stream , result );
				Serializer.SaveBoolean( stream , rewardCheck );
				Serializer.SaveBoolean( stream , promoCheck );
				Serializer.SaveInt( stream , eventType );
				// Written at the same point where GetLength counts it and Load reads it.
				Serializer.SaveInt( stream , promotionType );
				Serializer.SaveMessage( stream , promoInfo );
				Serializer.SaveMessage( stream , rewardInfo );

		}
		
		/// <summary>
		/// Mirrors Save, reading promotionType before the embedded records.
		/// </summary>
		public override void Load( BinaryReader stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				Int32 nNetOrderID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nNetOrderID != nMsgID )
				{
					// Reached, for example, when an AnsCheckPromotion stream arrives here. The two
					// differ only by identifier and one integer.
					throw new XDRException( "AnsCheckPromotion2.Load() - Invalid message identifier" );
				}
			}
			
			//Members...
				Serializer.LoadMessage( stream , header );
				result = Serializer.LoadInt( stream );
				rewardCheck = Serializer.LoadBoolean( stream );
				promoCheck = Serializer.LoadBoolean( stream );
				eventType = Serializer.LoadInt( stream );
				// Read before promoInfo. Skipping it would make promoInfo start four bytes early
				// in the stream.
				promotionType = Serializer.LoadInt( stream );
				Serializer.LoadMessage( stream , promoInfo );
				Serializer.LoadMessage( stream , rewardInfo );

		}
		
		public override void SetSubMessageFlag( Boolean bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		public override Boolean GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
		
		#endregion // IMessage
		#endregion // methods
	} // AnsCheckPromotion2
	
	/// <summary>
	/// Minimal answer of an AnsHeader and a result code. AnsPromotionStart2,
	/// AnsSingleGameRewardCompleted, AnsReportPromotionBI and AnsDeletePromotionRecord use the same
	/// member layout, so only the identifier tells them apart on the wire.
	/// </summary>
	public sealed class AnsPromotionStart : IMessage
	{
		#region Constants
		/// <summary>
		/// The only thing separating this answer from the other header-plus-result answers in this
		/// file. Load rejects any of those.
		/// </summary>
		public const Int32 nMsgID = 431226;
		#endregion
		#region members
		 private Boolean bSubMessageFlag = false;
		 public AnsHeader header = new AnsHeader();
		 public System.Int32 result;
		 #endregion
		 
		 #region Methods
		public AnsPromotionStart()
		{
			bSubMessageFlag = false;
		}
		
		#region override Methods : IMessage
		public override Int32 GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsPromotionStart";
		}
		
		/// <summary>
		/// The total is the identifier size when not a sub-message, plus the header's message
		/// length, plus one integer for result.
		/// </summary>
		public override Int32 GetLength()
		{
			Int32 nLength = 0;
			
			//Header
			if( !bSubMessageFlag )
			{
				nLength += Serializer.GetIntLength( nMsgID );
			}
			
			//Members...
				nLength += Serializer.GetMessageLength( header );
				nLength += Serializer.GetIntLength( result );

			return nLength;
		}

		/// <summary>
		/// Writes the identifier unless this is a sub-message, then the header and the result code.
		/// </summary>
		public override void Save( BinaryWriter stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//Members...
				Serializer.SaveMessage( stream , header );
				Serializer.SaveInt( stream , result );

		}
		
		/// <summary>
		/// Checks the identifier, then fills the header in place and reads the result.
		/// </summary>
		public override void Load( BinaryReader stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				Int32 nNetOrderID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nNetOrderID != nMsgID )
				{
					// Also thrown for the other answers with the same layout, since their
					// identifiers differ.
					throw new XDRException( "AnsPromotionStart.Load() - Invalid message identifier" );
				}
			}
			
			//Members...
				Serializer.LoadMessage( stream , header );
				result = Serializer.LoadInt( stream );

		}
		
		/// <summary>
		/// As a sub-message, this answer has no identifier. Its bytes then match any of the
		/// same-layout answers, so the enclosing message must know which class to use.
		/// </summary>
		public override void SetSubMessageFlag( Boolean bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		public override Boolean GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
		
		#endregion // IMessage
		#endregion // methods
	} // AnsPromotionStart
	
	/// <summary>
	/// Same header-plus-result layout as AnsPromotionStart, under a different identifier.
	/// </summary>
	public sealed class AnsPromotionStart2 : IMessage
	{
		#region Constants
		/// <summary>
		/// The value written first and checked on Load. It is what separates this answer from
		/// AnsPromotionStart.
		/// </summary>
		public const Int32 nMsgID = 77244666;
		#endregion
		#region members
		 private Boolean bSubMessageFlag = false;
		 public AnsHeader header = new AnsHeader();
		 public System.Int32 result;
		 #endregion
		 
		 #region Methods
		public AnsPromotionStart2()
		{
			bSubMessageFlag = false;
		}
		
		#region override Methods : IMessage
		public override Int32 GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsPromotionStart2";
		}
		
		/// <summary>
		/// Adds the same sizes as AnsPromotionStart: identifier, header and one integer.
		/// </summary>
		public override Int32 GetLength()
		{
			Int32 nLength = 0;
			
			//Header
			if( !bSubMessageFlag )
			{
				nLength += Serializer.GetIntLength( nMsgID );
			}
			
			//Members...
				nLength += Serializer.GetMessageLength( header );
				nLength += Serializer.GetIntLength( result );

			return nLength;
		}

		public override void Save( BinaryWriter stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//Members...
				Serializer.SaveMessage( stream , header );
				Serializer.SaveInt( stream , result );

		}
		
		public override void Load( BinaryReader stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				Int32 nNetOrderID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nNetOrderID != nMsgID )
				{
					// Thrown before any member is read, leaving header and result unchanged.
					throw new XDRException( "AnsPromotionStart2.Load() - Invalid message identifier" );
				}
			}
			
			//Members...
				Serializer.LoadMessage( stream , header );
				result = Serializer.LoadInt( stream );

		}
		
		public override void SetSubMessageFlag( Boolean bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		public override Boolean GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
		
		#endregion // IMessage
		#endregion // methods
	} // AnsPromotionStart2
	
	/// <summary>
	/// Header-plus-result answer with its own identifier. Its layout is the same as the other short
	/// answers here.
	/// </summary>
	public sealed class AnsSingleGameRewardCompleted : IMessage
	{
		#region Constants
		/// <summary>
		/// Checked on Load. An answer of any other type with the same layout fails there.
		/// </summary>
		public const Int32 nMsgID = 253832378;
		#endregion
		#region members
		 private Boolean bSubMessageFlag = false;
		 public AnsHeader header = new AnsHeader();
		 public System.Int32 result;
		 #endregion
		 
		 #region Methods
		public AnsSingleGameRewardCompleted()
		{
			bSubMessageFlag = false;
		}
		
		#region override Methods : IMessage
		public override Int32 GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsSingleGameRewardCompleted";
		}
		
		/// <summary>
		/// Sums the identifier, unless this is a sub-message, the header's message length and the
		/// result integer.
		/// </summary>
		public override Int32 GetLength()
		{
			Int32 nLength = 0;
			
			//Header
			if( !bSubMessageFlag )
			{
				nLength += Serializer.GetIntLength( nMsgID );
			}
			
			//Members...
				nLength += Serializer.GetMessageLength( header );
				nLength += Serializer.GetIntLength( result );

			return nLength;
		}

		public override void Save( BinaryWriter stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//Members...
				Serializer.SaveMessage( stream , header );
				// The result integer follows the header and is the final member written.
				Serializer.SaveInt( stream , result );

		}
		
		public override void Load( BinaryReader stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				// Converted from network order before comparing, in the same way as every other
				// Load here.
				Int32 nNetOrderID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nNetOrderID != nMsgID )
				{
					throw new XDRException( "AnsSingleGameRewardCompleted.Load() - Invalid message identifier" );
				}
			}
			
			//Members...
				Serializer.LoadMessage( stream , header );
				result = Serializer.LoadInt( stream );

		}
		
		public override void SetSubMessageFlag( Boolean bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		public override Boolean GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
		
		#endregion // IMessage
		#endregion // methods
	} // AnsSingleGameRewardCompleted
	
	/// <summary>
	/// Header-plus-result answer with its own identifier, sharing the short answers' layout.
	/// </summary>
	public sealed class AnsReportPromotionBI : IMessage
	{
		#region Constants
		/// <summary>
		/// The identifier Save writes in network byte order and Load requires.
		/// </summary>
		public const Int32 nMsgID = 86580026;
		#endregion
		#region members
		 private Boolean bSubMessageFlag = false;
		 public AnsHeader header = new AnsHeader();
		 public System.Int32 result;
		 #endregion
		 
		 #region Methods
		public AnsReportPromotionBI()
		{
			bSubMessageFlag = false;
		}
		
		#region override Methods : IMessage
		public override Int32 GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsReportPromotionBI";
		}
		
		public override Int32 GetLength()
		{
			Int32 nLength = 0;
			
			//Header
			if( !bSubMessageFlag )
			{
				nLength += Serializer.GetIntLength( nMsgID );
			}
			
			//Members...
				nLength += Serializer.GetMessageLength( header );
				nLength += Serializer.GetIntLength( result );

			return nLength;
		}

		public override void Save( BinaryWriter stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//Members...
				Serializer.SaveMessage( stream , header );
				Serializer.SaveInt( stream , result );

		}
		
		/// <summary>
		/// Validates the identifier unless this is a sub-message, then reads the header and the
		/// result in Save's order.
		/// </summary>
		public override void Load( BinaryReader stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				Int32 nNetOrderID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nNetOrderID != nMsgID )
				{
					// Thrown for any identifier other than this class's, including the other
					// header-plus-result answers.
					throw new XDRException( "AnsReportPromotionBI.Load() - Invalid message identifier" );
				}
			}
			
			//Members...
				Serializer.LoadMessage( stream , header );
				result = Serializer.LoadInt( stream );

		}
		
		public override void SetSubMessageFlag( Boolean bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		public override Boolean GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
		
		#endregion // IMessage
		#endregion // methods
	} // AnsReportPromotionBI
	
	/// <summary>
	/// Header-plus-result answer with its own identifier, laid out like the other short answers.
	/// </summary>
	public sealed class AnsDeletePromotionRecord : IMessage
	{
		#region Constants
		/// <summary>
		/// Distinguishes this answer from the other short answers in this file, whose members are
		/// byte-for-byte alike.
		/// </summary>
		public const Int32 nMsgID = 113112218;
		#endregion
		#region members
		 private Boolean bSubMessageFlag = false;
		 public AnsHeader header = new AnsHeader();
		 public System.Int32 result;
		 #endregion
		 
		 #region Methods
		public AnsDeletePromotionRecord()
		{
			bSubMessageFlag = false;
		}
		
		#region override Methods : IMessage
		public override Int32 GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsDeletePromotionRecord";
		}
		
		public override Int32 GetLength()
		{
			Int32 nLength = 0;
			
			//Header
			if( !bSubMessageFlag )
			{
				nLength += Serializer.GetIntLength( nMsgID );
			}
			
			//Members...
				nLength += Serializer.GetMessageLength( header );
				nLength += Serializer.GetIntLength( result );

			return nLength;
		}

		public override void Save( BinaryWriter stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}
			
			//Members...
				Serializer.SaveMessage( stream , header );
				Serializer.SaveInt( stream , result );

		}
		
		/// <summary>
		/// Checks the identifier unless this is a sub-message, then fills the existing header and
		/// reads result.
		/// </summary>
		public override void Load( BinaryReader stream )
		{
			//Header
			if( !bSubMessageFlag )
			{
				Int32 nNetOrderID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nNetOrderID != nMsgID )
				{
					throw new XDRException( "AnsDeletePromotionRecord.Load() - Invalid message identifier" );
				}
			}
			
			//Members...
				Serializer.LoadMessage( stream , header );
				// Final read. The stream ends up positioned right after this answer.
				result = Serializer.LoadInt( stream );

		}
		
		/// <summary>
		/// Must match on the writing and reading sides, because it alone decides whether the
		/// identifier is present.
		/// </summary>
		public override void SetSubMessageFlag( Boolean bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		public override Boolean GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
		
		#endregion // IMessage
		#endregion // methods
	} // AnsDeletePromotionRecord
}
