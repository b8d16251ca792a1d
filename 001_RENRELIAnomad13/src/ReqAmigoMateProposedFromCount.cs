using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;




namespace RENRELIA.nomad_1_3 {
/// <summary>
/// Request with only the header and the four identity strings; no list and no numeric fields follow
/// them.
/// </summary>
public sealed class ReqAmigoMateProposedFromCount : IMessage {



// Constant used to id the Message (generated with xdrgen)
public const int nMsgID = 100354394;

public ReqAmigoMateProposedFromCount() {
   this.bSubMessageFlag = false;
}

 
 
/**
* This method returns the message id
* @return Message id will be returned.
*/
public override int GetID() {
  return ReqAmigoMateProposedFromCount.nMsgID;
}

/**
* This method returns the message name
* @return Message name will be returned.
*/
public override string GetName() {
   return "ReqAmigoMateProposedFromCount";
}

/**
* This method returns the length of the message
* @return Length of the message in bytes will be returned.
*/
public override int GetLength() {
   // Must count exactly the bytes Save writes, in the same order, or buffers sized from it will be
   // wrong.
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
         throw new XDRException("ReqAmigoMateProposedFromCount.Load() - Invalid message identifier");
      }      
   }
   // Fields are read in the same order Save writes them; reordering either side shifts every later
   // field.
   Serializer.LoadMessage(stream, this.header);
   this.serviceDomain = Serializer.LoadString(stream, "utf-8");
   this.oauthProvider = Serializer.LoadString(stream, "utf-8");
   this.gameNo = Serializer.LoadString(stream, "utf-8");
   this.memberNo = Serializer.LoadString(stream, "utf-8");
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

// Internal members
private bool bSubMessageFlag             = false;

}



};
