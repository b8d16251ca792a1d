using System.Collections.Generic;

using System;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;




namespace RENRELIA.nomad_1_3 {



/// <summary>
/// Request carrying the caller's identity strings and a list of opponent ids; the wire order is id,
/// header, four strings, then a counted string list.
/// </summary>
public sealed class ReqAmigoBlockMates : IMessage {



// Constant used to id the Message (generated with xdrgen)
public const int nMsgID = 17777194;

public ReqAmigoBlockMates() {
   this.bSubMessageFlag = false;
}

 
 
/**
* This method returns the message id
* @return Message id will be returned.
*/
public override int GetID() {
  return ReqAmigoBlockMates.nMsgID;
}

/**
* This method returns the message name
* @return Message name will be returned.
*/
public override string GetName() {
   return "ReqAmigoBlockMates";
}

/**
* This method returns the length of the message
* @return Length of the message in bytes will be returned.
*/
public override int GetLength() {
   // Must count exactly the bytes Save writes, field for field and in the same order, or buffers
   // sized from it will be too small or too large.
   int len = 0;
   // A sub-message is embedded in a parent and carries no id of its own, so its length leaves out
   // those 4 bytes.
   if(!bSubMessageFlag) {
      len += Serializer.GetIntLength(nMsgID);
   }
   len += Serializer.GetMessageLength(this.header);
   len += Serializer.GetStringLength(this.serviceDomain, "utf-8");
   len += Serializer.GetStringLength(this.oauthProvider, "utf-8");
   len += Serializer.GetStringLength(this.gameNo, "utf-8");
   len += Serializer.GetStringLength(this.memberNo, "utf-8");
   // The list count is written as a 4-byte int even when the list is empty; an empty list still
   // adds 4 bytes.
   len += 4;	// 4 byte for vector length	
   foreach (string value in this.opponents) {
      len += Serializer.GetStringLength(value, "utf-8");      
   }   

   return len;
}

/**
* This method serializes the message
* @param stream Target byte array
*/
public override void Save(BinaryWriter stream) {
   
   // Write Message Id
   if(!bSubMessageFlag) {
      // The id goes out big-endian so the reader's NetworkToHostOrder restores it on any host.
      stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
   }
   Serializer.SaveMessage(stream, this.header);
   Serializer.SaveString(stream, this.serviceDomain, "utf-8");
   Serializer.SaveString(stream, this.oauthProvider, "utf-8");
   Serializer.SaveString(stream, this.gameNo, "utf-8");
   Serializer.SaveString(stream, this.memberNo, "utf-8");

   // The count precedes the items so Load knows how many strings to read; a null list would throw
   // here.
   stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.opponents.Count));
   foreach( string value in this.opponents ) {
      Serializer.SaveString(stream, value, "utf-8");
   }
}
 
/**
* This method deserializes the message
* @param stream Source byte array
*/
public override void Load(BinaryReader stream) {

   // The id is read only when this is not a sub-message, matching Save; both sides must agree on
   // the flag.
   if(!bSubMessageFlag) {
      int ID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
      if(ID != nMsgID) {
         throw new XDRException("ReqAmigoBlockMates.Load() - Invalid message identifier");
      }      
   }
   Serializer.LoadMessage(stream, this.header);
   this.serviceDomain = Serializer.LoadString(stream, "utf-8");
   this.oauthProvider = Serializer.LoadString(stream, "utf-8");
   this.gameNo = Serializer.LoadString(stream, "utf-8");
   this.memberNo = Serializer.LoadString(stream, "utf-8");
 
   // Clearing first keeps entries from an earlier Load out of the result when an instance is
   // reused.
   this.opponents.Clear();
   // The count comes from the stream as is; a zero or negative value reads no items.
   int opponentsCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
   for (int i=0 ; i<opponentsCount; i++) {
      string value = Serializer.LoadString(stream, "utf-8");
      this.opponents.Add(value);            
   }
      
}


public override void SetSubMessageFlag(bool bSubMessageFlag) {
   this.bSubMessageFlag = bSubMessageFlag;
}

public override bool GetSubMessageFlag() {
   return this.bSubMessageFlag;
}

   
 
// Attributes
public ReqHeader header                  = new ReqHeader();
public string serviceDomain;
public string oauthProvider;
public string gameNo;
public string memberNo;
public List<string> opponents            = new List<string>();

// Internal members
private bool bSubMessageFlag             = false;

}



};
