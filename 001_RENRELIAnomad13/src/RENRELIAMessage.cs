/*
 * Wraps a native message object held by the int messageNum and groups the message-related requests
 * around it. Getters forward messageNum to renrelia_message_* bridge methods, which pass a name
 * string and the arguments to RENRELIAAndroidManager.CallStatic. The sent date is parsed from
 * 14-digit text. Incoming messages, packets and push notifications go to listener objects that the
 * Add* methods place in static sets on RENRELIAEventListener. The load, count, send and
 * push-setting requests register a callback with RENRELIACallbackHandler and pass only its number,
 * while IsEnablePushNotification is answered synchronously.
 */
using System;
using System.Collections.Generic;

using EVDANO.Renrelia;

public class RENRELIAMessage : IDisposable
{
#region Internal
	/// <summary>
	/// Native object number, set once in the constructor and used unchanged by every getter and by
	/// Dispose.
	/// </summary>
	private int messageNum;

	public RENRELIAMessage(int messageNum)
	{
		this.messageNum = messageNum;
	}
#endregion



	/// <summary>
	/// GetContentType casts the native int directly, so 0 reads as TEXT and 1 as IMAGE; reordering
	/// these members changes that mapping.
	/// </summary>
	public enum RENRELIAMessageContentType
	{
		RENRELIA_MESSAGECONTENTTYPE_TEXT,
		RENRELIA_MESSAGECONTENTTYPE_IMAGE
	};



#region renrelia_global_releaseObject
	/// <summary>
	/// Releases the native object through the same number the getters use; the field keeps its
	/// value afterwards.
	/// </summary>
	public void Dispose()
	{
		RENRELIAUnityPluginController.renrelia_global_releaseObject(messageNum);
	}
#endregion



	public override string ToString()
	{
		return Util.GetSystemString(renrelia_message_toString(messageNum));
	}

	public long GetMessageNo()
	{
		return renrelia_message_getMessageNo(messageNum);
	}

	public long GetSenderMemberNo()
	{
		return renrelia_message_getSenderMemberNo(messageNum);
	}

	public long GetReceiverMemberNo()
	{
		return renrelia_message_getReceiverMemberNo(messageNum);
	}

	/// <summary>
	/// The cast does no range check: a native value such as 2 becomes an unnamed enum value rather
	/// than an exception, so a switch on the result needs a default case.
	/// </summary>
	public RENRELIAMessageContentType GetContentType()
	{
		return (RENRELIAMessageContentType) renrelia_message_getContentType(messageNum);
	}

	public string GetContent()
	{
		return Util.GetSystemString(renrelia_message_getContent(messageNum));
	}

	/// <summary>
	/// Parsed with yyyyMMddHHmmss and the invariant culture, so the text must be exactly 14 digits
	/// in that order. Any other form throws FormatException, and null throws ArgumentNullException.
	/// The result has DateTimeKind.Unspecified.
	/// </summary>
	public DateTime GetSendedDate()
	{
		string sendedDateString = Util.GetSystemString(renrelia_message_getSendedDate(messageNum));

		DateTime sendedDate = new DateTime();
		sendedDate = DateTime.ParseExact(sendedDateString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);

		return sendedDate;
	}

	public bool IsSenderAdmin()
	{
		return renrelia_message_isSenderAdmin(messageNum);
	}

	public bool IsReceiverAdmin()
	{
		return renrelia_message_isReceiverAdmin(messageNum);
	}



#region RENRELIAReceiveMessageListener
	public interface RENRELIAReceiveMessageListener
	{
		void OnMessageReceive(RENRELIAMessage message);
	}

	/// <summary>
	/// The listener is held by a static set on RENRELIAEventListener, not by any RENRELIAMessage
	/// instance, so it can be added before any message exists.
	/// </summary>
	public static void AddMessageReceiveListener(RENRELIAReceiveMessageListener listener)
	{
		RENRELIAEventListener.sReceiveMessageListenerSet.Add(listener);
	}
#endregion



#region RENRELIAReceivePacketListenr
	public interface RENRELIAReceivePacketListener
	{
		/// <summary>
		/// gameNo and type are plain ints with no mapping in this class, and data is handed over as
		/// a raw byte array.
		/// </summary>
		void OnPacketReceive(int gameNo, int type, long senderMemberNo, byte[] data);
	}

	/// <summary>
	/// Stored in a static set like the message listener, independent of any instance.
	/// </summary>
	public static void AddPacketReceiveListener(RENRELIAReceivePacketListener listener)
	{
		RENRELIAEventListener.sReceivePacketListenerSet.Add(listener);
	}
#endregion



#region RENRELIAReceivePushNotificationListener
	public interface RENRELIAReceivePushNotificationListener
	{
		void OnPushNotificationReceive(Dictionary<string, string> pushData);
	}

    /// <summary>
    /// This is to add a listener for push notifications.
    /// </summary>
    /// <param name="listener"> This is a listener variable you need to register. </param>
	public static void AddPushNotificationReceiveListener(RENRELIAReceivePushNotificationListener listener)
	{
		// Same static-set pattern as the other two Add methods, using the push-notification set.
		RENRELIAEventListener.sReceivePushNotificationListenerSet.Add(listener);
	}
#endregion



#region RENRELIALoadMessagesCB
	public interface RENRELIALoadMessagesCB
	{
		void OnMessagesLoad(List<RENRELIAMessage> messages, RENRELIAResult result);
	}

	/// <summary>
	/// messageNo and count go to the native call unchanged; no range check is applied to either.
	/// </summary>
	public static void LoadMessagesFromMessageNo(long messageNo, int count, RENRELIALoadMessagesCB callback)
	{
		RENRELIALog.Debug("Load message");
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_message_loadMessagesFromMessageNo(messageNo, count, callbackNum);
	}
#endregion



#region RENRELIAQueryNewMessageCountCB
	public interface RENRELIAQueryNewMessageCountCB
	{
		void OnNewMessageCountReceive(int messageCount, RENRELIAResult result);
	}

	public static void QueryNewMessageCount(RENRELIAQueryNewMessageCountCB callback)
	{
		RENRELIALog.Debug("Query new message count");
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_message_queryNewMessageCount(callbackNum);
	}
#endregion



#region RENRELIAQueryNewNoticeCountCB
	public interface RENRELIAQueryNewNoticeCountCB
	{
		void OnNewNoticeCountReceive(int noticeCount, RENRELIAResult result);
	}

	/// <summary>
	/// Sits with the message requests but asks for the notice count, which arrives through
	/// OnNewNoticeCountReceive.
	/// </summary>
	public static void QueryNewNoticeCount(RENRELIAQueryNewNoticeCountCB callback)
	{
		RENRELIALog.Debug("Load new notice count");
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_message_queryNewNoticeCount(callbackNum);
	}
#endregion



#region RENRELIASendTextMessageCB
	public interface RENRELIASendTextMessageCB
	{
		void OnMessageSend(RENRELIAMessage message, RENRELIAResult result);
	}

    /// <summary>
    /// Sends a text message to another member.
    /// </summary>
    /// <param name="memberNo">The member number of the user to receive the message.</param>
    /// <param name="text">The message text.</param>
    /// <param name="callback">A callback that receives the result of the request.</param>
	public static void SendTextMessage(long memberNo, string text, RENRELIASendTextMessageCB callback)
	{
		RENRELIALog.Debug("Send text message");
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_message_sendTextMessage(memberNo, text, callbackNum);
	}
#endregion



#region RENRELIASendPacketCB
	public interface RENRELIASendPacketCB
	{
		void OnPacketSend(RENRELIAResult result);
	}

	/// <summary>
	/// type and data match the parameters of RENRELIAReceivePacketListener.OnPacketReceive, and
	/// data is passed as the same byte array reference, without copying.
	/// </summary>
	public static void SendPacket(long memberNo, int type, byte[] data, RENRELIASendPacketCB callback)
	{
		RENRELIALog.Debug("Send packet");
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_message_sendPacket(memberNo, type, data, callbackNum);
	}
#endregion



#region RENRELIASendPushNotificationCB
	public interface RENRELIASendPushNotificationCB
	{
		void OnPushNotificationSend(RENRELIAResult result);
	}

	/// <summary>
	/// Only memberNo and message are logged, not data. data is split into parallel key and value
	/// arrays in one loop, so keys[i] pairs with values[i]. An empty dictionary sends two
	/// zero-length arrays, and a null one throws on Count.
	/// </summary>
	public static void SendPushNotification(long memberNo, string message, Dictionary<string, string> data, RENRELIASendPushNotificationCB callback)
	{
		RENRELIALog.Debug(string.Format("Send push notification. Member no : {0}, message : {1}",
									memberNo, message));
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		string[] keys = new string[data.Count];
		string[] values = new string[data.Count];
		int index = 0;
		foreach (KeyValuePair<string, string> pair in data)
		{
			keys[index] = pair.Key;
			values[index] = pair.Value;
			index++;
		}

		renrelia_message_sendPushNotification(memberNo, message, keys, values, callbackNum);
	}
#endregion



#region RENRELIASetPushNotificationCB
	public interface RENRELIASetPushNotificationCB
	{
		void OnPushNotificationSet(RENRELIAResult result);
	}

	/// <summary>
	/// Changes the setting through an asynchronous request with a callback;
	/// IsEnablePushNotification below reads it synchronously, without one.
	/// </summary>
	public static void SetPushNotification(bool enable, RENRELIASetPushNotificationCB callback)
	{
		RENRELIALog.Debug(string.Format("Set push notification. Is enable? {0}", enable));
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_message_setPushNotification(enable, callbackNum);
	}

	public static bool IsEnablePushNotification()
	{
		return renrelia_message_isEnablePushNotification();
	}
#endregion



#region Native Call
	/// <summary>
	/// Bridge methods: each sends its name string and arguments to
	/// RENRELIAAndroidManager.CallStatic, with the generic argument giving the expected return
	/// type. Only the string decides the native target, so renaming a C# method alone leaves the
	/// call unchanged.
	/// </summary>
	public static string renrelia_message_toString(int messageNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_message_toString", messageNum);
	}

	public static long renrelia_message_getMessageNo(int messageNum)
	{
		return RENRELIAAndroidManager.CallStatic<long>("renrelia_message_getMessageNo", messageNum);
	}

	public static long renrelia_message_getSenderMemberNo(int messageNum)
	{
		return RENRELIAAndroidManager.CallStatic<long>("renrelia_message_getSenderMemberNo", messageNum);
	}

	public static long renrelia_message_getReceiverMemberNo(int messageNum)
	{
		return RENRELIAAndroidManager.CallStatic<long>("renrelia_message_getReceiverMemberNo", messageNum);
	}

	public static int renrelia_message_getContentType(int messageNum)
	{
		return RENRELIAAndroidManager.CallStatic<int>("renrelia_message_getContentType", messageNum);
	}

	public static string renrelia_message_getContent(int messageNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_message_getContent", messageNum);
	}

	public static string renrelia_message_getSendedDate(int messageNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_message_getSendedDate", messageNum);
	}

	public static bool renrelia_message_isSenderAdmin(int messageNum)
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_message_isSenderAdmin", messageNum);
	}

	public static bool renrelia_message_isReceiverAdmin(int messageNum)
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_message_isReceiverAdmin", messageNum);
	}

	public static void renrelia_message_loadMessagesFromMessageNo(long messageNo, int count, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_message_loadMessagesFromMessageNo", messageNo, count, handlerNum);
	}

	public static void renrelia_message_queryNewMessageCount(int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_message_queryNewMessageCount", handlerNum);
	}

	public static void renrelia_message_queryNewNoticeCount(int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_message_queryNewNoticeCount", handlerNum);
	}

	public static void renrelia_message_sendTextMessage(long memberNo, string text, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_message_sendTextMessage", memberNo, text, handlerNum);
	}

	public static void renrelia_message_sendPacket(long memberNo, int type, byte[] data, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_message_sendPacket", memberNo, type, data, handlerNum);
	}

	/// <summary>
	/// keys and values are separate arrays whose positions correspond, as built in
	/// SendPushNotification.
	/// </summary>
	public static void renrelia_message_sendPushNotification(long memberNo, string message, string[] keys, string[] values, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_message_sendPushNotification", memberNo, message, keys, values, handlerNum);
	}

	public static void renrelia_message_setPushNotification(bool enable, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_message_setPushNotification", enable, handlerNum);
	}

	/// <summary>
	/// The only bridge call here that passes nothing but its name, and it returns the bool
	/// directly.
	/// </summary>
	public static bool renrelia_message_isEnablePushNotification()
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_message_isEnablePushNotification");
	}
#endregion
}
