/*
 * Wraps the signed-in user's own profile on top of RENRELIAProfile and sends its reads and changes
 * to static Java methods through RENRELIAAndroidManager.CallStatic. Reads such as GetPhoneNo
 * return synchronously. Each change method registers its callback with RENRELIACallbackHandler and
 * hands the resulting index to Java together with the profile handle. The public methods are the
 * C# surface, and the lower-case renrelia_myProfile_ methods make the bridge calls. Change
 * notifications are not tied to an instance, because listeners go into a static set held by
 * RENRELIAEventListener.
 */
using System;
using EVDANO.Renrelia;

/// <summary>
/// Extends RENRELIAProfile, so member number, nickname, image URLs and Dispose also work on this
/// object through the shared handle.
/// </summary>
public class RENRELIAMyProfile : RENRELIAProfile {

	//##################################################################################
	// Interfaces
	//##################################################################################

	public interface RENRELIAChangeMyProfileListener {
		/// <summary>
		/// Called for a change that spans the whole profile. It passes no values, so a listener has
		/// to read them by other means.
		/// </summary>
		void OnMyProfileAllPropertiesChange();
		void OnMyProfileNicknameChange(string nickname);
		void OnMyProfileTodayWordsChange(string todayWords);
		void OnMyProfileImageChange();
		void OnMyProfilePhoneNoChange(string phoneNo);
		/// <summary>
		/// Receives an age as an int, not the year, month and day that ReportBirthDate sends.
		/// </summary>
		void OnMyProfileBirthDateChange(int age);
		void OnMyProfileGenderChange(RENRELIADetailedProfile.RENRELIAGender gender);
		/// <summary>
		/// Like OnMyProfileImageChange and OnMyProfileExposeIdpIDChange, this passes no value and
		/// no IDP code.
		/// </summary>
		void OnMyProfileIdpIDChange();
		void OnMyProfileGameUserDataChange(string gameUserData);
		void OnMyProfileExposeOnlineChange(bool expose);
		void OnMyProfileExposeAgeChange(bool expose);
		void OnMyProfileExposeGenderChange(bool expose);
		void OnMyProfileExposeIdpIDChange();
		void OnMyProfileUseAddressBookChange(bool use);
	}

	/// <summary>
	/// The only callback here that hands back a RENRELIAMyProfile; LoadMyProfile uses it to deliver
	/// the loaded profile with its result.
	/// </summary>
	public interface RENRELIALoadMyProfileCB {
		void OnMyProfileLoad(RENRELIAMyProfile myProfile, RENRELIAResult result);
	}

	public interface RENRELIAReportNicknameCB {
		void OnReport(RENRELIAResult result);
	}

	public interface RENRELIAReportTodayWordsCB {
		void OnReport(RENRELIAResult result);
	}

	public interface RENRELIAUploadProfileImageCB {
		void OnUpload(RENRELIAResult result);
	}

	public interface RENRELIADeleteProfileImageCB {
		void OnDelete(RENRELIAResult result);
	}

	/// <summary>
	/// Shared by both RequestCertificationNo overloads, with and without an email.
	/// </summary>
	public interface RENRELIARequestCertificationNoCB {
		void OnReport(RENRELIAResult result);
	}

	public interface RENRELIAReportPhoneNoCB {
		void OnReport(RENRELIAResult result);
	}

	public interface RENRELIAReportBirthDateCB {
		void OnReport(RENRELIAResult result);
	}

	public interface RENRELIAReportGenderCB {
		void OnReport(RENRELIAResult result);
	}

	public interface RENRELIAReportIdpIDCB {
		void OnReport(RENRELIAResult result);
	}

	public interface RENRELIAReportGameUserDataCB {
		void OnReport(RENRELIAResult result);
	}

	public interface RENRELIAConfirmToExposeOnlineCB {
		void OnConfirm(RENRELIAResult result);
	}

	public interface RENRELIAConfirmToExposeAgeCB {
		void OnConfirm(RENRELIAResult result);
	}

	public interface RENRELIAConfirmToExposeGenderCB {
		void OnConfirm(RENRELIAResult result);
	}

	public interface RENRELIAConfirmToExposeIdpIDCB {
		void OnConfirm(RENRELIAResult result);
	}

	public interface RENRELIAConfirmToUseAddressbookCB {
		void OnConfirm(RENRELIAResult result);
	}


	
	//##################################################################################
	// Constructors
	//##################################################################################
	
	private int myProfileNum;
	
	/// <summary>
	/// The same number goes to the base constructor and into myProfileNum. Base methods using
	/// profileNum and this class's methods using myProfileNum therefore address one Java-side
	/// object, and one Dispose releases it for both.
	/// </summary>
	public RENRELIAMyProfile(int myProfileNum) : base(myProfileNum) {
		this.myProfileNum = myProfileNum;
	}
	
	//##################################################################################
	// Methods
	//##################################################################################
	
	public override string ToString() {
		// Overrides the base ToString to call the myProfile Java method instead of the profile
		// one.
		return Util.GetSystemString(renrelia_myProfile_toString(myProfileNum));
	}
	
	/// <summary>
	/// Each getter calls Java every time and no value is cached on the C# side, so every call is a
	/// bridge crossing.
	/// </summary>
	public string GetDrametorID() {
		return Util.GetSystemString(renrelia_myProfile_getDrametorID(myProfileNum));
	}
	
	public bool UseAddressBook() {
		return renrelia_myProfile_useAddressBook(myProfileNum);
	}
	
	public string GetPhoneNo() {
		return Util.GetSystemString(renrelia_myProfile_getPhoneNo(myProfileNum));
	}
	
	/// <summary>
	/// Static: the listener is added to RENRELIAEventListener.sChangeMyProfileListenerSet rather
	/// than to this instance, so registering needs no loaded profile.
	/// </summary>
	public static void AddMyProfileChangeListener(RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener) {
		RENRELIAEventListener.sChangeMyProfileListenerSet.Add(listener);
	}
	
	/// <summary>
	/// Static and needs no handle: only the callback index is passed, and the profile comes back as
	/// the first argument of OnMyProfileLoad.
	/// </summary>
	public static void LoadMyProfile(RENRELIAMyProfile.RENRELIALoadMyProfileCB callback) {
		RENRELIALog.Debug("Load my profile");
		
		// Registering before the Java call means the index already maps to the callback by the
		// time Java reports back.
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_myProfile_loadMyProfile(cbIndex);
	}

	/// <summary>
	/// Every Report, Confirm, Upload and Delete method below works the same way: register the
	/// callback, then pass its index along with this profile's handle. None of them blocks. The
	/// outcome arrives only through the callback's RENRELIAResult.
	/// </summary>
	public void ReportNickname(string nickname, RENRELIAMyProfile.RENRELIAReportNicknameCB callback) {
		RENRELIALog.Debug("Report nickname");

		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_myProfile_reportNickname(myProfileNum, nickname, cbIndex);
	}
	
	public void ReportTodayWords(string todayWords, RENRELIAMyProfile.RENRELIAReportTodayWordsCB callback) {
		RENRELIALog.Debug("Report todaywords");

		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_myProfile_reportTodayWords(myProfileNum, todayWords, cbIndex);
	}
	
	public void UploadProfileImage(RENRELIAMyProfile.RENRELIAUploadProfileImageCB callback) {
		RENRELIALog.Debug("Upload profile img");

		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);

		// Only the handle and the callback index cross to Java; no image data is passed from C#.
		renrelia_myProfile_uploadProfileImage(myProfileNum, cbIndex);
	}
	
	public void DeleteProfileImage(RENRELIAMyProfile.RENRELIADeleteProfileImageCB callback) {
		RENRELIALog.Debug("Delete profile img");

		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_myProfile_deleteProfileImage(myProfileNum, cbIndex);
	}

	public void RequestCertificationNo(string phoneNo, RENRELIAMyProfile.RENRELIARequestCertificationNoCB callback) {
		RENRELIALog.Debug("Report Cert. no");

		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_myProfile_requestCertificationNo(myProfileNum, phoneNo, cbIndex);
	}

	/// <summary>
	/// Adds an email, but renrelia_myProfile_requestCertificationNo2 still calls the Java method
	/// named requestCertificationNo, with one more argument than the other overload.
	/// </summary>
	public void RequestCertificationNo(string phoneNo, string email, RENRELIAMyProfile.RENRELIARequestCertificationNoCB callback) {
		RENRELIALog.Debug("Request Cert. no");

		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_myProfile_requestCertificationNo2(myProfileNum, phoneNo, email, cbIndex);
	}
	
	/// <summary>
	/// Only the certification number is sent, not a phone number. The number it confirms must
	/// therefore already be on the Java side, as from an earlier RequestCertificationNo call.
	/// </summary>
	public void ReportPhoneNo(int certificationNo, RENRELIAMyProfile.RENRELIAReportPhoneNoCB callback) {
		RENRELIALog.Debug("Report phone no");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		renrelia_myProfile_reportPhoneNo(myProfileNum, certificationNo, cbIndex);
	}
	
	/// <summary>
	/// Year, month and day go to Java as three separate ints with no range check here, so a month
	/// of 13 reaches Java unchanged.
	/// </summary>
	public void ReportBirthDate(int year, int month, int day, RENRELIAMyProfile.RENRELIAReportBirthDateCB callback) {
		RENRELIALog.Debug("Report birth date");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		renrelia_myProfile_reportBirthDate(myProfileNum, year, month, day, cbIndex);
	}
	
	public void ReportGender(RENRELIADetailedProfile.RENRELIAGender gender, RENRELIAMyProfile.RENRELIAReportGenderCB callback) {
		RENRELIALog.Debug("Report gender");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		// The cast sends the enum's underlying integer, so renumbering RENRELIAGender members
		// changes what Java receives.
		renrelia_myProfile_reportGender(myProfileNum, (int)gender, cbIndex);
	}
	
	public void ReportIdpID(RENRELIADetailedProfile.HSPIDPCode idpCode, string id, RENRELIAMyProfile.RENRELIAReportIdpIDCB callback) {
		RENRELIALog.Debug("Report IDP ID");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		// idpCode is sent as its underlying integer, and id goes alongside it as a string.
		renrelia_myProfile_reportIdpID(myProfileNum, (int)idpCode, id, cbIndex);
	}
	
	/// <summary>
	/// Obsolete without the error flag, so callers still compile and only get a warning.
	/// </summary>
	[Obsolete("ReportGameUserData is deprecated.")]
	public void ReportGameUserData(string gameUserData, RENRELIAMyProfile.RENRELIAReportGameUserDataCB callback) {
		RENRELIALog.Debug("Report game user data");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		renrelia_myProfile_reportGameUserData(myProfileNum, gameUserData, cbIndex);
	}
	
	/// <summary>
	/// confirm is sent as given, so true and false both go through this one Java method.
	/// </summary>
	public void ConfirmToExposeOnline(bool confirm, RENRELIAMyProfile.RENRELIAConfirmToExposeOnlineCB callback) {
		RENRELIALog.Debug("Confirm to expose online");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		renrelia_myProfile_confirmToExposeOnline(myProfileNum, confirm, cbIndex);
	}
	
	public void ConfirmToExposeAge(bool confirm, RENRELIAMyProfile.RENRELIAConfirmToExposeAgeCB callback) {
		RENRELIALog.Debug("Confirm to expose age");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		renrelia_myProfile_confirmToExposeAge(myProfileNum, confirm, cbIndex);
	}
	
	public void ConfirmToExposeGender(bool confirm, RENRELIAMyProfile.RENRELIAConfirmToExposeGenderCB callback) {
		RENRELIALog.Debug("Confirm to expose gender");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		renrelia_myProfile_confirmToExposeGender(myProfileNum, confirm, cbIndex);
	}
	
	/// <summary>
	/// Unlike the other Confirm methods, this also takes an IDP code, which is sent as its
	/// underlying integer ahead of confirm.
	/// </summary>
	public void ConfirmToExposeIdpID(RENRELIADetailedProfile.HSPIDPCode idpCode, bool confirm, RENRELIAMyProfile.RENRELIAConfirmToExposeIdpIDCB callback) {
		RENRELIALog.Debug("Confirm to expose IDP ID");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		renrelia_myProfile_confirmToExposeIdpID(myProfileNum, (int)idpCode, confirm, cbIndex);
	}
	
	public void ConfirmToUseAddressbook(bool confirm, RENRELIAMyProfile.RENRELIAConfirmToUseAddressbookCB callback) {
		RENRELIALog.Debug("Confirm to use addressbook");
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		renrelia_myProfile_confirmToUseAddressbook(myProfileNum, confirm, cbIndex);
	}
	
	//##################################################################################
	// JNI methods
	//##################################################################################
	
	public static string renrelia_myProfile_toString(int myProfileNum) {
      // The string names a static Java method, and CallStatic<T> returns its result as T. The
      // name, argument count and argument types must all match the Java side.
      return RENRELIAAndroidManager.CallStatic<string>("renrelia_myProfile_toString", myProfileNum);
	}
	
	public static String renrelia_myProfile_getDrametorID(int myProfileNum) {
      return RENRELIAAndroidManager.CallStatic<string>("renrelia_myProfile_getDrametorID", myProfileNum);
	}
	
	public static bool renrelia_myProfile_useAddressBook(int myProfileNum) {
      return RENRELIAAndroidManager.CallStatic<bool>("renrelia_myProfile_useAddressBook", myProfileNum);
	}
	
	public static String renrelia_myProfile_getPhoneNo(int myProfileNum) {
      return RENRELIAAndroidManager.CallStatic<string>("renrelia_myProfile_getPhoneNo", myProfileNum);
	}

	public static void renrelia_myProfile_loadMyProfile(int handlerNum) {
      // The void CallStatic form returns nothing; the loaded profile comes only through the
      // callback registered under handlerNum.
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_loadMyProfile", handlerNum);
	}

	public static void renrelia_myProfile_reportNickname(int myProfileNum, string nickname, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_reportNickname", myProfileNum, nickname, handlerNum);
	}
	
	public static void renrelia_myProfile_reportTodayWords(int myProfileNum, string todayWords, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_reportTodayWords", myProfileNum, todayWords, handlerNum);
	}
	
	public static void renrelia_myProfile_uploadProfileImage(int myProfileNum, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_uploadProfileImage", myProfileNum, handlerNum);
	}
	
	public static void renrelia_myProfile_deleteProfileImage(int myProfileNum, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_deleteProfileImage", myProfileNum, handlerNum);
	}

	public static void renrelia_myProfile_requestCertificationNo(int myProfileNum, string phoneNo, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_requestCertificationNo", myProfileNum, phoneNo, handlerNum);
	}

	public static void renrelia_myProfile_requestCertificationNo2(int myProfileNum, string phoneNo, string email, int handlerNum) {
      // Uses the same Java method name as renrelia_myProfile_requestCertificationNo; the two calls
      // differ only by the extra email argument.
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_requestCertificationNo", myProfileNum, phoneNo, email, handlerNum);
	}
	
	public static void renrelia_myProfile_reportPhoneNo(int myProfileNum, int certificationNo, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_reportPhoneNo", myProfileNum, certificationNo, handlerNum);
	}
	
	public static void renrelia_myProfile_reportBirthDate(int myProfileNum, int year, int month, int day, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_reportBirthDate", myProfileNum, year, month, day, handlerNum);
	}
	
	public static void renrelia_myProfile_reportGender(int myProfileNum, int gender, int handlerNum) {
      // gender arrives here already cast to int by ReportGender.
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_reportGender", myProfileNum, gender, handlerNum);
	}
	
	public static void renrelia_myProfile_reportIdpID(int myProfileNum, int idpCode, string id, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_reportIdpID", myProfileNum, idpCode, id, handlerNum);
	}
	
	public static void renrelia_myProfile_reportGameUserData(int myProfileNum, string gameUserData, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_reportGameUserData", myProfileNum, gameUserData, handlerNum);
	}
	
	public static void renrelia_myProfile_confirmToExposeOnline(int myProfileNum, bool confirm, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_confirmToExposeOnline", myProfileNum, confirm, handlerNum);
	}
	
	public static void renrelia_myProfile_confirmToExposeAge(int myProfileNum, bool confirm, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_confirmToExposeAge", myProfileNum, confirm, handlerNum);
	}

	public static void renrelia_myProfile_confirmToExposeGender(int myProfileNum, bool confirm, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_confirmToExposeGender", myProfileNum, confirm, handlerNum);
	}
	
	public static void renrelia_myProfile_confirmToExposeIdpID(int myProfileNum, int idpCode, bool confirm, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_confirmToExposeIdpID", myProfileNum, idpCode, confirm, handlerNum);
	}
	
	/// <summary>
	/// The Java name spells Addressbook this way, unlike useAddressBook, and must be kept exactly
	/// as written to match.
	/// </summary>
	public static void renrelia_myProfile_confirmToUseAddressbook(int myProfileNum, bool confirm, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_myProfile_confirmToUseAddressbook", myProfileNum, confirm, handlerNum);
	}
}
