/*
 * Defines nine request messages that convert their public fields to a byte stream and back under
 * one contract: GetLength adds up the encoded size, Save writes the fields, and Load reads them
 * back in the same order. Each message starts with its own 32-bit identifier in big-endian order,
 * then its ReqHeader, then its fields. Both sides skip the identifier when the sub-message flag is
 * set. Strings use the shared Serializer with UTF-8 and nested messages use SaveMessage and
 * LoadMessage. The two profile-list requests hand-code a list of longs with a count in front.
 * Writer and reader must agree on the flag and the field order, because the stream carries no
 * field names.
 */
namespace RENRELIA.nomad_1_3 {
    /// <summary>
    /// Request carrying a service domain, provider, game number, two client identifiers and a
    /// token. On the wire the order is identifier, header, serviceDomain, oAuthProvider, gameNo,
    /// clientID, clientUUID, token.
    /// </summary>
    public sealed class ReqToastWithdrawAccount : RENRELIA.XDR.IMessage {
        /// <summary>
        /// Save writes this first and Load checks it first. Load rejects a stream whose first four
        /// bytes decode to any other value, so both ends must use the same number for this message.
        /// </summary>
        public const int nMsgID = 257179098;
        /// <summary>
        /// False unless SetSubMessageFlag changes it. When true, GetLength, Save and Load all leave
        /// the identifier out, and the message bytes begin directly with the header.
        /// </summary>
        private bool bSubMessageFlag;
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        public string clientID;
        public string clientUUID;
        public string token;
        /// <summary>
        /// Created with the instance, so GetLength, Save and LoadMessage have an object to work on.
        /// Load passes this instance to LoadMessage and fills it in place; it never assigns a new
        /// header.
        /// </summary>
        public ReqHeader header = new ReqHeader();
        public ReqToastWithdrawAccount() {
            bSubMessageFlag = false;
        }
        public override int GetID() {
            return nMsgID;
        }
        public override string GetName() {
            return "ReqToastWithdrawAccount";
        }
        /// <summary>
        /// Adds the size of each field in the same order Save writes them. If a field is added to
        /// or moved in Save without the same change here, the reported length no longer matches the
        /// bytes written.
        /// </summary>
        public override int GetLength() {
            int num = 0;
            if (!bSubMessageFlag) {
                num += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            num += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientID, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientUUID, "utf-8");
            return num + RENRELIA.XDR.Translator.Serializer.GetStringLength(token, "utf-8");
        }
        public override void Save(System.IO.BinaryWriter stream) {
            if (!bSubMessageFlag) {
                // HostToNetworkOrder converts the value to big-endian before BinaryWriter writes
                // its four bytes, so the identifier goes out most significant byte first on any
                // host.
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            // The header always comes right after the identifier, or first of all for a
            // sub-message, ahead of every other field.
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthProvider, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, clientID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, clientUUID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, token, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream) {
            if (!bSubMessageFlag) {
                // Reads four bytes and reverses the big-endian conversion from Save. If the stream
                // holds fewer than four bytes, ReadInt32 throws EndOfStreamException before the
                // comparison runs.
                int num = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (num != nMsgID) {
                    // By the time this throws, the four identifier bytes are consumed but no field
                    // of this object has changed.
                    throw new RENRELIA.XDR.XDRException("ReqToastWithdrawAccount.Load() - Invalid message identifier");
                }
            }
            // The reads below must follow Save's order exactly. The stream has no field tags, so
            // swapping two reads would put one field's bytes into another.
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
            clientID = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            clientUUID = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            token = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        }
        /// <summary>
        /// Set this the same way on the writing and the reading side. If a reader expects an
        /// identifier that was never written, it takes the first four header bytes as the
        /// identifier and compares them with nMsgID.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag) {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag() {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Matches the withdraw request up to gameNo. After that it carries three device strings,
    /// machineID, mac and udid, in place of the client ID, UUID and token.
    /// </summary>
    public sealed class ReqToastGetDefaultMemberNo : RENRELIA.XDR.IMessage {
        /// <summary>
        /// Load accepts a stream for this type only when its first four bytes, read big-endian,
        /// equal this value.
        /// </summary>
        public const int nMsgID = 26012090;
        private bool bSubMessageFlag;
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        public string machineID;
        public string mac;
        public string udid;
        public ReqHeader header = new ReqHeader();
        public ReqToastGetDefaultMemberNo() {
            bSubMessageFlag = false;
        }
        public override int GetID() {
            return nMsgID;
        }
        public override string GetName() {
            return "ReqToastGetDefaultMemberNo";
        }
        /// <summary>
        /// Counts the identifier (unless this is a sub-message), the header, two strings, the game
        /// number and three device strings. The order is the one Save and Load use.
        /// </summary>
        public override int GetLength() {
            int num = 0;
            if (!bSubMessageFlag) {
                num += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            num += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(machineID, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(mac, "utf-8");
            return num + RENRELIA.XDR.Translator.Serializer.GetStringLength(udid, "utf-8");
        }
        public override void Save(System.IO.BinaryWriter stream) {
            if (!bSubMessageFlag) {
                // This is the same big-endian identifier write used by every message in this file.
                // It is left out entirely for a sub-message.
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthProvider, "utf-8");
            // gameNo goes through SaveInt rather than a raw stream.Write, matching the LoadInt
            // call that reads it back.
            RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, machineID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, mac, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, udid, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream) {
            if (!bSubMessageFlag) {
                // A stream that holds another message type fails here, because its first four
                // bytes carry that type's identifier.
                int num = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (num != nMsgID) {
                    throw new RENRELIA.XDR.XDRException("ReqToastGetDefaultMemberNo.Load() - Invalid message identifier");
                }
            }
            // Fields are read in the order Save wrote them: header, serviceDomain, oAuthProvider,
            // gameNo, machineID, mac, udid.
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
            machineID = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            mac = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            udid = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(bool bSubMessageFlag) {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag() {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// The largest request here. After the shared prefix and the three device strings it adds
    /// clientID, endpoint and reserved. Three nested message objects follow, after all the strings.
    /// </summary>
    public sealed class ReqToastMappingDeviceToIdpId : RENRELIA.XDR.IMessage {
        public const int nMsgID = 234809002;
        private bool bSubMessageFlag;
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        public string machineID;
        public string mac;
        public string udid;
        public string clientID;
        public string endpoint;
        public string reserved;
        public ReqHeader header = new ReqHeader();
        /// <summary>
        /// Like header, these three nested objects are created with the instance, and Load fills
        /// them in place. Their own byte layouts come from their types.
        /// </summary>
        public ToastLoginReqOAuthProfile oAuthProfile = new ToastLoginReqOAuthProfile();
        public ToastLoginReqOAuthData oAuthData = new ToastLoginReqOAuthData();
        public ToastLoginReqBiData biData = new ToastLoginReqBiData();
        public ReqToastMappingDeviceToIdpId() {
            bSubMessageFlag = false;
        }
        public override int GetID() {
            return nMsgID;
        }
        public override string GetName() {
            return "ReqToastMappingDeviceToIdpId";
        }
        /// <summary>
        /// Counts the nine plain fields first, then each nested object through GetMessageLength, in
        /// the position Save writes it, after the reserved string.
        /// </summary>
        public override int GetLength() {
            int num = 0;
            if (!bSubMessageFlag) {
                num += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            num += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(machineID, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(mac, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(udid, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(clientID, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(endpoint, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetMessageLength(oAuthProfile);
            num += RENRELIA.XDR.Translator.Serializer.GetMessageLength(oAuthData);
            return num + RENRELIA.XDR.Translator.Serializer.GetMessageLength(biData);
        }
        public override void Save(System.IO.BinaryWriter stream) {
            if (!bSubMessageFlag) {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            // The header precedes the nine plain fields: seven strings, plus gameNo as an int in
            // third place.
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthProvider, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, machineID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, mac, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, udid, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, clientID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, endpoint, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");
            // The nested objects are written last, in the order oAuthProfile, oAuthData, biData.
            // Load reads them in the same order.
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, oAuthProfile);
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, oAuthData);
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, biData);
        }
        public override void Load(System.IO.BinaryReader stream) {
            if (!bSubMessageFlag) {
                int num = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (num != nMsgID) {
                    throw new RENRELIA.XDR.XDRException("ReqToastMappingDeviceToIdpId.Load() - Invalid message identifier");
                }
            }
            // Reads mirror the Save sequence one for one. Moving any line here without moving the
            // matching Save line changes which bytes each field receives.
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
            machineID = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            mac = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            udid = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            clientID = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            endpoint = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            reserved = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            // Loads into the existing nested instances in the order Save wrote them. The reads
            // continue from wherever the reserved string ended.
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, oAuthProfile);
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, oAuthData);
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, biData);
        }
        public override void SetSubMessageFlag(bool bSubMessageFlag) {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag() {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Carries the shared prefix, the three device strings and a reserved string. The field list is
    /// the same as ReqToastResetDevice's, so on the wire only the identifier tells the two apart.
    /// </summary>
    public sealed class ReqToastReleaseDevice : RENRELIA.XDR.IMessage {
        /// <summary>
        /// This identifier is the only part of the stream that separates this request from
        /// ReqToastResetDevice, which has identical fields.
        /// </summary>
        public const int nMsgID = 176880954;
        private bool bSubMessageFlag;
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        public string machineID;
        public string mac;
        public string udid;
        public string reserved;
        public ReqHeader header = new ReqHeader();
        public ReqToastReleaseDevice() {
            bSubMessageFlag = false;
        }
        public override int GetID() {
            return nMsgID;
        }
        public override string GetName() {
            return "ReqToastReleaseDevice";
        }
        /// <summary>
        /// The sum covers the identifier if present, the header, six strings and one int, in Save's
        /// order.
        /// </summary>
        public override int GetLength() {
            int num = 0;
            if (!bSubMessageFlag) {
                num += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            num += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(machineID, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(mac, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(udid, "utf-8");
            return num + RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
        }
        public override void Save(System.IO.BinaryWriter stream) {
            if (!bSubMessageFlag) {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthProvider, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, machineID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, mac, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, udid, "utf-8");
            // reserved is the last field, so a reader that stops after udid leaves these bytes
            // unread.
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream) {
            if (!bSubMessageFlag) {
                // The identifier is compared before anything else, which stops a
                // ReqToastResetDevice stream from loading into this type.
                int num = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (num != nMsgID) {
                    throw new RENRELIA.XDR.XDRException("ReqToastReleaseDevice.Load() - Invalid message identifier");
                }
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
            machineID = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            mac = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            udid = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            // The final read. After it the stream sits just past this message's last byte.
            reserved = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(bool bSubMessageFlag) {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag() {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// The smallest of the account requests. After the header it holds serviceDomain,
    /// oAuthProvider, gameNo and a toastNo string.
    /// </summary>
    public sealed class ReqWithdrawAccountForToast : RENRELIA.XDR.IMessage {
        public const int nMsgID = 79721018;
        private bool bSubMessageFlag;
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        /// <summary>
        /// Both Save and Load treat this as a UTF-8 string, not a number.
        /// </summary>
        public string toastNo;
        public ReqHeader header = new ReqHeader();
        public ReqWithdrawAccountForToast() {
            bSubMessageFlag = false;
        }
        public override int GetID() {
            return nMsgID;
        }
        public override string GetName() {
            return "ReqWithdrawAccountForToast";
        }
        /// <summary>
        /// Counts the identifier if present, the header, two strings, one int and the toastNo
        /// string.
        /// </summary>
        public override int GetLength() {
            int num = 0;
            if (!bSubMessageFlag) {
                num += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            num += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            return num + RENRELIA.XDR.Translator.Serializer.GetStringLength(toastNo, "utf-8");
        }
        public override void Save(System.IO.BinaryWriter stream) {
            if (!bSubMessageFlag) {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthProvider, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
            // toastNo goes out as a string after gameNo, which makes it the last field written.
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, toastNo, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream) {
            if (!bSubMessageFlag) {
                // Converts the four identifier bytes back from big-endian before comparing them
                // with nMsgID.
                int num = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (num != nMsgID) {
                    throw new RENRELIA.XDR.XDRException("ReqWithdrawAccountForToast.Load() - Invalid message identifier");
                }
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
            // Read last to match Save. Its value replaces whatever toastNo held before Load.
            toastNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(bool bSubMessageFlag) {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag() {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Same byte layout as ReqToastReleaseDevice, with only nMsgID differing. With the sub-message
    /// flag set, the two produce the same bytes for the same field values.
    /// </summary>
    public sealed class ReqToastResetDevice : RENRELIA.XDR.IMessage {
        /// <summary>
        /// Only this value lets a reader tell a reset request from a release request.
        /// </summary>
        public const int nMsgID = 227751146;
        private bool bSubMessageFlag;
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        public string machineID;
        public string mac;
        public string udid;
        public string reserved;
        public ReqHeader header = new ReqHeader();
        public ReqToastResetDevice() {
            bSubMessageFlag = false;
        }
        public override int GetID() {
            return nMsgID;
        }
        public override string GetName() {
            return "ReqToastResetDevice";
        }
        /// <summary>
        /// Same size formula as ReqToastReleaseDevice, apart from whichever identifier is counted.
        /// </summary>
        public override int GetLength() {
            int num = 0;
            if (!bSubMessageFlag) {
                num += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            num += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(machineID, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(mac, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(udid, "utf-8");
            return num + RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
        }
        /// <summary>
        /// With the flag false the first four bytes are this type's identifier. With it true the
        /// header is written first.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream) {
            if (!bSubMessageFlag) {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthProvider, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, machineID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, mac, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, udid, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream) {
            if (!bSubMessageFlag) {
                // A stream written by ReqToastReleaseDevice fails here and nowhere later, because
                // all the bytes after the identifier would parse alike.
                int num = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (num != nMsgID) {
                    throw new RENRELIA.XDR.XDRException("ReqToastResetDevice.Load() - Invalid message identifier");
                }
            }
            // Each field is read in the order Save wrote it, starting with the header.
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
            machineID = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            mac = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            udid = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            reserved = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(bool bSubMessageFlag) {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag() {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Unlike the other requests, this one has no oAuthProvider or gameNo. After the header come
    /// serviceDomain and three key strings, in the order deviceKey, upperKey, lowerKey.
    /// </summary>
    public sealed class ReqToastGetValidDeviceKey : RENRELIA.XDR.IMessage {
        public const int nMsgID = 26363306;
        private bool bSubMessageFlag;
        public string serviceDomain;
        public string deviceKey;
        public string upperKey;
        public string lowerKey;
        public ReqHeader header = new ReqHeader();
        public ReqToastGetValidDeviceKey() {
            bSubMessageFlag = false;
        }
        public override int GetID() {
            return nMsgID;
        }
        public override string GetName() {
            return "ReqToastGetValidDeviceKey";
        }
        /// <summary>
        /// The size is the identifier if present, the header and four strings. There is no int
        /// field in this message.
        /// </summary>
        public override int GetLength() {
            int num = 0;
            if (!bSubMessageFlag) {
                num += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            num += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(deviceKey, "utf-8");
            num += RENRELIA.XDR.Translator.Serializer.GetStringLength(upperKey, "utf-8");
            return num + RENRELIA.XDR.Translator.Serializer.GetStringLength(lowerKey, "utf-8");
        }
        public override void Save(System.IO.BinaryWriter stream) {
            if (!bSubMessageFlag) {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
            // The three key strings are written one after another with nothing between them other
            // than what SaveString adds.
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, deviceKey, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, upperKey, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, lowerKey, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream) {
            if (!bSubMessageFlag) {
                int num = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (num != nMsgID) {
                    throw new RENRELIA.XDR.XDRException("ReqToastGetValidDeviceKey.Load() - Invalid message identifier");
                }
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            // The key strings are read in the same order as saved. Swapping upperKey and lowerKey
            // here would silently exchange their values.
            deviceKey = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            upperKey = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            lowerKey = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(bool bSubMessageFlag) {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag() {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Carries a list of member numbers and the requester's own number. On the wire the requester
    /// comes before the list, even though the list field is declared first.
    /// </summary>
    public sealed class ReqGetProfileList : RENRELIA.XDR.IMessage {
        public const int nMsgID = 254965178;
        private bool bSubMessageFlag;
        /// <summary>
        /// Load clears and refills this list in place, so any other reference to it sees the loaded
        /// contents.
        /// </summary>
        public System.Collections.Generic.List<long> memberNoList = new System.Collections.Generic.List<long>();
        public long requesterMemberNo;
        public ReqHeader header = new ReqHeader();
        public ReqGetProfileList() {
            bSubMessageFlag = false;
        }
        public override int GetID() {
            return nMsgID;
        }
        public override string GetName() {
            return "ReqGetProfileList";
        }
        /// <summary>
        /// Adds the identifier if present, the header, the requester number, a fixed count prefix
        /// and one GetLongLength per entry. For three entries that is 4 plus three GetLongLength
        /// values after the requester.
        /// </summary>
        public override int GetLength() {
            int num = 0;
            if (!bSubMessageFlag) {
                num += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            num += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            num += RENRELIA.XDR.Translator.Serializer.GetLongLength(requesterMemberNo);
            // The 4 is the count prefix. Save writes it with a raw stream.Write of an int, which
            // BinaryWriter writes as four bytes.
            num += 4;
            foreach (long memberNo in memberNoList) {
                num += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
            }
            return num;
        }
        public override void Save(System.IO.BinaryWriter stream) {
            if (!bSubMessageFlag) {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveLong(stream, requesterMemberNo);
            // The count is written big-endian through HostToNetworkOrder, matching the
            // NetworkToHostOrder read in Load. The entries follow with no terminator, so the count
            // alone marks where the list ends.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(memberNoList.Count));
            foreach (long item in memberNoList) {
                RENRELIA.XDR.Translator.Serializer.SaveLong(stream, item);
            }
        }
        public override void Load(System.IO.BinaryReader stream) {
            if (!bSubMessageFlag) {
                int num = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (num != nMsgID) {
                    throw new RENRELIA.XDR.XDRException("ReqGetProfileList.Load() - Invalid message identifier");
                }
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            requesterMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
            // Clearing first means a reused instance ends up holding only the loaded entries
            // instead of adding them to earlier ones.
            memberNoList.Clear();
            // Reads the entry count written by Save. A count of zero, or a negative value, runs
            // the loop below no times and leaves the list empty.
            int num2 = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            int num3 = 0;
            // Reads exactly num2 longs, one per loop. For a count of 2, it reads two values and
            // appends them in stream order.
            while (num3 < num2) {
                long item = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
                memberNoList.Add(item);
                num3++;
            }
        }
        public override void SetSubMessageFlag(bool bSubMessageFlag) {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag() {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Extends the ReqGetProfileList layout with a realTime boolean, written after the last list
    /// entry, and uses its own identifier.
    /// </summary>
    public sealed class ReqGetProfileList2 : RENRELIA.XDR.IMessage {
        public const int nMsgID = 227880874;
        private bool bSubMessageFlag;
        public System.Collections.Generic.List<long> memberNoList = new System.Collections.Generic.List<long>();
        public long requesterMemberNo;
        public bool realTime;
        public ReqHeader header = new ReqHeader();
        public ReqGetProfileList2() {
            bSubMessageFlag = false;
        }
        public override int GetID() {
            return nMsgID;
        }
        public override string GetName() {
            return "ReqGetProfileList2";
        }
        public override int GetLength() {
            int num = 0;
            if (!bSubMessageFlag) {
                num += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            // Apart from the realTime term at the end, this counts the same fields as
            // ReqGetProfileList: header, requester and a four-byte count plus one long per entry.
            num += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            num += RENRELIA.XDR.Translator.Serializer.GetLongLength(requesterMemberNo);
            num += 4;
            foreach (long memberNo in memberNoList) {
                num += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
            }
            // realTime is counted last, matching its place after the list in both Save and Load.
            return num + RENRELIA.XDR.Translator.Serializer.GetBooleanLength(realTime);
        }
        public override void Save(System.IO.BinaryWriter stream) {
            if (!bSubMessageFlag) {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveLong(stream, requesterMemberNo);
            // The count goes out big-endian and must equal the number of longs that follow, or
            // Load puts list bytes into realTime.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(memberNoList.Count));
            foreach (long item in memberNoList) {
                RENRELIA.XDR.Translator.Serializer.SaveLong(stream, item);
            }
            // Written after the loop, so its position depends on how many entries the list holds.
            RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, realTime);
        }
        public override void Load(System.IO.BinaryReader stream) {
            if (!bSubMessageFlag) {
                int num = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (num != nMsgID) {
                    throw new RENRELIA.XDR.XDRException("ReqGetProfileList2.Load() - Invalid message identifier");
                }
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            requesterMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
            // Clearing before the reads stops entries from an earlier Load on the same instance
            // from staying in the list.
            memberNoList.Clear();
            // The count read here decides how many longs the loop takes before realTime is read.
            int num2 = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            int num3 = 0;
            while (num3 < num2) {
                long item = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
                memberNoList.Add(item);
                num3++;
            }
            // Read only after all num2 entries. A count that does not match the data changes which
            // bytes become realTime.
            realTime = RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
        }
        /// <summary>
        /// The sub-message setting works here exactly as in the other request types: when true, no
        /// identifier is written, counted or checked.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag) {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag() {
            return bSubMessageFlag;
        }
    }
}
