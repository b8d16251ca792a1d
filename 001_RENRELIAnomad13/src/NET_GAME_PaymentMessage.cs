/*
 * Defines payment wire messages that each measure, write and read their own fields in one fixed
 * order through the shared Serializer helpers. A message sent on its own starts with a 4-byte
 * identifier in network byte order, and Load checks it before touching any field. Setting the
 * sub-message flag drops that identifier from all three operations. Lists go out as a 4-byte count
 * followed by each element in turn. The answer messages nest an AnsHeader and a result message,
 * which are saved after the identifier and loaded in place. GetLength, Save and Load must name the
 * same fields in the same order, or the measured size and the reader drift away from what was
 * written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// One product as a flat run of primitive fields followed by a counted list of ItemInfo
    /// entries; it is the element type that ProductInfoResult repeats.
    /// </summary>
    public sealed class ProductInfo : IMessage
    {
        /// <summary>
        /// Written at the head of the stream when the object is sent on its own and compared on
        /// Load; changing it makes streams written with the old value fail to load.
        /// </summary>
        public const int nMsgID = 23448938;

        /// <summary>
        /// When true, the identifier is neither counted, written nor expected, so the bytes start
        /// directly with gameNo; writer and reader must agree on this flag or every later field is
        /// read from the wrong offset.
        /// </summary>
        bool bSubMessageFlag;
        public int gameNo;
        public string storeId;
        public string productId;
        public string currency;
        public string deleteYn;
        public double price;
        public string productName;
        public string productDescription;
        public string productInformation;
        public long validStartDate;
        public long validEndDate;
        /// <summary>
        /// Created with the object so GetLength and Save can walk it without a null check; Load
        /// clears and refills this same list rather than replacing it.
        /// </summary>
        public List<ItemInfo> itemInfoList = new List<ItemInfo>();

        public ProductInfo()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override String GetName()
        {
            return "ProductInfo";
        }

        /// <summary>
        /// Adds up the encoded size of each field in exactly the order Save writes them, so the
        /// total matches the bytes Save produces as long as both lists stay aligned.
        /// </summary>
        public override int GetLength()
        {
            int nTotalLength = 0;
            if (!bSubMessageFlag) { nTotalLength += Serializer.GetIntLength(nMsgID); }
            nTotalLength += Serializer.GetIntLength(gameNo);
            nTotalLength += Serializer.GetStringLength(storeId, "utf-8");
            nTotalLength += Serializer.GetStringLength(productId, "utf-8");
            nTotalLength += Serializer.GetStringLength(currency, "utf-8");
            nTotalLength += Serializer.GetStringLength(deleteYn, "utf-8");
            nTotalLength += Serializer.GetDoubleLength(price);
            nTotalLength += Serializer.GetStringLength(productName, "utf-8");
            nTotalLength += Serializer.GetStringLength(productDescription, "utf-8");
            nTotalLength += Serializer.GetStringLength(productInformation, "utf-8");
            nTotalLength += Serializer.GetLongLength(validStartDate);
            nTotalLength += Serializer.GetLongLength(validEndDate);
            // Save writes the item count with a plain BinaryWriter.Write of an int, which always
            // takes 4 bytes, so it is counted as a constant; with an empty list these 4 bytes are
            // all the list contributes.
            nTotalLength += 4;
            foreach (IMessage message in itemInfoList)
            {
                nTotalLength += Serializer.GetMessageLength(message);
            }
            return nTotalLength;
        }

        public override void Save(BinaryWriter stream)
        {
            // HostToNetworkOrder swaps the bytes on a little-endian host, so the identifier
            // reaches the stream big-endian, which is what NetworkToHostOrder in Load expects.
            if (!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); }
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveString(stream, storeId, "utf-8");
            Serializer.SaveString(stream, productId, "utf-8");
            Serializer.SaveString(stream, currency, "utf-8");
            Serializer.SaveString(stream, deleteYn, "utf-8");
            Serializer.SaveDouble(stream, price);
            Serializer.SaveString(stream, productName, "utf-8");
            Serializer.SaveString(stream, productDescription, "utf-8");
            Serializer.SaveString(stream, productInformation, "utf-8");
            Serializer.SaveLong(stream, validStartDate);
            Serializer.SaveLong(stream, validEndDate);
            // The count precedes the elements so the reader knows how many ItemInfo objects to
            // build; for three items the stream holds 3 and then three encoded items.
            stream.Write(IPAddress.HostToNetworkOrder(itemInfoList.Count));
            foreach (IMessage message in itemInfoList)
            {
                Serializer.SaveMessage(stream, message);
            }
        }

        public override void Load(BinaryReader stream)
        {
            // The identifier is checked before any assignment, so on a mismatch the XDRException
            // leaves every field holding its previous value.
            if (!bSubMessageFlag)
            {
                int nMsgIDTemp = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDTemp != nMsgID) { throw new XDRException("ProductInfo.Load() - Invalid message identifier"); }
            }
            gameNo = Serializer.LoadInt(stream);
            storeId = Serializer.LoadString(stream, "utf-8");
            productId = Serializer.LoadString(stream, "utf-8");
            currency = Serializer.LoadString(stream, "utf-8");
            deleteYn = Serializer.LoadString(stream, "utf-8");
            price = Serializer.LoadDouble(stream);
            productName = Serializer.LoadString(stream, "utf-8");
            productDescription = Serializer.LoadString(stream, "utf-8");
            productInformation = Serializer.LoadString(stream, "utf-8");
            validStartDate = Serializer.LoadLong(stream);
            validEndDate = Serializer.LoadLong(stream);
            // Cleared first so loading into a reused object replaces the old items instead of
            // appending to them.
            itemInfoList.Clear();
            // A count of zero or a negative count leaves the loop unrun and the list empty.
            int nTempCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nTempCount; i++)
            {
                // A new ItemInfo for each entry keeps every list element a distinct object filled
                // by LoadMessage.
                ItemInfo message = new ItemInfo();
                Serializer.LoadMessage(stream, message);
                itemInfoList.Add(message);
            }
        }

        /// <summary>
        /// Takes effect only for later calls, since GetLength, Save and Load each test the flag as
        /// their first step; set it before measuring or writing.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }

    /// <summary>
    /// Wraps a counted list of ProductInfo entries and nothing else; AnsPaymentProductInfo,
    /// AnsPaymentProductByTierAmt and AnsPaymentProductByProductId each carry one.
    /// </summary>
    public sealed class ProductInfoResult : IMessage
    {
        public const int nMsgID = 160290826;

        bool bSubMessageFlag;
        public List<ProductInfo> productInfoList = new List<ProductInfo>();

        public ProductInfoResult()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override String GetName()
        {
            return "ProductInfoResult";
        }

        /// <summary>
        /// With two products sent on its own, the total is the identifier length, plus 4 for the
        /// count, plus GetMessageLength of each product; an empty list gives the identifier length
        /// plus 4.
        /// </summary>
        public override int GetLength()
        {
            int nTotalLength = 0;
            if (!bSubMessageFlag) { nTotalLength += Serializer.GetIntLength(nMsgID); }
            nTotalLength += 4;
            foreach (IMessage message in productInfoList)
            {
                nTotalLength += Serializer.GetMessageLength(message);
            }
            return nTotalLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); }
            // The count is written raw in network order, matching the constant 4 added in
            // GetLength and the ReadInt32 in Load.
            stream.Write(IPAddress.HostToNetworkOrder(productInfoList.Count));
            foreach (IMessage message in productInfoList)
            {
                Serializer.SaveMessage(stream, message);
            }
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDTemp = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDTemp != nMsgID) { throw new XDRException("ProductInfoResult.Load() - Invalid message identifier"); }
            }
            // Clearing before reading means a reused result holds only the products from this
            // stream.
            productInfoList.Clear();
            int nTempCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nTempCount; i++)
            {
                // Each product is built fresh and filled by LoadMessage before it is added, so no
                // two entries share state.
                ProductInfo message = new ProductInfo();
                Serializer.LoadMessage(stream, message);
                productInfoList.Add(message);
            }
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }

    /// <summary>
    /// A payment outcome as five strings and one long with no nested messages; AnsPreparePayment,
    /// AnsPaymentAddItemByMashup, AnsCheckPaymentTx and AnsRedemption embed it.
    /// </summary>
    public sealed class PaymentResult : IMessage
    {
        public const int nMsgID = 124691146;

        bool bSubMessageFlag;
        public string paymentStatus;
        public long txId;
        public string productId;
        public string message;
        public string jsonInfos;
        public string returnUrl;

        public PaymentResult()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override String GetName()
        {
            return "PaymentResult";
        }

        /// <summary>
        /// The order is paymentStatus, txId, productId, message, jsonInfos, returnUrl, the same as
        /// in Save and Load; a new field must go in at the same position in all three methods.
        /// </summary>
        public override int GetLength()
        {
            int nTotalLength = 0;
            if (!bSubMessageFlag) { nTotalLength += Serializer.GetIntLength(nMsgID); }
            nTotalLength += Serializer.GetStringLength(paymentStatus, "utf-8");
            nTotalLength += Serializer.GetLongLength(txId);
            nTotalLength += Serializer.GetStringLength(productId, "utf-8");
            nTotalLength += Serializer.GetStringLength(message, "utf-8");
            nTotalLength += Serializer.GetStringLength(jsonInfos, "utf-8");
            nTotalLength += Serializer.GetStringLength(returnUrl, "utf-8");
            return nTotalLength;
        }

        /// <summary>
        /// Every string is saved as utf-8, and Load reads with the same encoding; changing it in
        /// only one place corrupts the text of every later field.
        /// </summary>
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); }
            Serializer.SaveString(stream, paymentStatus, "utf-8");
            Serializer.SaveLong(stream, txId);
            Serializer.SaveString(stream, productId, "utf-8");
            Serializer.SaveString(stream, message, "utf-8");
            Serializer.SaveString(stream, jsonInfos, "utf-8");
            Serializer.SaveString(stream, returnUrl, "utf-8");
        }

        /// <summary>
        /// The fields are read back in the order Save wrote them, and the identifier test runs
        /// first, so a wrong message type throws before any field is overwritten.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDTemp = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDTemp != nMsgID) { throw new XDRException("PaymentResult.Load() - Invalid message identifier"); }
            }
            paymentStatus = Serializer.LoadString(stream, "utf-8");
            txId = Serializer.LoadLong(stream);
            productId = Serializer.LoadString(stream, "utf-8");
            message = Serializer.LoadString(stream, "utf-8");
            jsonInfos = Serializer.LoadString(stream, "utf-8");
            returnUrl = Serializer.LoadString(stream, "utf-8");
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }

    /// <summary>
    /// Pairs an AnsHeader with a ProductInfoResult; both are created with the object, so Save and
    /// GetLength never meet a null part.
    /// </summary>
    public sealed class AnsPaymentProductInfo : IMessage
    {
        public const int nMsgID = 211397274;

        bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public ProductInfoResult productInfoResult = new ProductInfoResult();

        public AnsPaymentProductInfo()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override String GetName()
        {
            return "AnsPaymentProductInfo";
        }

        public override int GetLength()
        {
            int nTotalLength = 0;
            if (!bSubMessageFlag) { nTotalLength += Serializer.GetIntLength(nMsgID); }
            // Nested sizes come from GetMessageLength, so whatever the Serializer writes around a
            // nested message is included and the total stays equal to what Save writes.
            nTotalLength += Serializer.GetMessageLength(header);
            nTotalLength += Serializer.GetMessageLength(productInfoResult);
            return nTotalLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); }
            // The header goes before the product result, and Load reads in the same order;
            // swapping either side misreads both parts.
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, productInfoResult);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDTemp = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDTemp != nMsgID) { throw new XDRException("AnsPaymentProductInfo.Load() - Invalid message identifier"); }
            }
            // Loads into the existing header and result instances instead of assigning new ones,
            // so code holding references to them sees the loaded values.
            Serializer.LoadMessage(stream, header);
            Serializer.LoadMessage(stream, productInfoResult);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }

    /// <summary>
    /// Header plus PaymentResult, the same body layout as AnsPaymentAddItemByMashup,
    /// AnsCheckPaymentTx and AnsRedemption; only the identifier tells these four apart on the
    /// stream.
    /// </summary>
    public sealed class AnsPreparePayment : IMessage
    {
        public const int nMsgID = 87196842;

        bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public PaymentResult paymentResult = new PaymentResult();

        public AnsPreparePayment()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override String GetName()
        {
            return "AnsPreparePayment";
        }

        public override int GetLength()
        {
            int nTotalLength = 0;
            if (!bSubMessageFlag) { nTotalLength += Serializer.GetIntLength(nMsgID); }
            // The header length is counted before the payment result, the same order Save writes
            // them.
            nTotalLength += Serializer.GetMessageLength(header);
            nTotalLength += Serializer.GetMessageLength(paymentResult);
            return nTotalLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, paymentResult);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDTemp = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // A stream holding another header-plus-PaymentResult message fails here, because
                // past the identifier its body would parse the same way.
                if (nMsgIDTemp != nMsgID) { throw new XDRException("AnsPreparePayment.Load() - Invalid message identifier"); }
            }
            Serializer.LoadMessage(stream, header);
            Serializer.LoadMessage(stream, paymentResult);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }

    /// <summary>
    /// Another header-plus-PaymentResult answer; its layout matches AnsPreparePayment field for
    /// field, so any change to one body should be weighed against the others.
    /// </summary>
    public sealed class AnsPaymentAddItemByMashup : IMessage
    {
        public const int nMsgID = 29610730;

        bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public PaymentResult paymentResult = new PaymentResult();

        public AnsPaymentAddItemByMashup()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override String GetName()
        {
            return "AnsPaymentAddItemByMashup";
        }

        public override int GetLength()
        {
            int nTotalLength = 0;
            // The identifier length is left out when this object is embedded as a sub-message,
            // matching Save and Load.
            if (!bSubMessageFlag) { nTotalLength += Serializer.GetIntLength(nMsgID); }
            nTotalLength += Serializer.GetMessageLength(header);
            nTotalLength += Serializer.GetMessageLength(paymentResult);
            return nTotalLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, paymentResult);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Reading the identifier consumes 4 bytes, so the nested header starts right after
                // it, at the same offset Save used.
                int nMsgIDTemp = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDTemp != nMsgID) { throw new XDRException("AnsPaymentAddItemByMashup.Load() - Invalid message identifier"); }
            }
            Serializer.LoadMessage(stream, header);
            Serializer.LoadMessage(stream, paymentResult);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }

    /// <summary>
    /// Header plus PaymentResult again; the shared PaymentResult type means a field added there
    /// changes the body of all four answers that embed it.
    /// </summary>
    public sealed class AnsCheckPaymentTx : IMessage
    {
        public const int nMsgID = 130448554;

        bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public PaymentResult paymentResult = new PaymentResult();

        public AnsCheckPaymentTx()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override String GetName()
        {
            return "AnsCheckPaymentTx";
        }

        public override int GetLength()
        {
            int nTotalLength = 0;
            if (!bSubMessageFlag) { nTotalLength += Serializer.GetIntLength(nMsgID); }
            nTotalLength += Serializer.GetMessageLength(header);
            nTotalLength += Serializer.GetMessageLength(paymentResult);
            return nTotalLength;
        }

        public override void Save(BinaryWriter stream)
        {
            // The identifier is written only for a top-level message; as a sub-message the body
            // begins directly with the header.
            if (!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, paymentResult);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDTemp = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDTemp != nMsgID) { throw new XDRException("AnsCheckPaymentTx.Load() - Invalid message identifier"); }
            }
            // The nested messages are read in the same header-then-result order that Save used.
            Serializer.LoadMessage(stream, header);
            Serializer.LoadMessage(stream, paymentResult);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }

    /// <summary>
    /// Carries only an AnsHeader, so its body after the optional identifier is just the header's
    /// encoding.
    /// </summary>
    public sealed class AnsPaymentWriteLog : IMessage
    {
        public const int nMsgID = 198647610;

        bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();

        public AnsPaymentWriteLog()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override String GetName()
        {
            return "AnsPaymentWriteLog";
        }

        public override int GetLength()
        {
            int nTotalLength = 0;
            if (!bSubMessageFlag) { nTotalLength += Serializer.GetIntLength(nMsgID); }
            // The total is the optional identifier plus the header length; no result message
            // follows.
            nTotalLength += Serializer.GetMessageLength(header);
            return nTotalLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); }
            Serializer.SaveMessage(stream, header);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDTemp = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDTemp != nMsgID) { throw new XDRException("AnsPaymentWriteLog.Load() - Invalid message identifier"); }
            }
            // Only the header is read; any bytes after it are left in the stream for the caller.
            Serializer.LoadMessage(stream, header);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }

    /// <summary>
    /// Header plus PaymentResult with its own identifier; the body is read and written exactly like
    /// the other three PaymentResult answers.
    /// </summary>
    public sealed class AnsRedemption : IMessage
    {
        public const int nMsgID = 113532458;

        bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public PaymentResult paymentResult = new PaymentResult();

        public AnsRedemption()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override String GetName()
        {
            return "AnsRedemption";
        }

        public override int GetLength()
        {
            int nTotalLength = 0;
            if (!bSubMessageFlag) { nTotalLength += Serializer.GetIntLength(nMsgID); }
            nTotalLength += Serializer.GetMessageLength(header);
            nTotalLength += Serializer.GetMessageLength(paymentResult);
            return nTotalLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, paymentResult);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // A mismatch throws before the nested header or result is touched, leaving both
                // with their earlier contents.
                int nMsgIDTemp = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDTemp != nMsgID) { throw new XDRException("AnsRedemption.Load() - Invalid message identifier"); }
            }
            Serializer.LoadMessage(stream, header);
            Serializer.LoadMessage(stream, paymentResult);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }

    /// <summary>
    /// Header plus ProductInfoResult, the same layout as AnsPaymentProductInfo and
    /// AnsPaymentProductByProductId; only the identifier separates the three on the stream.
    /// </summary>
    public sealed class AnsPaymentProductByTierAmt : IMessage
    {
        public const int nMsgID = 243459402;

        bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public ProductInfoResult productInfoResult = new ProductInfoResult();

        public AnsPaymentProductByTierAmt()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override String GetName()
        {
            return "AnsPaymentProductByTierAmt";
        }

        public override int GetLength()
        {
            int nTotalLength = 0;
            if (!bSubMessageFlag) { nTotalLength += Serializer.GetIntLength(nMsgID); }
            nTotalLength += Serializer.GetMessageLength(header);
            // The product list size, including its 4-byte count, comes from the nested result's
            // own length through GetMessageLength.
            nTotalLength += Serializer.GetMessageLength(productInfoResult);
            return nTotalLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, productInfoResult);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDTemp = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDTemp != nMsgID) { throw new XDRException("AnsPaymentProductByTierAmt.Load() - Invalid message identifier"); }
            }
            Serializer.LoadMessage(stream, header);
            Serializer.LoadMessage(stream, productInfoResult);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }

    /// <summary>
    /// The third header-plus-ProductInfoResult answer; a change to ProductInfo or ProductInfoResult
    /// alters this body together with the other two.
    /// </summary>
    public sealed class AnsPaymentProductByProductId : IMessage
    {
        public const int nMsgID = 17509450;

        bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public ProductInfoResult productInfoResult = new ProductInfoResult();

        public AnsPaymentProductByProductId()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override String GetName()
        {
            return "AnsPaymentProductByProductId";
        }

        public override int GetLength()
        {
            int nTotalLength = 0;
            if (!bSubMessageFlag) { nTotalLength += Serializer.GetIntLength(nMsgID); }
            nTotalLength += Serializer.GetMessageLength(header);
            nTotalLength += Serializer.GetMessageLength(productInfoResult);
            return nTotalLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, productInfoResult);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDTemp = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // This check is the only thing that keeps a stream written for one of the other
                // two product answers from loading into this object.
                if (nMsgIDTemp != nMsgID) { throw new XDRException("AnsPaymentProductByProductId.Load() - Invalid message identifier"); }
            }
            Serializer.LoadMessage(stream, header);
            // The result loads into the existing instance, whose Load clears its product list
            // before refilling it.
            Serializer.LoadMessage(stream, productInfoResult);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
}
