/*
 * Wraps an achievement object that lives on the far side of RENRELIAAndroidManager.CallStatic and
 * is known here only by an int number. It also offers static requests that load or report
 * achievements. Each instance getter passes achievementNum to a matching renrelia_achievement_*
 * method, which calls CallStatic with its own name as a string and its arguments boxed in an
 * object array. String results pass through Util.GetSystemString before they are returned. The
 * static requests register a callback with RENRELIACallbackHandler first and send the handler
 * number it returns; they return nothing, and the nested interfaces define what each callback
 * receives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EVDANO.Renrelia;

public class RENRELIAAchievement : IDisposable {
	/// <summary>
	/// Number for the object on the far side; it is the only state an instance holds, and every
	/// getter and Dispose send it unchanged.
	/// </summary>
	private int achievementNum;

#region file_private_constructors
	/// <summary>
	/// Stores the number as given; no call is made and nothing is checked here.
	/// </summary>
	public RENRELIAAchievement(int achievementNum) {
		this.achievementNum = achievementNum;
	}
#endregion

#region interface_methods
	public void Dispose() {
		// Only the number is released; the field keeps its value, so a getter called afterwards
		// still sends the same number.
		RENRELIAUnityPluginController.renrelia_global_releaseObject (achievementNum);
	}

	public override string ToString() {
		// The text comes from the far side through renrelia_achievement_toString, not from any C#
		// formatting of this instance.
		return Util.GetSystemString (renrelia_achievement_toString (achievementNum));
	}

	public string GetAchievementID() {
		return Util.GetSystemString (renrelia_achievement_getAchievementID (achievementNum));
	}

	public string GetTitle() {
		return Util.GetSystemString (renrelia_achievement_getTitle (achievementNum));
	}

	public string GetDetail() {
		return Util.GetSystemString (renrelia_achievement_getDetail (achievementNum));
	}

	public int GetScore() {
		// The score comes back as an int straight from CallStatic<System.Int32>, with no Util
		// conversion, unlike the string getters.
		return renrelia_achievement_getScore (achievementNum);
	}

	public string GetAchievedIconURL() {
		return Util.GetSystemString (renrelia_achievement_getAchievedIconURL (achievementNum));
	}

	public string GetUnachievedIconURL() {
		return Util.GetSystemString (renrelia_achievement_getUnachievedIconURL (achievementNum));
	}

	public bool IsAchieved() {
		// Like the score, the flag is returned as is from CallStatic<System.Boolean>.
		return renrelia_achievement_isAchieved (achievementNum);
	}

	public static void LoadAchievements(int gameNo, long memberNo, RENRELIALoadAchievementsCB callback) {
		RENRELIALog.Debug (string.Format ("Load achievements. Member no : [{0}]", memberNo));
		// Registration comes first because the handler number it returns is an argument of the
		// request; the method returns as soon as the request is sent.
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_achievement_loadAchievements(gameNo, memberNo, handlerNum);
	}

	public static void LoadAchievedInfo(int gameNo, long memberNo, RENRELIALoadAchievedInfoCB callback) {
		RENRELIALog.Debug (string.Format ("Load achievement info. Member no : [{0}]", memberNo));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_achievement_loadAchievedInfo(gameNo, memberNo, handlerNum);
	}

	/// <summary>
	/// Only the ID string and the handler number are sent, with no game or member number, unlike
	/// the two load methods.
	/// </summary>
	public static void ReportAchievement(string achievementId, RENRELIAReportAchievementCB callback) {
		RENRELIALog.Debug (string.Format ("Report achievement. Achievement ID : [{0}]", achievementId));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback (callback);
		renrelia_achievement_reportAchievement (achievementId, handlerNum);
	}

	public interface RENRELIALoadAchievementsCB {
		/// <summary>
		/// Receives the loaded RENRELIAAchievement objects together with four totals and the
		/// result.
		/// </summary>
		void OnAchievementsLoad(List<RENRELIAAchievement> achievements, int totalScore, int totalCount, int totalAchievedScore, int totalAchievedCount, RENRELIAResult result);
	}
	public interface RENRELIALoadAchievedInfoCB {
		void OnAchievedInfoLoad(int totalAchievedScore, int totalAchievedCount, RENRELIAResult result);
	}
	public interface RENRELIAReportAchievementCB {
		void OnAchievementReport(RENRELIAResult result);
	}
#endregion

#region dll_import

	/// <summary>
	/// Each bridge below sends its own name as the method string and keeps its parameter order in
	/// the object array; that string and that order are all the far side receives.
	/// </summary>
	public static string renrelia_achievement_toString(int achievementNum) {
		return RENRELIAAndroidManager.CallStatic<String> ("renrelia_achievement_toString", new object[] { achievementNum });
	}

	public static string renrelia_achievement_getAchievementID(int achievementNum) {
		return RENRELIAAndroidManager.CallStatic<String> ("renrelia_achievement_getAchievementID", new object[] { achievementNum });
	}

	public static string renrelia_achievement_getTitle(int achievementNum) {
		return RENRELIAAndroidManager.CallStatic<String> ("renrelia_achievement_getTitle", new object[] { achievementNum });
	}

	public static string renrelia_achievement_getDetail(int achievementNum) {
		return RENRELIAAndroidManager.CallStatic<String> ("renrelia_achievement_getDetail", new object[] { achievementNum });
	}

	public static int renrelia_achievement_getScore(int achievementNum) {
		return RENRELIAAndroidManager.CallStatic<System.Int32> ("renrelia_achievement_getScore", new object[] { achievementNum });
	}

	public static string renrelia_achievement_getAchievedIconURL(int achievementNum) {
		return RENRELIAAndroidManager.CallStatic<String> ("renrelia_achievement_getAchievedIconURL", new object[] { achievementNum });
	}

	public static string renrelia_achievement_getUnachievedIconURL(int achievementNum) {
		return RENRELIAAndroidManager.CallStatic<String> ("renrelia_achievement_getUnachievedIconURL", new object[] { achievementNum });
	}

	public static bool renrelia_achievement_isAchieved(int achievementNum) {
		return RENRELIAAndroidManager.CallStatic<System.Boolean> ("renrelia_achievement_isAchieved", new object[] { achievementNum });
	}

	/// <summary>
	/// The call has no result type: the data returns through the callback registered under
	/// handlerNum.
	/// </summary>
	public static void renrelia_achievement_loadAchievements(int gameNo, long memberNo, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_achievement_loadAchievements", new object[] { gameNo, memberNo, handlerNum });
	}

	public static void renrelia_achievement_loadAchievedInfo(int gameNo, long memberNo, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_achievement_loadAchievedInfo", new object[] { gameNo, memberNo, handlerNum });
	}

	public static void renrelia_achievement_reportAchievement(string achievementID, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_achievement_reportAchievement", new object[] { achievementID, handlerNum });
	}
#endregion
}
