/*
 * Carries a delivery outcome as nine scalar fields, five counted lists and two trailing strings,
 * and converts it to and from a binary stream. GetLength, Save and Load visit the fields in one
 * fixed order. Every string uses the "utf-8" encoding name, and every list is preceded by a
 * four-byte element count in network byte order. The sub-message flag, false by default, drops the
 * leading message identifier from all three methods together. A field added or moved must change
 * in all three places at once, or a reader decodes the following bytes into the wrong fields.
 */
using System;
using System.Collections.Generic;

namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;

    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class DeliveryResponse : IMessage
    {
        public const int nMsgID = 5277354;

        private bool bSubMessageFlag;

        public long deliveryTxId;
        public long memberNo;
        public int gameNo;
        public string requester;
        public int eventNo;
        public string deliveryStatus;
        public int code;
        public long currentTime;
        public string message;

        /// <summary>
        /// Each of the five lists carries its own count on the wire, so nothing here forces them to
        /// hold the same number of elements; a receiver gets whatever lengths the sender had.
        /// </summary>
        public List<long> itemDeliverySequences = new List<long>();

        public List<string> itemIds = new List<string>();

        public List<int> itemQuantities = new List<int>();

        public List<string> itemGiveReasonCodes = new List<string>();

        public List<string> itemGiveReasonKeys = new List<string>();

        public string deliveryReceipt;
        public string compactJsonResult;

        public DeliveryResponse()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "DeliveryResponse";
        }

        /// <summary>
        /// Adds the identifier unless the flag is set, then each scalar, then four bytes per list
        /// plus that list's elements, then the two closing strings. For example, if all five lists
        /// are empty, they add exactly 20 bytes between the message string and the receipt string.
        /// </summary>
        public override int GetLength()
        {
            int nCalcLength = 0;

            if (this.bSubMessageFlag == false)
            {
                nCalcLength += Serializer.GetIntLength(nMsgID);
            }

            nCalcLength += Serializer.GetLongLength(this.deliveryTxId);
            nCalcLength += Serializer.GetLongLength(this.memberNo);
            nCalcLength += Serializer.GetIntLength(this.gameNo);
            // String sizes are requested with the same "utf-8" name that Save and Load use. All
            // three must keep matching for the computed length to equal the bytes written.
            nCalcLength += Serializer.GetStringLength(this.requester, "utf-8");
            nCalcLength += Serializer.GetIntLength(this.eventNo);
            nCalcLength += Serializer.GetStringLength(this.deliveryStatus, "utf-8");
            nCalcLength += Serializer.GetIntLength(this.code);
            nCalcLength += Serializer.GetLongLength(this.currentTime);
            nCalcLength += Serializer.GetStringLength(this.message, "utf-8");

            // The literal 4 stands for the count that Save writes with stream.Write of an int,
            // which is always four bytes.
            nCalcLength += 4;
            foreach (long element in this.itemDeliverySequences)
            {
                nCalcLength += Serializer.GetLongLength(element);
            }

            nCalcLength += 4;
            foreach (string element in this.itemIds)
            {
                nCalcLength += Serializer.GetStringLength(element, "utf-8");
            }

            nCalcLength += 4;
            foreach (int element in this.itemQuantities)
            {
                nCalcLength += Serializer.GetIntLength(element);
            }

            nCalcLength += 4;
            foreach (string element in this.itemGiveReasonCodes)
            {
                nCalcLength += Serializer.GetStringLength(element, "utf-8");
            }

            nCalcLength += 4;
            foreach (string element in this.itemGiveReasonKeys)
            {
                nCalcLength += Serializer.GetStringLength(element, "utf-8");
            }

            nCalcLength += Serializer.GetStringLength(this.deliveryReceipt, "utf-8");
            nCalcLength += Serializer.GetStringLength(this.compactJsonResult, "utf-8");

            return nCalcLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (this.bSubMessageFlag == false)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveLong(stream, this.deliveryTxId);
            Serializer.SaveLong(stream, this.memberNo);
            Serializer.SaveInt(stream, this.gameNo);
            Serializer.SaveString(stream, this.requester, "utf-8");
            Serializer.SaveInt(stream, this.eventNo);
            Serializer.SaveString(stream, this.deliveryStatus, "utf-8");
            Serializer.SaveInt(stream, this.code);
            Serializer.SaveLong(stream, this.currentTime);
            Serializer.SaveString(stream, this.message, "utf-8");

            // The count goes out byte-swapped to network order ahead of the elements. Load reads
            // it first to learn how many elements follow.
            stream.Write(IPAddress.HostToNetworkOrder(this.itemDeliverySequences.Count));
            foreach (long element in this.itemDeliverySequences)
            {
                Serializer.SaveLong(stream, element);
            }

            stream.Write(IPAddress.HostToNetworkOrder(this.itemIds.Count));
            foreach (string element in this.itemIds)
            {
                Serializer.SaveString(stream, element, "utf-8");
            }

            stream.Write(IPAddress.HostToNetworkOrder(this.itemQuantities.Count));
            foreach (int element in this.itemQuantities)
            {
                Serializer.SaveInt(stream, element);
            }

            stream.Write(IPAddress.HostToNetworkOrder(this.itemGiveReasonCodes.Count));
            foreach (string element in this.itemGiveReasonCodes)
            {
                Serializer.SaveString(stream, element, "utf-8");
            }

            stream.Write(IPAddress.HostToNetworkOrder(this.itemGiveReasonKeys.Count));
            foreach (string element in this.itemGiveReasonKeys)
            {
                Serializer.SaveString(stream, element, "utf-8");
            }

            // These two strings come after all five lists, in the same place that GetLength counts
            // them and Load reads them.
            Serializer.SaveString(stream, this.deliveryReceipt, "utf-8");
            Serializer.SaveString(stream, this.compactJsonResult, "utf-8");
        }

        /// <summary>
        /// If a read runs past the end of the stream and throws, the fields read before it keep
        /// their new values while the rest keep their old ones. A failed Load can therefore leave a
        /// mixed object.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (this.bSubMessageFlag == false)
            {
                int nRecvMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nRecvMsgID != nMsgID)
                {
                    // Thrown before any field is read, so a rejected message leaves every field
                    // and list unchanged.
                    throw new XDRException("DeliveryResponse.Load() - Invalid message identifier");
                }
            }
            this.deliveryTxId = Serializer.LoadLong(stream);
            this.memberNo = Serializer.LoadLong(stream);
            this.gameNo = Serializer.LoadInt(stream);
            this.requester = Serializer.LoadString(stream, "utf-8");
            this.eventNo = Serializer.LoadInt(stream);
            this.deliveryStatus = Serializer.LoadString(stream, "utf-8");
            this.code = Serializer.LoadInt(stream);
            this.currentTime = Serializer.LoadLong(stream);
            this.message = Serializer.LoadString(stream, "utf-8");

            // Clearing first keeps a reused instance from appending to elements left by an earlier
            // Load or set by the caller.
            this.itemDeliverySequences.Clear();
            // The count is a signed int read straight from the stream. A zero or negative value
            // skips the loop and leaves the list empty.
            int nItemDeliverySequencesLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nItemDeliverySequencesLength; ++i)
            {
                long element = Serializer.LoadLong(stream);
                this.itemDeliverySequences.Add(element);
            }

            this.itemIds.Clear();
            int nItemIdsLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nItemIdsLength; ++i)
            {
                string element = Serializer.LoadString(stream, "utf-8");
                this.itemIds.Add(element);
            }

            this.itemQuantities.Clear();
            int nItemQuantitiesLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nItemQuantitiesLength; ++i)
            {
                int element = Serializer.LoadInt(stream);
                this.itemQuantities.Add(element);
            }

            this.itemGiveReasonCodes.Clear();
            int nItemGiveReasonCodesLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nItemGiveReasonCodesLength; ++i)
            {
                string element = Serializer.LoadString(stream, "utf-8");
                this.itemGiveReasonCodes.Add(element);
            }

            this.itemGiveReasonKeys.Clear();
            int nItemGiveReasonKeysLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nItemGiveReasonKeysLength; ++i)
            {
                string element = Serializer.LoadString(stream, "utf-8");
                this.itemGiveReasonKeys.Add(element);
            }

            // These two strings follow the lists on the wire, so they are read only after all five
            // lists have been consumed.
            this.deliveryReceipt = Serializer.LoadString(stream, "utf-8");
            this.compactJsonResult = Serializer.LoadString(stream, "utf-8");
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return this.bSubMessageFlag;
        }
    }
}
