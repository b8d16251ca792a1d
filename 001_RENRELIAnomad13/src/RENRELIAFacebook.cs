/*
 * Exposes Facebook actions to Unity code on Android. Each request method logs its call and
 * registers the caller's callback. It then forwards its arguments to a renrelia_facebook_* bridge
 * method, and each bridge hands them to RENRELIAAndroidManager.CallStatic. The outcome comes back
 * later through the callback interface declared just above each method. The two screenshot methods
 * first capture the screen to a file, then defer their bridge call through
 * RENRELIATwitter.RENRELIACaptureWaiter. GetOAuthInfo is the only request method without a
 * callback: it reads an int straight from its bridge.
 */
using UnityEngine;
using System.Collections.Generic;
using EVDANO.Renrelia;

/// <summary>
/// Each public call registers its callback with RENRELIACallbackHandler and passes the returned handler
/// number to the Android bridge, which reports the outcome back through that number.
/// </summary>
public class RENRELIAFacebook {
	/// <summary>
	/// Login's outcome reaches the caller only through OnLogin, carried in a RENRELIAResult.
	/// </summary>
	public interface RENRELIAFacebookLoginCB {
		void OnLogin(RENRELIAResult result);
	}
	
	/// <summary>
	/// force is only logged and passed to the bridge unchanged; this method does nothing else with
	/// it.
	/// </summary>
	public static void Login(bool force, RENRELIAFacebook.RENRELIAFacebookLoginCB callback) {
		RENRELIALog.Debug (string.Format("Login. Is forced? {0}", force));
		// Registration must come first because the returned number is an argument of the bridge
		// call, and that number is how a native reply finds this callback.
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_facebook_login(force, handlerNum);
	}
	
	public interface RENRELIAFacebookLogoutCB {
		void OnLogout(RENRELIAResult result);
	}
	
	public static void Logout(RENRELIAFacebook.RENRELIAFacebookLogoutCB callback) {
		RENRELIALog.Debug ("Logout");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_facebook_logout(handlerNum);
	}
	
	public interface RENRELIAFacebookVerifyAuthenticationCB {
		void OnAuthenticationVerify(RENRELIAResult result);
	}
	
	/// <summary>
	/// Takes no input besides the callback; the outcome arrives in OnAuthenticationVerify.
	/// </summary>
	public static void VerifyAuthentication(RENRELIAFacebook.RENRELIAFacebookVerifyAuthenticationCB callback) {
		RENRELIALog.Debug ("Verify authentication");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_facebook_verifyAuthentication(handlerNum);
	}
	
	public interface RENRELIAFacebookFeedCB {
		void OnFeed(RENRELIAResult result);
	}
	
	/// <summary>
	/// Every string is forwarded unchanged and in this order, so the bridge's CallStatic argument
	/// order must stay the same. Only doAuthentication and message are logged.
	/// </summary>
	public static void Feed(bool doAuthentication, string message, string imageURL, 
	                        string name, string link, string captionLink, string descriptionLink, RENRELIAFacebook.RENRELIAFacebookFeedCB callback) {
		RENRELIALog.Debug(string.Format("Feed. Do auth : {0}, message : {1}", doAuthentication, message));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_facebook_feed(doAuthentication, message, imageURL, name, link, captionLink, 
		                    descriptionLink, handlerNum);
	}
	
	public interface RENRELIAFacebookUploadImageCB {
		void OnImageUpload(RENRELIAResult result);
	}
	
	/// <summary>
	/// Unlike UploadScreenShot there is no capture step here: imagePath is handed to the bridge as
	/// given.
	/// </summary>
	public static void UploadImage(bool doAuthentication, string message, string imagePath, RENRELIAFacebook.RENRELIAFacebookUploadImageCB callback) {
		RENRELIALog.Debug(string.Format("Upload image. Do auth : {0}, message : {1}", doAuthentication, message));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_facebook_uploadImagePath(doAuthentication, message, imagePath, handlerNum);
	}
	
	public interface RENRELIAFacebookUploadScreenShotCB {
		void OnImageUpload(RENRELIAResult result);
	}
	
	public static void UploadScreenShot(bool doAuthentication, string message, RENRELIAFacebook.RENRELIAFacebookUploadScreenShotCB callback) {
		RENRELIALog.Debug(string.Format("Upload screenshot. Do auth : {0}, message : {1}", doAuthentication, message));
		// The screenshot is written before the bridge call because the native side uploads the
		// saved file. Unity writes it at the end of the frame, so the bridge call is deferred until
		// the next frame.
		Application.CaptureScreenshot("facebookScreenShot.png");
		// The callback is registered at once, but the bridge call carrying its number runs only
		// when the waiter invokes the lambda. The lambda captures doAuthentication, message and
		// handlerNum.
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		RENRELIATwitter.RENRELIACaptureWaiter.Run(() => renrelia_facebook_uploadScreenShot(doAuthentication, message, handlerNum));
	}
	
	public interface RENRELIAFacebookFeedByUICB {
		void OnFeed(RENRELIAResult result);
	}
	
	/// <summary>
	/// Takes the same arguments as Feed and differs only in the native entry point it calls,
	/// renrelia_facebook_feedByUI.
	/// </summary>
	public static void FeedByUI(bool doAuthentication, string message, string imageURL, 
	                        string name, string link, string captionLink, string descriptionLink, RENRELIAFacebook.RENRELIAFacebookFeedByUICB callback) {
		RENRELIALog.Debug(string.Format("Feed. Do auth : {0}, message : {1}", doAuthentication, message));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_facebook_feedByUI(doAuthentication, message, imageURL, name, link, captionLink, 
		                    descriptionLink, handlerNum);
	}
	
	public interface RENRELIAFacebookUploadScreenShotByUICB {
		void OnImageUpload(RENRELIAResult result);
	}
	
	public static void UploadScreenShotByUI(bool doAuthentication, string message, RENRELIAFacebook.RENRELIAFacebookUploadScreenShotByUICB callback) {
		RENRELIALog.Debug(string.Format("Upload screenshot. Do auth : {0}, message : {1}", doAuthentication, message));
		// Same capture-then-defer sequence as UploadScreenShot, and it writes the same file name,
		// so both methods use one screenshot file.
		Application.CaptureScreenshot("facebookScreenShot.png");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		RENRELIATwitter.RENRELIACaptureWaiter.Run(() => renrelia_facebook_uploadScreenShotByUI(doAuthentication, message, handlerNum));
	}

	public interface RENRELIAFacebookUploadImageByUICB {
		void OnImageUpload(RENRELIAResult result);
	}
	
	/// <summary>
	/// Same as UploadImage except for the native entry point,
	/// renrelia_facebook_uploadImagePathByUI.
	/// </summary>
	public static void UploadImageByUI(bool doAuthentication, string message, string imagePath, RENRELIAFacebook.RENRELIAFacebookUploadImageByUICB callback) {
		RENRELIALog.Debug(string.Format("Upload image. Do auth : {0}, message : {1}", doAuthentication, message));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_facebook_uploadImagePathByUI(doAuthentication, message, imagePath, handlerNum);
	}

	public interface RENRELIAFacebookRequestUserNameCB {
		void OnUserNameReceive(string name, RENRELIAResult result);
	}

	/// <summary>
	/// The result name arrives through OnUserNameReceive together with the RENRELIAResult.
	/// </summary>
	public static void RequestUserName(string idCode, RENRELIAFacebook.RENRELIAFacebookRequestUserNameCB callback) {
		// idCode is logged and forwarded unchanged; the name comes back only through the callback.
		RENRELIALog.Debug(string.Format("Request user name. ID code : {0}", idCode));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_facebook_requestUserName(idCode, handlerNum);
	}

	public interface RENRELIAFacebookQueryRENRELIAMemberNosCB {
		/// <summary>
		/// Results arrive as RENRELIAFacebookProfile objects rather than as the plain id strings
		/// that were sent.
		/// </summary>
		void OnRENRELIAMemberNosReceive(List<RENRELIAFacebookProfile> fbFriendList, RENRELIAResult result);
	}

	public static void QueryRENRELIAMemberNos(List<string> fbIds, RENRELIAFacebook.RENRELIAFacebookQueryRENRELIAMemberNosCB callback) {
		RENRELIALog.Debug("Query RENRELIA member no");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		
		// The list is copied into a string array of the same size because the bridge method takes
		// string[]. An empty list gives an empty array. A null list throws at fbIds.Count before
		// the bridge is called.
		string[] fbIdArr = new string[fbIds.Count];
		int index = 0;
		foreach (string fbId in fbIds) {
			fbIdArr[index] = fbId;
			index++;
		}
		renrelia_facebook_queryRENRELIAMemberNos(fbIdArr, handlerNum);
	}
	
	public interface RENRELIAFacebookSendAppRequestCB {
		void OnAppRequestSend(RENRELIAResult result);
	}
	
	public static void SendAppRequest(List<string> fbIds, string message, RENRELIAFacebook.RENRELIAFacebookSendAppRequestCB callback) {
		RENRELIALog.Debug("Send AppRequest");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// Copied to an array for the same reason as in QueryRENRELIAMemberNos. The order of the ids is
		// kept.
		string[] fbIdArr = new string[fbIds.Count];
		int index = 0;
		foreach (string fbId in fbIds) {
			fbIdArr[index] = fbId;
			index++;
		}
		renrelia_facebook_sendAppRequest(fbIdArr, message, handlerNum);
	}

	/// <summary>
	/// Returns at once instead of through a callback. The bridge returns an int: -1 yields null,
	/// and any other value is passed to the HSPOAuth20 constructor.
	/// </summary>
	public static HSPOAuth20 GetOAuthInfo() {
		int num = renrelia_facebook_getOAuthInfo ();
		if (num == -1) {
			return null;
		} else {
			return new HSPOAuth20 (num);
		}
	}

	/// <summary>
	/// The renrelia_facebook_* methods are thin bridges. The string given to CallStatic must match the
	/// native method name, and the argument order must match its signature.
	/// </summary>
	public static void renrelia_facebook_login(bool force, int handlerNum) {
		// Arguments go to CallStatic in the order of this method's parameters. handlerNum is last
		// here, as in every bridge method that takes one.
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_login", force, handlerNum);
	}

	public static void renrelia_facebook_logout(int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_logout", handlerNum);
	}

	public static void renrelia_facebook_verifyAuthentication(int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_verifyAuthentication", handlerNum);
	}

	public static void renrelia_facebook_feed(bool doAuthentication, string message, string imageURL, 
	                                     string name, string link, string captionLink, string descriptionLink, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_feed", doAuthentication, message, imageURL, 
		                              name, link, captionLink, descriptionLink, handlerNum);
	}

	/// <summary>
	/// No image path is passed here, unlike renrelia_facebook_uploadImagePath.
	/// </summary>
	public static void renrelia_facebook_uploadScreenShot(bool doAuthentication, string message, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_uploadScreenShot", doAuthentication, message, handlerNum);
	}

	public static void renrelia_facebook_uploadImagePath(bool doAuthentication, string message, string imagePath, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_uploadImagePath", doAuthentication, message, imagePath, handlerNum);
	}

	public static void renrelia_facebook_feedByUI(bool doAuthentication, string message, string imageURL, 
	                                     string name, string link, string captionLink, string descriptionLink, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_feedByUI", doAuthentication, message, imageURL, 
		                              name, link, captionLink, descriptionLink, handlerNum);
	}
	
	public static void renrelia_facebook_uploadScreenShotByUI(bool doAuthentication, string message, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_uploadScreenShotByUI", doAuthentication, message, handlerNum);
	}
	
	public static void renrelia_facebook_uploadImagePathByUI(bool doAuthentication, string message, string imagePath, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_uploadImagePathByUI", doAuthentication, message, imagePath, handlerNum);
	}

	public static void renrelia_facebook_requestUserName(string idCode, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_requestUserName", idCode, handlerNum);
	}

	/// <summary>
	/// The whole array goes to CallStatic as a single argument, followed by handlerNum.
	/// </summary>
	public static void renrelia_facebook_queryRENRELIAMemberNos(string[] fbIDs, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_queryRENRELIAMemberNos", fbIDs, handlerNum);
	}

	public static void renrelia_facebook_sendAppRequest(string[] fbIDs, string message, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_facebook_sendAppRequest", fbIDs, message, handlerNum);
	}

	/// <summary>
	/// Uses the generic CallStatic&lt;int&gt; to read the native return value; every other bridge
	/// method here calls the non-generic form and returns nothing.
	/// </summary>
	public static int renrelia_facebook_getOAuthInfo() {
		return RENRELIAAndroidManager.CallStatic<int> ("renrelia_facebook_getOAuthInfo");
	}
}
