/*
 * Decodes a server chat packet into a ChatMessageCommandResult and passes it to
 * Network.Instance.ReceiveChatMessage. Request reads a result code, then a chat-type byte that
 * picks which fields follow and in what order. Guild and event messages are re-tagged as
 * CHAT_NORMAL before they are passed on, so listeners see them as ordinary chat. The nested result
 * class carries the decoded fields, and IsChannelChangedMsg tells channel-change notices apart by
 * their sender fields.
 */
using UnityEngine;

public class ChatMessageCommand : Command
{
	public ChatMessageCommand()
	{
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket( true );
		
		// Here -1, not 0, is the code that means a chat payload follows; any other value is only
		// logged.
		int result = _data.popInt( );
		if( result == -1 )
		{
			byte chatType = _data.popByte( );
			// Each case must pop fields in exactly the order the server wrote them, because every
			// pop moves the read position. A chat type with no case is dropped without a log.
			switch( chatType )
			{
			case ZChat.CHAT_NORMAL:
			{
				// In normal chat the message text comes before the sender name, the reverse of the
				// other cases.
				string msg = _data.popString( );
				string sender = _data.popString();
				long senderuuiddb = _data.popLong();//나중에 유저 장착정보 받으려고 넣어놓음.	
				byte senderclass = _data.popByte();
				AbstractSingleton<Logger>.Instance.DE_LOG( "sender = " + sender + ", msg = " + msg +
				                                          ", " + senderuuiddb + ", " + senderclass );
                Network.Instance.ReceiveChatMessage( new ChatMessageCommandResult( chatType, sender, msg, senderuuiddb, senderclass ) );
				break;
			}
			case ZChat.CHAT_NOTICE_CHANNEL:
			{	
				string notic = _data.popString( );	
				string servername = _data.popString();
				AbstractSingleton<Logger>.Instance.DE_LOG( "servername = " + servername + ", msg = " + notic );
                // For channel notices the server name fills the sender slot.
                Network.Instance.ReceiveChatMessage( new ChatMessageCommandResult( chatType, servername, notic ) );
				break;
			}
			case ZChat.CHAT_PARTY:
			{	
				string sender = _data.popString( );
				byte partnerid = _data.popByte();
				long senderuuiddb = _data.popLong();
				byte senderclass = _data.popByte();
				int fromType = _data.popInt( );
				int fromTypeID = _data.popInt( );
				AbstractSingleton<Logger>.Instance.DE_LOG( "sender = " + sender + ", " + fromType.ToString( ) + ", partnerid=" + partnerid
				                                          + ", " + senderuuiddb + ", " + senderclass );
                // The partnerid constructor leaves msg null, so party entries carry no text.
                Network.Instance.ReceiveChatMessage( new ChatMessageCommandResult( chatType, sender, partnerid, senderuuiddb, senderclass, fromType, fromTypeID, null ) );
				break;
			}
			case ZChat.CHAT_BUDDY_EVENT:
			{
				string sender = _data.popString( );
				long senderuuiddb = _data.popLong();
				byte senderclass = _data.popByte();
				int fromType = _data.popInt( );
				int fromTypeID = _data.popInt( );
				byte gainItemType = _data.popByte();
				CommonItem gainItem = new CommonItem( );
				// GetItemBySlot reads the item fields from the packet into gainItem according to
				// gainItemType.
				InvenRefreshCommand.GetItemBySlot( _data, gainItem, gainItemType );
				AbstractSingleton<Logger>.Instance.DE_LOG( "sender = " + sender + ", " + fromType.ToString( )
				                                          + ", itemid = " + gainItem.itemid + ", " + senderuuiddb + ", " + senderclass );
				// This formatted string is only logged; the message passed on is the item id as
				// text (for example itemid 5001 gives "5001").
				string msg = string.Format( "{0}, {1}", gainItem.itemid, fromType );
				AbstractSingleton<Logger>.Instance.DE_LOG( "gainItem.senderName = " + msg );
                Network.Instance.ReceiveChatMessage( new ChatMessageCommandResult( chatType,
				                                                                  sender, gainItem.itemid.ToString( ), senderuuiddb, senderclass, fromType, fromTypeID, gainItem ) );
				break;
			}
			case ZChat.CHAT_GUILD_EVENT:
			{
				string fromPlayerName = _data.popString( );
				long senderuuiddb = _data.popLong();
				byte senderclass = _data.popByte( );
				// extraInfo must still be popped so the two following ints are read from the right
				// position.
				string extraInfo = _data.popString( );
				int fromType = _data.popInt();
				int fromTypeID = _data.popInt( );
				// Builds the visible line from the name and fromTypeID; for example name "P" with
				// id 12 gives "P : 12".
				string msg = string.Format( "{0} : {1}", fromPlayerName, fromTypeID );
				AbstractSingleton<Logger>.Instance.DE_LOG( "fromPlayerName = " + fromPlayerName 
				                                          + ", msg = " + msg + ", " + senderuuiddb + ", " + senderclass );
                Network.Instance.ReceiveChatMessage( new ChatMessageCommandResult( ZChat.CHAT_NORMAL, fromPlayerName, msg, 
				                                                                  senderuuiddb, senderclass ) );
				break;
			}
			case ZChat.CHAT_EVENT:
			{
				string playerName = _data.popString( );
				long senderuuiddb = _data.popLong();
				byte senderclass = _data.popByte( );
				string extraInfo = _data.popString( );
				// The message text is just the player name.
				string msg = string.Format( "{0}", playerName );
				AbstractSingleton<Logger>.Instance.DE_LOG( "playerName = " + playerName 
				                                          + ", msg = " + msg + ", " + senderuuiddb + ", " + senderclass );
                Network.Instance.ReceiveChatMessage( new ChatMessageCommandResult( ZChat.CHAT_NORMAL, playerName, msg, senderuuiddb, senderclass ) );
				break;
			}
			}
		}
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG( ToString( ) + ", Fail to chat that is packet wrong, result = " + result );
		}
	}
	
	/// <summary>
	/// Carries one decoded chat entry; fields the sending case does not supply keep the constructor
	/// defaults.
	/// </summary>
	public class ChatMessageCommandResult
	{
		public byte type;
		public string msg;
		public string sender;
		public long senderuuiddb;
		public byte senderclass;
		public byte partnerid;
		public int fromType;
		public int fromTypeID;	
		public CommonItem gainItem;
		
		public ChatMessageCommandResult( byte type, string sender, string msg, long senderuuiddb = 0, byte senderclass = 0, int fromType= 0, int fromTypeID = 0, CommonItem gainItem = null )
		{
			this.type = type;
			this.msg = msg;
			this.sender = sender;
			// byte.MaxValue marks a message that is not tied to a party partner.
			this.partnerid = byte.MaxValue;
			this.senderuuiddb = senderuuiddb;
			this.senderclass = senderclass;
			this.fromType = fromType;
			this.fromTypeID = fromTypeID;
			this.gainItem = gainItem;
		}

		public ChatMessageCommandResult( byte type, string sender, byte partnerid, long senderuuiddb, byte senderclass, int fromType, int fromTypeID, CommonItem gainItem )
		{
			this.type = type;
			this.msg = null;
			this.sender = sender;
			this.partnerid = partnerid;
			this.senderuuiddb = senderuuiddb;
			this.senderclass = senderclass;
			this.fromType = fromType;
			this.fromTypeID = fromTypeID;
			this.gainItem = gainItem;
		}
		
		public bool IsChannelChangedMsg()
		{
            // A channel-change notice is recognised by CHAT_CHANNEL type together with senderclass
            // 0 and senderuuiddb 1.
            return type == ZChat.CHAT_CHANNEL && senderclass == 0 && senderuuiddb == 1;
		}
	}
}
