/*
 * Wraps a Java-side profile object identified by an int handle and reads its fields through static
 * Java methods called via RENRELIAAndroidManager.CallStatic. Instance getters run synchronously on
 * that handle. The static batch methods copy a list of member numbers into a long array and
 * register a callback that Java answers later. Dispose hands the handle to the global release
 * call, and RENRELIAMyProfile builds on this class with the same handle.
 */
using System;
using System.Collections.Generic;
using EVDANO.Renrelia;

public class RENRELIAProfile : System.IDisposable {

	//##################################################################################
	// Interfaces
	//##################################################################################
	
	public interface RENRELIALoadProfilesCB {
		void OnProfilesLoad(List<RENRELIAProfile> profiles, RENRELIAResult result);
	}
	
	public interface RENRELIARequestProileImageUrlsCB {
		void OnProfileImageUrlsReceive(List<string> imageUrls, RENRELIAResult result);
	}

	public interface RENRELIALoadDetailedProfileCB {
		void OnDetailedProfileLoad(RENRELIADetailedProfile detailedProfile, RENRELIAResult result);
	}
	
	public interface RENRELIAQueryCurrentGameNosCB {
		void OnCurrentGameNosReceive(Dictionary<long, int> gameNoMap, RENRELIAResult result);
	}
	
	//##################################################################################
	// Constructors
	//##################################################################################
	
	protected int profileNum;
	
	/// <summary>
	/// profileNum is kept for the object's lifetime and passed to every instance call; the
	/// constructor does not check it.
	/// </summary>
	public RENRELIAProfile(int profileNum) {
		this.profileNum = profileNum;
	}
	
	//##################################################################################
	// Methods
	//##################################################################################
	
	public void Dispose() {
		// Releases the Java object under profileNum. For a RENRELIAMyProfile the same number is
		// also its myProfileNum, so one Dispose covers both.
		RENRELIAUnityPluginController.renrelia_global_releaseObject(profileNum);
	}
	
	public override string ToString() {
		return Util.GetSystemString(renrelia_profile_toString(profileNum));
	}
	
	public long GetMemberNo() {
		return renrelia_profile_getMemberNo(profileNum);
	}
	
	public string GetNickname() {
		return Util.GetSystemString(renrelia_profile_getNickname(profileNum));
	}
	
	public bool IsValid() {
		return renrelia_profile_isValid(profileNum);
	}
		
	public bool IsOnlineExposed() {
		return renrelia_profile_isOnlineExposed(profileNum);
	}
	
	public DateTime GetLastLoginDate() {
		// ParseExact below accepts only the 14-character yyyyMMddHHmmss form, with HH as a 24-hour
		// hour. Any other length or layout throws FormatException, and nothing in this method
		// catches it.
		string dateTime = Util.GetSystemString(renrelia_profile_getLastLoginDate(profileNum));
		DateTime d;
		d = new DateTime();
		// The invariant culture reads the year as a Gregorian year whatever calendar the current
		// culture uses. The result has DateTimeKind Unspecified, so no time zone is applied.
		d = DateTime.ParseExact(dateTime, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
		return d;
	}
	
	public int GetRecentPlayedGameNo() {
		return renrelia_profile_getRecentPlayedGameNo(profileNum);
	}
	
	public RENRELIADetailedProfile GetDetailedProfile() {
		int ptr = renrelia_profile_getDetailedProfile(profileNum);
		// A negative number from Java is treated as no detailed profile and gives null, while zero
		// or above is wrapped. For example, -1 returns null and 5 becomes new
		// RENRELIADetailedProfile(5).
		if (ptr < 0) {
			return null;
		}
		return new RENRELIADetailedProfile(ptr);
	}

	public string GetProfileImageURL(bool isThumbnail) {
		return Util.GetSystemString(renrelia_profile_getProfileImageURL(profileNum, isThumbnail));
	}
	
	/// <summary>
	/// Static overload that takes a member number instead of a handle, so no loaded profile is
	/// needed.
	/// </summary>
	public static string GetProfileImageURL(long memberNo, bool isThumbnail) {
		return Util.GetSystemString(renrelia_profile_getProfileImageURL2(memberNo, isThumbnail));
	}

	public static void RequestProfileImageUrls(List<long> memberNos, bool isThumbnail, RENRELIAProfile.RENRELIARequestProileImageUrlsCB callback) {
		RENRELIALog.Debug("Request profile img URL");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		// Copies the list into a long[] in enumeration order, so [7, 9] becomes me[0]=7 and
		// me[1]=9. An empty list sends a zero-length array, and a null list throws at
		// memberNos.Count after the callback is registered.
		long[] me = new long[memberNos.Count];
		int i = 0;
		
		foreach(long memberNo in memberNos)
		{
			me[i] = memberNo;
			i++;
		}
		renrelia_profile_requestProfileImageUrls(me, isThumbnail, cbIndex);
	}
	
	public static void LoadProfiles(List<long> memberNos, RENRELIAProfile.RENRELIALoadProfilesCB callback) {
		RENRELIALog.Debug("Load profiles");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		long[] me = new long[memberNos.Count];
		int i = 0;
		foreach(long memberNo in memberNos)
		{
			me[i] = memberNo;
			i++;
		}		
		renrelia_profile_loadProfiles(me, cbIndex);
	}
	
	/// <summary>
	/// The callback's map is keyed by long, the same type as the member numbers sent.
	/// </summary>
	public static void QueryCurrentGameNos(List<long> memberNos, RENRELIAProfile.RENRELIAQueryCurrentGameNosCB callback) {
		RENRELIALog.Debug("Query current game nos");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);

		long[] me = new long[memberNos.Count];
		int i = 0;
		foreach(long memberNo in memberNos)
		{
			me[i] = memberNo;
			i++;
		}		
		renrelia_profile_queryCurrentGameNos(me, cbIndex);
	}

	/// <summary>
	/// Asynchronous form of GetDetailedProfile: the result arrives as a RENRELIADetailedProfile in
	/// OnDetailedProfileLoad instead of being returned.
	/// </summary>
	public void LoadDetailedProfile(RENRELIAProfile.RENRELIALoadDetailedProfileCB callback) {
		RENRELIALog.Debug("Load detail profile");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		renrelia_profile_loadDetailedProfile(profileNum, cbIndex);
	}
	
	//##################################################################################
	// JNI methods
	//##################################################################################
	
	public static String renrelia_profile_toString(int profileNum) {
		// Each wrapper below names a static Java method, and the generic argument sets the type
		// that CallStatic returns.
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_profile_toString", profileNum);
	}

	public static long renrelia_profile_getMemberNo(int profileNum) {
		return RENRELIAAndroidManager.CallStatic<long>("renrelia_profile_getMemberNo", profileNum);
	}

	public static String renrelia_profile_getNickname(int profileNum) {
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_profile_getNickname", profileNum);
	}
	
	public static bool renrelia_profile_isValid(int profileNum) {
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_profile_isValid", profileNum);
	}

	public static bool renrelia_profile_isOnlineExposed(int profileNum) {
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_profile_isOnlineExposed", profileNum);
	}
	
	public static string renrelia_profile_getLastLoginDate(int profileNum) {
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_profile_getLastLoginDate", profileNum);
	}

	public static int renrelia_profile_getRecentPlayedGameNo(int profileNum) {
		return RENRELIAAndroidManager.CallStatic<int>("renrelia_profile_getRecentPlayedGameNo", profileNum);
	}

	public static int renrelia_profile_getDetailedProfile(int profileNum) {
		// Returns an int handle, which GetDetailedProfile wraps or, when it is negative, turns
		// into null.
		return RENRELIAAndroidManager.CallStatic<int>("renrelia_profile_getDetailedProfile", profileNum);
	}
	
	public static string renrelia_profile_getProfileImageURL(int profileNum, bool isThumbnail) {
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_profile_getProfileImageURL", profileNum, isThumbnail);
	}
	
	public static string renrelia_profile_getProfileImageURL2(long memberNo, bool isThumbnail) {
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_profile_getProfileImageURL2", memberNo, isThumbnail);
	}
	
	public static void renrelia_profile_requestProfileImageUrls(long[] memberNos, bool isThumbnail, int handlerNum) {
		RENRELIAAndroidManager.CallStatic("renrelia_profile_requestProfileImageUrls", memberNos, isThumbnail, handlerNum);
	}
	
	public static void renrelia_profile_loadProfiles(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic("renrelia_profile_loadProfiles", memberNos, handlerNum);
	}

	public static void renrelia_profile_queryCurrentGameNos(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic("renrelia_profile_queryCurrentGameNos", memberNos, handlerNum);
	}
	
	public static void renrelia_profile_loadDetailedProfile(int profileNum, int handlerNum) {
		// Uses the instance handle, unlike the three batch methods above that send member numbers.
		RENRELIAAndroidManager.CallStatic("renrelia_profile_loadDetailedProfile", profileNum, handlerNum);
	}
}
