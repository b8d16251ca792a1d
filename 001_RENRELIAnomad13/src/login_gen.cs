/*
 * Defines six login-related request messages. Each is a sealed class that turns its public fields
 * into a binary stream and back through the RENRELIA.XDR.Translator.Serializer helpers. In every
 * class, GetLength sums the size of each field, Save writes the fields and Load reads them back,
 * all three in the same order, so a change to one must be copied to the other two and to whatever
 * reads the stream on the other side. Unless the sub-message flag is set, a message starts with
 * its 32-bit id in network byte order, and Load checks that id before reading any field. Nested
 * parts such as the request header are created with the object and handed to the Serializer in
 * place.
 */
namespace RENRELIA.nomad_1_3
{
    /// 
    /// ReqToastCheckLoginStatus
    /// 
    public sealed class ReqToastCheckLoginStatus : RENRELIA.XDR.IMessage
    {
        /// 
        /// 메시지 아이디
        /// 
        public const int nMsgID = 27645098; 
        
        /// 
        /// Sub 메시지 Flag
        /// 
        private bool bSubMessageFlag = false;
        
        /// <summary>
        /// The order on the wire comes from the bodies of GetLength, Save and Load, not from the
        /// order in which these fields are declared: header is written first even though it is
        /// declared after the strings. String fields have no initializer, so they hold null until
        /// the caller assigns them or Load replaces them.
        /// </summary>
        public string serviceDomain;
        public string oAuthProvider;
        /// <summary>
        /// gameNo is a 32-bit int and goes through the int helpers of the Serializer, while every
        /// string field here goes through the string helpers with the "utf-8" encoding name.
        /// </summary>
        public int gameNo;
        public string clientID;
        public string clientUUID;
        public string token;
        public string reserved;
        /// <summary>
        /// The nested parts are created along with the message, so GetLength, Save and Load always
        /// pass an object rather than null. Load hands these same instances to LoadMessage and
        /// never assigns new ones, so a reference to header taken before Load still points at the
        /// object that was loaded into.
        /// </summary>
        public ReqHeader header = new ReqHeader();
        /// <summary>
        /// oAuthProfile and oAuthData are the last two items on the wire, after reserved, in that
        /// order in all three methods.
        /// </summary>
        public ToastLoginReqOAuthProfile oAuthProfile = new ToastLoginReqOAuthProfile();
        public ToastLoginReqOAuthData oAuthData = new ToastLoginReqOAuthData();
        
        #region 인터페이스 메소드 (Interface Methods)
        
		/// 
		/// 메시지 리턴.
		/// 
		/// 인터페이스 설명 부분 참고.
		/// 
		/// 메시지 아이디을 리턴한다.
		/// 

		override public int GetID()
		{
			// The same constant is the prefix that Save writes and the value that Load compares
			// against. Changing it means streams written with the old value fail the check in
			// Load.
			return nMsgID;
		}

        
        /// 
        /// 메시지 이름을 리턴한다.
        /// 
        override public string GetName()
        {
            // The name is a literal that matches the class name and the text of the exception in
            // Load. Renaming the class does not update it.
            return "ReqToastCheckLoginStatus";
        }
        
        /// 
        /// 길이 정보를 리턴한다.
        /// 
        /// 메시지의 길이 정보.
        override public int GetLength()
        {
            // Sizes each field with the Serializer helper and encoding that Save uses for that
            // field, so the total should equal the bytes Save writes. A field added to Save but
            // not here makes the count come up short.
            int nLength = 0; 
            if( bSubMessageFlag == false ) 
            {
                // The id term is counted only when the flag is false, which matches the branch in
                // Save that writes the id. For a sub-message, the total is smaller by exactly this
                // term.
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID) ;
            }
            
            // The size of a nested message depends on what it holds when this runs. Call GetLength
            // after every field, nested ones included, has been set, or the count will not match
            // what Save writes later.
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            // Strings are sized with the encoding name that Save uses. UTF-8 byte counts differ
            // from character counts: a two-character string of Hangul syllables takes six bytes,
            // three per syllable. Sizing with any other encoding could disagree with what Save
            // writes.
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientID, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientUUID, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(token, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(oAuthProfile);
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(oAuthData);
            return nLength;
        }
        
        /// 
        /// 바이너리 스트림으로 메시지를 쓴다.
        /// 
        /// 스트림
        override public void Save(System.IO.BinaryWriter stream)
        {
            // Writes in exactly the order that Load reads and GetLength counts, starting with the
            // optional id.
            if( bSubMessageFlag == false ) 
            {
                // On a little-endian host, HostToNetworkOrder swaps the bytes. A value of
                // 0x00000102 becomes 0x02010000, and because BinaryWriter writes little-endian,
                // the bytes written are 00 00 01 02, most significant byte first.
                stream.Write( System.Net.IPAddress.HostToNetworkOrder(nMsgID) );
            }
            // The header goes out before any string field, so a reader must load the header first
            // to stay aligned.
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, oAuthProvider, "utf-8");
            // Only the id prefix is written directly with BinaryWriter. gameNo and the other
            // fields go through the Serializer, which decides their encoding.
            RENRELIA.XDR.Translator.Serializer.SaveInt (stream, gameNo);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, clientID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, clientUUID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, token, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, reserved, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, oAuthProfile);
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, oAuthData);
        }
        
        /// 
        /// 바이너리 스트림으로 부터 메시지를 로딩한다.
        /// 
        /// 스트림
        override public void Load(System.IO.BinaryReader stream)
        {
            // When the flag is false, the first four bytes must be this message's id. When it is
            // true, reading starts directly at the header.
            if( bSubMessageFlag == false ) 
            {
                // ReadInt32 consumes four bytes, and NetworkToHostOrder undoes the swap that Save
                // applied. If fewer than four bytes remain, BinaryReader throws
                // EndOfStreamException before any comparison takes place.
                int nReadMsgID = System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
                if(  nReadMsgID != nMsgID )
                {
                    // Thrown after the id has been consumed but before any field is read. The
                    // fields of the object keep their earlier values, and the stream has already
                    // moved four bytes forward.
                    throw new XDR.XDRException("ReqToastCheckLoginStatus.Load() - Invalid message identifier");
                }
            }
            // Must mirror Save item for item. Swapping two string loads would not throw; it would
            // just put each value into the other field, because both have the same type on the
            // wire.
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, header);
            // Each string field is replaced with what LoadString returns, so values set before
            // Load do not survive it.
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            // Reads gameNo from the position where SaveInt wrote it: after oAuthProvider and
            // before clientID.
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt (stream);
            clientID = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            clientUUID = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            token = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            reserved = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            // The two nested parts are read last, into the existing instances, in the same order
            // Save wrote them.
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, oAuthProfile);
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, oAuthData);
        }
        
        /// 
        /// Sub 메시지 Flag을 설정한다.
        /// 
        /// Sub 메시지 여부
        override public void SetSubMessageFlag( bool bSubMessageFlag ) 
        {
            // The flag steers GetLength, Save and Load together, so set it before calling any of
            // them. Writer and reader must agree on it: if only the writer sets it, the reader
            // takes the first four bytes of the header as the id and throws unless they happen to
            // match.
            this.bSubMessageFlag = bSubMessageFlag ;
        }
        
        /// 
        /// Sub 메시지 Flag을 가지고 온다.
        /// 
        /// Sub 메시지 여부
        override public bool GetSubMessageFlag( ) 
        {
            // Reports the current flag. It starts false, so a message that is never flagged
            // carries its id prefix.
            return bSubMessageFlag;
        }
        #endregion
    } // End of ReqToastCheckLoginStatus
    
    /// 
    /// ReqToastUpdateLoginStatus
    /// 
    public sealed class ReqToastUpdateLoginStatus : RENRELIA.XDR.IMessage
    {
        /// 
        /// 메시지 아이디
        /// 
        public const int nMsgID = 252488234; 
        
        /// 
        /// Sub 메시지 Flag
        /// 
        private bool bSubMessageFlag = false;
        
        /// <summary>
        /// Carries the same fields as the check-login request, plus memberNo, endpoint and biData.
        /// The wire order is header, serviceDomain, oAuthProvider, gameNo, clientID, clientUUID,
        /// token, memberNo, endpoint, reserved, oAuthProfile, oAuthData, biData.
        /// </summary>
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        public string clientID;
        public string clientUUID;
        public string token;
        /// <summary>
        /// memberNo is a 64-bit long. It goes through GetLongLength, SaveLong and LoadLong. Moving
        /// it to the int helpers would change its size and shift every later field on the wire.
        /// </summary>
        public long memberNo;
        public string endpoint;
        public string reserved;
        public ReqHeader header = new ReqHeader();
        public ToastLoginReqOAuthProfile oAuthProfile = new ToastLoginReqOAuthProfile();
        public ToastLoginReqOAuthData oAuthData = new ToastLoginReqOAuthData();
        /// <summary>
        /// biData is created with the object like the other nested parts, and it is the last item
        /// written and read.
        /// </summary>
        public ToastLoginReqBiData biData = new ToastLoginReqBiData();
        
        #region 인터페이스 메소드 (Interface Methods)
        
		/// 
		/// 메시지 리턴.
		/// 
		/// 인터페이스 설명 부분 참고.
		/// 
		/// 메시지 아이디을 리턴한다.
		/// 

		override public int GetID()
		{
			// Each class in this namespace has its own id constant. Loading a stream of one class
			// with another class fails at the id check instead of misreading fields.
			return nMsgID;
		}

        
        /// 
        /// 메시지 이름을 리턴한다.
        /// 
        override public string GetName()
        {
            // A literal that must be kept in step with the class name by hand.
            return "ReqToastUpdateLoginStatus";
        }
        
        /// 
        /// 길이 정보를 리턴한다.
        /// 
        /// 메시지의 길이 정보.
        override public int GetLength()
        {
            // Same scheme as the other classes: the optional id term followed by one term per
            // field in wire order.
            int nLength = 0; 
            if( bSubMessageFlag == false ) 
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID) ;
            }
            
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientID, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientUUID, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(token, "utf-8");
            // memberNo is counted between token and endpoint, the same slot where Save writes it
            // with SaveLong.
            nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(endpoint, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(oAuthProfile);
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(oAuthData);
            // biData is the final term, and its size depends on its contents when this runs.
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(biData);
            return nLength;
        }
        
        /// 
        /// 바이너리 스트림으로 메시지를 쓴다.
        /// 
        /// 스트림
        override public void Save(System.IO.BinaryWriter stream)
        {
            if( bSubMessageFlag == false ) 
            {
                // The id is written most significant byte first, as in the other classes, and only
                // for a message that is not flagged as a sub-message.
                stream.Write( System.Net.IPAddress.HostToNetworkOrder(nMsgID) );
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, oAuthProvider, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveInt (stream, gameNo);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, clientID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, clientUUID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, token, "utf-8");
            // SaveLong writes memberNo right after token. The reader's LoadLong must sit at the
            // same position.
            RENRELIA.XDR.Translator.Serializer.SaveLong (stream, memberNo);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, endpoint, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, reserved, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, oAuthProfile);
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, oAuthData);
            // Writing biData last keeps Save aligned with the final term of GetLength and the
            // final LoadMessage in Load.
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, biData);
        }
        
        /// 
        /// 바이너리 스트림으로 부터 메시지를 로딩한다.
        /// 
        /// 스트림
        override public void Load(System.IO.BinaryReader stream)
        {
            // The id is checked only for a message that is not flagged, as in Save.
            if( bSubMessageFlag == false ) 
            {
                // Consumes the four id bytes and converts them back to host order before the
                // comparison.
                int nReadMsgID = System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
                if(  nReadMsgID != nMsgID )
                {
                    // No fields have been read at this point, so the object is left as it was
                    // apart from the consumed stream bytes.
                    throw new XDR.XDRException("ReqToastUpdateLoginStatus.Load() - Invalid message identifier");
                }
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt (stream);
            clientID = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            clientUUID = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            token = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            // LoadLong reads the 64-bit memberNo between token and endpoint, matching SaveLong.
            memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong (stream);
            endpoint = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            reserved = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, oAuthProfile);
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, oAuthData);
            // Fills the existing biData instance last, so every byte written by Save has been
            // consumed once this returns.
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, biData);
        }
        
        /// 
        /// Sub 메시지 Flag을 설정한다.
        /// 
        /// Sub 메시지 여부
        override public void SetSubMessageFlag( bool bSubMessageFlag ) 
        {
            // Affects all three serialization methods. Change it only between complete calls, not
            // between GetLength and Save for the same write.
            this.bSubMessageFlag = bSubMessageFlag ;
        }
        
        /// 
        /// Sub 메시지 Flag을 가지고 온다.
        /// 
        /// Sub 메시지 여부
        override public bool GetSubMessageFlag( ) 
        {
            // Callers can check this to know whether Save will emit the id prefix.
            return bSubMessageFlag;
        }
        #endregion
    } // End of ReqToastUpdateLoginStatus
    
    /// 
    /// ReqToastGuestLogin
    /// 
    public sealed class ReqToastGuestLogin : RENRELIA.XDR.IMessage
    {
        /// 
        /// 메시지 아이디
        /// 
        public const int nMsgID = 263180170; 
        
        /// 
        /// Sub 메시지 Flag
        /// 
        private bool bSubMessageFlag = false;
        
        /// <summary>
        /// Has no oAuthProfile, oAuthData or memberNo. The wire order is header, serviceDomain,
        /// oAuthProvider, gameNo, clientID, clientUUID, token, endpoint, reserved, biData.
        /// </summary>
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        public string clientID;
        public string clientUUID;
        public string token;
        /// <summary>
        /// Here endpoint follows token. Both OAuth mapping classes put endpoint before token, so
        /// field order cannot be copied from one class to another without checking.
        /// </summary>
        public string endpoint;
        public string reserved;
        public ReqHeader header = new ReqHeader();
        /// <summary>
        /// Apart from the header, biData is the only nested part, and it is the last item on the
        /// wire.
        /// </summary>
        public ToastLoginReqBiData biData = new ToastLoginReqBiData();
        
        #region 인터페이스 메소드 (Interface Methods)
        
		/// 
		/// 메시지 리턴.
		/// 
		/// 인터페이스 설명 부분 참고.
		/// 
		/// 메시지 아이디을 리턴한다.
		/// 

		override public int GetID()
		{
			// Returns this class's own constant, which Load expects as the prefix of an unflagged
			// stream.
			return nMsgID;
		}

        
        /// 
        /// 메시지 이름을 리턴한다.
        /// 
        override public string GetName()
        {
            // Literal name, the same text used in the Load exception message.
            return "ReqToastGuestLogin";
        }
        
        /// 
        /// 길이 정보를 리턴한다.
        /// 
        /// 메시지의 길이 정보.
        override public int GetLength()
        {
            // Adds the optional id, the header, eight scalar fields and biData, in the order Save
            // writes them.
            int nLength = 0; 
            if( bSubMessageFlag == false ) 
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID) ;
            }
            
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientID, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientUUID, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(token, "utf-8");
            // endpoint is counted after token, matching its position in Save and Load.
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(endpoint, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(biData);
            return nLength;
        }
        
        /// 
        /// 바이너리 스트림으로 메시지를 쓴다.
        /// 
        /// 스트림
        override public void Save(System.IO.BinaryWriter stream)
        {
            // The id is written only when the message is not flagged, so a flagged message starts
            // with the header.
            if( bSubMessageFlag == false ) 
            {
                stream.Write( System.Net.IPAddress.HostToNetworkOrder(nMsgID) );
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, oAuthProvider, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveInt (stream, gameNo);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, clientID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, clientUUID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, token, "utf-8");
            // endpoint goes out right after token here, which differs from the mapping requests.
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, endpoint, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, reserved, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, biData);
        }
        
        /// 
        /// 바이너리 스트림으로 부터 메시지를 로딩한다.
        /// 
        /// 스트림
        override public void Load(System.IO.BinaryReader stream)
        {
            // An unflagged stream must start with this class's id.
            if( bSubMessageFlag == false ) 
            {
                int nReadMsgID = System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
                if(  nReadMsgID != nMsgID )
                {
                    // Raised on an id mismatch, before any field is overwritten.
                    throw new XDR.XDRException("ReqToastGuestLogin.Load() - Invalid message identifier");
                }
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt (stream);
            clientID = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            clientUUID = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            token = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            // Reads endpoint right after token, matching Save.
            endpoint = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            reserved = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            // Loads biData into the existing instance as the final step.
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, biData);
        }
        
        /// 
        /// Sub 메시지 Flag을 설정한다.
        /// 
        /// Sub 메시지 여부
        override public void SetSubMessageFlag( bool bSubMessageFlag ) 
        {
            // The same flag rule applies: both sides must agree on it, or the id bytes and the
            // header are misread.
            this.bSubMessageFlag = bSubMessageFlag ;
        }
        
        /// 
        /// Sub 메시지 Flag을 가지고 온다.
        /// 
        /// Sub 메시지 여부
        override public bool GetSubMessageFlag( ) 
        {
            // Reflects the last value passed to SetSubMessageFlag, or false if it was never
            // called.
            return bSubMessageFlag;
        }
        #endregion
    } // End of ReqToastGuestLogin
    
    /// 
    /// ReqToastMappingByOAuth
    /// 
    public sealed class ReqToastMappingByOAuth : RENRELIA.XDR.IMessage
    {
        /// 
        /// 메시지 아이디
        /// 
        public const int nMsgID = 249132266; 
        
        /// 
        /// Sub 메시지 Flag
        /// 
        private bool bSubMessageFlag = false;
        
        /// <summary>
        /// Has no memberNo. The wire order is header, serviceDomain, oAuthProvider, gameNo,
        /// clientID, clientUUID, endpoint, token, reserved, oAuthProfile, oAuthData, biData.
        /// </summary>
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        public string clientID;
        public string clientUUID;
        /// <summary>
        /// endpoint comes before token in this class, both in the declarations and on the wire, the
        /// reverse of the guest and update requests.
        /// </summary>
        public string endpoint;
        public string token;
        public string reserved;
        public ReqHeader header = new ReqHeader();
        public ToastLoginReqOAuthProfile oAuthProfile = new ToastLoginReqOAuthProfile();
        public ToastLoginReqOAuthData oAuthData = new ToastLoginReqOAuthData();
        /// <summary>
        /// Three nested parts follow the strings on the wire, in the order oAuthProfile, oAuthData,
        /// biData.
        /// </summary>
        public ToastLoginReqBiData biData = new ToastLoginReqBiData();
        
        #region 인터페이스 메소드 (Interface Methods)
        
		/// 
		/// 메시지 리턴.
		/// 
		/// 인터페이스 설명 부분 참고.
		/// 
		/// 메시지 아이디을 리턴한다.
		/// 

		override public int GetID()
		{
			// Its own constant, used as the prefix and as the expected value in Load.
			return nMsgID;
		}

        
        /// 
        /// 메시지 이름을 리턴한다.
        /// 
        override public string GetName()
        {
            // Literal name that must track the class name by hand.
            return "ReqToastMappingByOAuth";
        }
        
        /// 
        /// 길이 정보를 리턴한다.
        /// 
        /// 메시지의 길이 정보.
        override public int GetLength()
        {
            // One term per item in wire order, with the id term only for an unflagged message.
            int nLength = 0; 
            if( bSubMessageFlag == false ) 
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID) ;
            }
            
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientID, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientUUID, "utf-8");
            // endpoint is counted before token, as Save writes it.
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(endpoint, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(token, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(oAuthProfile);
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(oAuthData);
            // The last term; it must stay last to match Save and Load.
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(biData);
            return nLength;
        }
        
        /// 
        /// 바이너리 스트림으로 메시지를 쓴다.
        /// 
        /// 스트림
        override public void Save(System.IO.BinaryWriter stream)
        {
            if( bSubMessageFlag == false ) 
            {
                // The id is written in network byte order, as in the other classes.
                stream.Write( System.Net.IPAddress.HostToNetworkOrder(nMsgID) );
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, oAuthProvider, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveInt (stream, gameNo);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, clientID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, clientUUID, "utf-8");
            // endpoint is written before token here; a reader built from another class's order
            // would swap the two values without any error.
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, endpoint, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, token, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, reserved, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, oAuthProfile);
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, oAuthData);
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, biData);
        }
        
        /// 
        /// 바이너리 스트림으로 부터 메시지를 로딩한다.
        /// 
        /// 스트림
        override public void Load(System.IO.BinaryReader stream)
        {
            if( bSubMessageFlag == false ) 
            {
                // Reads and converts the four id bytes before comparing them.
                int nReadMsgID = System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
                if(  nReadMsgID != nMsgID )
                {
                    // Thrown before any field is read, so the fields keep their earlier values.
                    throw new XDR.XDRException("ReqToastMappingByOAuth.Load() - Invalid message identifier");
                }
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt (stream);
            clientID = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            clientUUID = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            // Reads endpoint and then token, the mirror of Save.
            endpoint = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            token = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            reserved = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, oAuthProfile);
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, oAuthData);
            // biData is filled in place as the final item.
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, biData);
        }
        
        /// 
        /// Sub 메시지 Flag을 설정한다.
        /// 
        /// Sub 메시지 여부
        override public void SetSubMessageFlag( bool bSubMessageFlag ) 
        {
            // Set it before GetLength or Save so that the counted size and the written bytes
            // agree.
            this.bSubMessageFlag = bSubMessageFlag ;
        }
        
        /// 
        /// Sub 메시지 Flag을 가지고 온다.
        /// 
        /// Sub 메시지 여부
        override public bool GetSubMessageFlag( ) 
        {
            // Returns the flag that decides whether the id prefix is present.
            return bSubMessageFlag;
        }
        #endregion
    } // End of ReqToastMappingByOAuth
    
    /// 
    /// ReqToastReMappingByOAuth
    /// 
    public sealed class ReqToastReMappingByOAuth : RENRELIA.XDR.IMessage
    {
        /// 
        /// 메시지 아이디
        /// 
        public const int nMsgID = 239772650; 
        
        /// 
        /// Sub 메시지 Flag
        /// 
        private bool bSubMessageFlag = false;
        
        /// <summary>
        /// Identical in layout to the mapping request except for the extra overwriteYN string
        /// between token and reserved.
        /// </summary>
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        public string clientID;
        public string clientUUID;
        public string endpoint;
        public string token;
        /// <summary>
        /// overwriteYN is an ordinary string encoded as UTF-8. The code places no limit on its
        /// content.
        /// </summary>
        public string overwriteYN;
        public string reserved;
        public ReqHeader header = new ReqHeader();
        public ToastLoginReqOAuthProfile oAuthProfile = new ToastLoginReqOAuthProfile();
        public ToastLoginReqOAuthData oAuthData = new ToastLoginReqOAuthData();
        /// <summary>
        /// Nested parts are written after reserved in the order oAuthProfile, oAuthData, biData.
        /// </summary>
        public ToastLoginReqBiData biData = new ToastLoginReqBiData();
        
        #region 인터페이스 메소드 (Interface Methods)
        
		/// 
		/// 메시지 리턴.
		/// 
		/// 인터페이스 설명 부분 참고.
		/// 
		/// 메시지 아이디을 리턴한다.
		/// 

		override public int GetID()
		{
			// Its own constant, which keeps an unflagged stream of this class from loading as
			// another class.
			return nMsgID;
		}

        
        /// 
        /// 메시지 이름을 리턴한다.
        /// 
        override public string GetName()
        {
            // Literal name, repeated in the Load exception text.
            return "ReqToastReMappingByOAuth";
        }
        
        /// 
        /// 길이 정보를 리턴한다.
        /// 
        /// 메시지의 길이 정보.
        override public int GetLength()
        {
            // Sums the same items Save writes, in the same order.
            int nLength = 0; 
            if( bSubMessageFlag == false ) 
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID) ;
            }
            
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientID, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientUUID, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(endpoint, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(token, "utf-8");
            // overwriteYN is counted between token and reserved, matching its slot in Save and
            // Load.
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(overwriteYN, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(oAuthProfile);
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(oAuthData);
            // The final term, for biData.
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(biData);
            return nLength;
        }
        
        /// 
        /// 바이너리 스트림으로 메시지를 쓴다.
        /// 
        /// 스트림
        override public void Save(System.IO.BinaryWriter stream)
        {
            if( bSubMessageFlag == false ) 
            {
                // The id goes out most significant byte first when the message is not flagged.
                stream.Write( System.Net.IPAddress.HostToNetworkOrder(nMsgID) );
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, oAuthProvider, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveInt (stream, gameNo);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, clientID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, clientUUID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, endpoint, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, token, "utf-8");
            // overwriteYN is written after token and before reserved.
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, overwriteYN, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, reserved, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, oAuthProfile);
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, oAuthData);
            // Last item written; Load reads it last.
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, biData);
        }
        
        /// 
        /// 바이너리 스트림으로 부터 메시지를 로딩한다.
        /// 
        /// 스트림
        override public void Load(System.IO.BinaryReader stream)
        {
            if( bSubMessageFlag == false ) 
            {
                // Consumes four bytes and converts them to host order for the comparison.
                int nReadMsgID = System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
                if(  nReadMsgID != nMsgID )
                {
                    // Thrown before any field changes.
                    throw new XDR.XDRException("ReqToastReMappingByOAuth.Load() - Invalid message identifier");
                }
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt (stream);
            clientID = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            clientUUID = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            endpoint = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            token = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            // Reads overwriteYN at the position Save wrote it, replacing any earlier value.
            overwriteYN = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            reserved = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, oAuthProfile);
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, oAuthData);
            // Fills the existing biData as the final step.
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, biData);
        }
        
        /// 
        /// Sub 메시지 Flag을 설정한다.
        /// 
        /// Sub 메시지 여부
        override public void SetSubMessageFlag( bool bSubMessageFlag ) 
        {
            // Both the writer and the reader must use the same value, or the first four bytes are
            // misread.
            this.bSubMessageFlag = bSubMessageFlag ;
        }
        
        /// 
        /// Sub 메시지 Flag을 가지고 온다.
        /// 
        /// Sub 메시지 여부
        override public bool GetSubMessageFlag( ) 
        {
            // Starts false, so the id prefix is present by default.
            return bSubMessageFlag;
        }
        #endregion
    } // End of ReqToastReMappingByOAuth
    
    /// 
    /// ReqToastLogout
    /// 
    public sealed class ReqToastLogout : RENRELIA.XDR.IMessage
    {
        /// 
        /// 메시지 아이디
        /// 
        public const int nMsgID = 146154330; 
        
        /// 
        /// Sub 메시지 Flag
        /// 
        private bool bSubMessageFlag = false;
        
        /// <summary>
        /// The smallest request here: no clientUUID, endpoint, reserved or OAuth parts. The wire
        /// order is header, serviceDomain, oAuthProvider, gameNo, clientID, token, biData.
        /// </summary>
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        public string clientID;
        /// <summary>
        /// token directly follows clientID, because this class has no clientUUID between them.
        /// </summary>
        public string token;
        public ReqHeader header = new ReqHeader();
        /// <summary>
        /// biData is the only nested part besides the header, and it comes last.
        /// </summary>
        public ToastLoginReqBiData biData = new ToastLoginReqBiData();
        
        #region 인터페이스 메소드 (Interface Methods)
        
		/// 
		/// 메시지 리턴.
		/// 
		/// 인터페이스 설명 부분 참고.
		/// 
		/// 메시지 아이디을 리턴한다.
		/// 

		override public int GetID()
		{
			// Its own constant, checked by Load on unflagged streams.
			return nMsgID;
		}

        
        /// 
        /// 메시지 이름을 리턴한다.
        /// 
        override public string GetName()
        {
            // Literal name, matching the class name and the Load exception text.
            return "ReqToastLogout";
        }
        
        /// 
        /// 길이 정보를 리턴한다.
        /// 
        /// 메시지의 길이 정보.
        override public int GetLength()
        {
            // Counts the optional id, the header, five scalar fields and biData.
            int nLength = 0; 
            if( bSubMessageFlag == false ) 
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID) ;
            }
            
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientID, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(token, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(biData);
            // The total should equal the bytes Save writes for the same flag and field values.
            return nLength;
        }
        
        /// 
        /// 바이너리 스트림으로 메시지를 쓴다.
        /// 
        /// 스트림
        override public void Save(System.IO.BinaryWriter stream)
        {
            if( bSubMessageFlag == false ) 
            {
                // Written only when the message is not flagged.
                stream.Write( System.Net.IPAddress.HostToNetworkOrder(nMsgID) );
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, oAuthProvider, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveInt (stream, gameNo);
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, clientID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString (stream, token, "utf-8");
            // biData is the last item written.
            RENRELIA.XDR.Translator.Serializer.SaveMessage (stream, biData);
        }
        
        /// 
        /// 바이너리 스트림으로 부터 메시지를 로딩한다.
        /// 
        /// 스트림
        override public void Load(System.IO.BinaryReader stream)
        {
            // The id check is skipped for a flagged message, which starts at the header.
            if( bSubMessageFlag == false ) 
            {
                int nReadMsgID = System.Net.IPAddress.NetworkToHostOrder( stream.ReadInt32() );
                if(  nReadMsgID != nMsgID )
                {
                    // Thrown after the four id bytes are read but before any field is touched.
                    throw new XDR.XDRException("ReqToastLogout.Load() - Invalid message identifier");
                }
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt (stream);
            clientID = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            token = RENRELIA.XDR.Translator.Serializer.LoadString (stream, "utf-8");
            // The last read, into the existing biData instance, which mirrors the end of Save.
            RENRELIA.XDR.Translator.Serializer.LoadMessage (stream, biData);
        }
        
        /// 
        /// Sub 메시지 Flag을 설정한다.
        /// 
        /// Sub 메시지 여부
        override public void SetSubMessageFlag( bool bSubMessageFlag ) 
        {
            // The flag applies to GetLength, Save and Load alike, so set it before any of them.
            this.bSubMessageFlag = bSubMessageFlag ;
        }
        
        /// 
        /// Sub 메시지 Flag을 가지고 온다.
        /// 
        /// Sub 메시지 여부
        override public bool GetSubMessageFlag( ) 
        {
            // Returns the flag that decides whether Save writes the id and Load checks it.
            return bSubMessageFlag;
        }
        #endregion
    } // End of ReqToastLogout
} // End of namespace
// End of File
