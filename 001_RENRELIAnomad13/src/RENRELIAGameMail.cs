/*
 * Wraps a game mail that lives on the native side and is known here only by the int gameMailNum.
 * Each instance getter forwards that number to a matching renrelia_gameMail_* static method, and
 * that method passes its own name as a string to RENRELIAAndroidManager.CallStatic. Dates come
 * back as fixed 14-digit text and are parsed here. The load, count, send, remove and modify
 * requests return void: each registers its callback object with RENRELIACallbackHandler and sends
 * only the returned int number, so results arrive through the callback interfaces declared beside
 * them. Dispose releases the native object by the same number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using EVDANO.Renrelia;

/// <summary>
/// Holds no mail data of its own besides the native object number, so every getter call fetches its
/// value again through a native call.
/// </summary>
public class RENRELIAGameMail : IDisposable
{
#region Internal
	/// <summary>
	/// Native object number, set once in the constructor and passed unchanged to every accessor, to
	/// the instance requests and to the release call.
	/// </summary>
	private int gameMailNum;

	public RENRELIAGameMail(int gameMailNum)
	{
		this.gameMailNum = gameMailNum;
	}
#endregion



	/// <summary>
	/// These values are sent as (int) casts, so OUTGOING is 0 and INCOMING is 1; reordering or
	/// inserting members changes the number the native call receives.
	/// </summary>
	public enum RENRELIAGameMailBoxType
	{
		RENRELIA_GAMEMAIL_BOX_OUTGOING,
		RENRELIA_GAMEMAIL_BOX_INCOMING
	}



#region renrelia_global_releaseObject
	/// <summary>
	/// Passes the same number the getters use to renrelia_global_releaseObject; the field keeps its
	/// value afterwards, so reads that should happen must come before Dispose.
	/// </summary>
	public void Dispose()
	{
		RENRELIAUnityPluginController.renrelia_global_releaseObject(gameMailNum);
	}
#endregion



#region Game mail
	public override string ToString()
	{
		return Util.GetSystemString(renrelia_gameMail_toString(gameMailNum));
	}

	public long GetMailNo()
	{
		return renrelia_gameMail_getMailNo(gameMailNum);
	}

	public long GetSenderMemberNo()
	{
		return renrelia_gameMail_getSenderMemberNo(gameMailNum);
	}

	public long GetReceiverMemberNo()
	{
		return renrelia_gameMail_getReceiverMemberNo(gameMailNum);
	}

	public bool IsSenderAdmin()
	{
		return renrelia_gameMail_isSenderAdmin(gameMailNum);
	}

	public bool IsReceiverAdmin()
	{
		return renrelia_gameMail_isReceiverAdmin(gameMailNum);
	}

	public int GetContentType()
	{
		return renrelia_gameMail_getContentType(gameMailNum);
	}

	public string GetContent()
	{
		return Util.GetSystemString(renrelia_gameMail_getContent(gameMailNum));
	}

	/// <summary>
	/// The native text must match yyyyMMddHHmmss exactly: a four-digit year, then two digits each
	/// for month, day, 24-hour hour, minute and second, 14 characters in all. Any other form,
	/// including an empty string, makes ParseExact throw FormatException, and null throws
	/// ArgumentNullException. The result has DateTimeKind.Unspecified.
	/// </summary>
	public DateTime GetSentDate()
	{
		string sentDateString = Util.GetSystemString(renrelia_gameMail_getSentDate(gameMailNum));

		DateTime sentDate = new DateTime();
		// The invariant culture is used so that the year is read as a Gregorian year whatever
		// calendar the current culture uses.
		sentDate = DateTime.ParseExact(sentDateString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

		return sentDate;
	}

	public DateTime GetReceivedDate()
	{
		string receivedDateString = Util.GetSystemString(renrelia_gameMail_getReceivedDate(gameMailNum));

		DateTime receivedDate = new DateTime();
		// Same pattern and culture as GetSentDate, so the same 14-digit rule and exceptions apply
		// to the received date.
		receivedDate = DateTime.ParseExact(receivedDateString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

		return receivedDate;
	}

	public string GetReserved()
	{
		return Util.GetSystemString(renrelia_gameMail_getReserved(gameMailNum));
	}
#endregion



#region Policy about game mail
	public interface RENRELIALoadGameMailsForPageCB
	{
		void OnGameMailsLoad(List<RENRELIAGameMail> mails, int totalCount, RENRELIAResult result);
	}

	/// <summary>
	/// contentType, pageNo and pageSize are sent without any check. baseDate is written with the
	/// same yyyyMMddHHmmss invariant-culture pattern that GetSentDate parses, so sub-second parts
	/// are dropped and no time-zone conversion is made. updateReadTime is sent to the native call
	/// but not logged.
	/// </summary>
	public static void LoadGameMails(int contentType, RENRELIAGameMailBoxType targetMailBox, DateTime baseDate, int pageNo, int pageSize, bool updateReadTime, RENRELIALoadGameMailsForPageCB callback)
	{
		RENRELIALog.Debug(string.Format("Load gamemails. Content type : {0}, Mailbox type : {1}, Base date : {2}, Page no : {3}, Page size: {4}",
									contentType, targetMailBox, baseDate, pageNo, pageSize));
		// Registration comes first because the native call receives only the returned number, not
		// the callback object itself.
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		// For example, a baseDate whose time is 12:00:15 ends its 14-character string with
		// "120015", and INCOMING is sent as 1.
		renrelia_gameMail_loadGameMails(contentType, (int)targetMailBox, baseDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), pageNo, pageSize, updateReadTime, callbackNum);
	}



	public interface RENRELIAQueryNewGameMailCountCB
	{
		void OnGameMailCountReceive(int count, RENRELIAResult result);
	}

	public static void QueryNewGameMailCount(int contentType, RENRELIAQueryNewGameMailCountCB callback)
	{
		RENRELIALog.Debug(string.Format("Query new gamemail count. Content type : {0}", contentType));
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_gameMail_queryNewGameMailCount(contentType, callbackNum);
	}



	public interface RENRELIASendGameMailCB
	{
		void OnGameMailSend(RENRELIAGameMail sentMail, RENRELIAResult result);
	}

	/// <summary>
	/// Static because it works from a receiver number rather than an existing wrapper;
	/// OnGameMailSend's signature carries a RENRELIAGameMail sentMail. The full content text is
	/// written to the debug log.
	/// </summary>
	public static void SendGameMail(long receiverMemberNo, int contentType, string content, RENRELIASendGameMailCB callback)
	{
		RENRELIALog.Debug(string.Format("Send game mail. Member no : {0}, Content type : {1}, Content : {2}",
									receiverMemberNo, contentType, content));
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_gameMail_sendGameMail(receiverMemberNo, contentType, content, callbackNum);
	}



	public interface RENRELIARemoveGameMailCB
	{
		void OnGameMailRemove(RENRELIAResult result);
	}

	/// <summary>
	/// Instance request: the mail is named by this object's gameMailNum, and targetMailBox is sent
	/// as its int value to say which box the removal applies to.
	/// </summary>
	public void RemoveGameMail(RENRELIAGameMailBoxType targetMailBox, RENRELIARemoveGameMailCB callback)
	{
		RENRELIALog.Debug(string.Format("Remove game mail. Mailbox type : {0}", targetMailBox));
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_gameMail_removeGameMail(gameMailNum, (int)targetMailBox, callbackNum);
	}



	public interface RENRELIAModifyGameMailCB
	{
		void OnGameMailModify(RENRELIAResult result);
	}

	/// <summary>
	/// Acts on this mail through gameMailNum. contentType and content are sent as given, and
	/// content is logged in full at debug level.
	/// </summary>
	public void ModifyGameMail(int contentType, string content, RENRELIAModifyGameMailCB callback)
	{
		RENRELIALog.Debug(string.Format("Modify game mail. Content type : {0}, Content : {1}", contentType, content));
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_gameMail_modifyGameMail(gameMailNum, contentType, content, callbackNum);
	}
#endregion



#region Native Call
	/// <summary>
	/// Bridge methods: each sends a name string plus its arguments to
	/// RENRELIAAndroidManager.CallStatic, and the generic argument gives the expected return type.
	/// The string, not the C# method name, is what gets sent, so renaming a C# method alone leaves
	/// the call unchanged.
	/// </summary>
	public static string renrelia_gameMail_toString(int gameMailNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_gameMail_toString", gameMailNum);
	}

	public static long renrelia_gameMail_getMailNo(int gameMailNum)
	{
		return RENRELIAAndroidManager.CallStatic<long>("renrelia_gameMail_getMailNo", gameMailNum);
	}

	public static long renrelia_gameMail_getSenderMemberNo(int gameMailNum)
	{
		return RENRELIAAndroidManager.CallStatic<long>("renrelia_gameMail_getSenderMemberNo", gameMailNum);
	}

	public static long renrelia_gameMail_getReceiverMemberNo(int gameMailNum)
	{
		return RENRELIAAndroidManager.CallStatic<long>("renrelia_gameMail_getReceiverMemberNo", gameMailNum);
	}

	public static bool renrelia_gameMail_isSenderAdmin(int gameMailNum)
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_gameMail_isSenderAdmin", gameMailNum);
	}

	public static bool renrelia_gameMail_isReceiverAdmin(int gameMailNum)
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_gameMail_isReceiverAdmin", gameMailNum);
	}

	public static int renrelia_gameMail_getContentType(int gameMailNum)
	{
		return RENRELIAAndroidManager.CallStatic<int>("renrelia_gameMail_getContentType", gameMailNum);
	}

	public static string renrelia_gameMail_getContent(int gameMailNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_gameMail_getContent", gameMailNum);
	}

	public static string renrelia_gameMail_getSentDate(int gameMailNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_gameMail_getSentDate", gameMailNum);
	}

	public static string renrelia_gameMail_getReceivedDate(int gameMailNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_gameMail_getReceivedDate", gameMailNum);
	}

	public static string renrelia_gameMail_getReserved(int gameMailNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_gameMail_getReserved", gameMailNum);
	}

	/// <summary>
	/// Arguments are passed in the same order as the parameters. updateReadenTime carries
	/// LoadGameMails' updateReadTime, and handlerNum carries the number returned by
	/// RegisterCallback.
	/// </summary>
	public static void renrelia_gameMail_loadGameMails(int contentType, int targetMailBox, string baseDate, int pageNo, int pageSize, bool updateReadenTime, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_gameMail_loadGameMails", contentType,
										targetMailBox, baseDate, pageNo, pageSize, updateReadenTime, handlerNum);
	}

	public static void renrelia_gameMail_queryNewGameMailCount(int contentType, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_gameMail_queryNewGameMailCount", contentType, handlerNum);
	}

	public static void renrelia_gameMail_sendGameMail(long receiverMemberNo, int contentType, string content, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_gameMail_sendGameMail", receiverMemberNo, contentType, content, handlerNum);
	}

	public static void renrelia_gameMail_removeGameMail(int gameMailNum, int targetMailBox, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_gameMail_removeGameMail", gameMailNum, targetMailBox, handlerNum);
	}

	public static void renrelia_gameMail_modifyGameMail(int gameMailNum, int contentType, string content, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_gameMail_modifyGameMail", gameMailNum, contentType, content, handlerNum);
	}
#endregion
}
