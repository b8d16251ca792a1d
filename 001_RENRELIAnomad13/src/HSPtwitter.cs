/*
 * Wraps account and posting calls for a social network in static methods. Most follow one path:
 * log a debug line, register the callback with RENRELIACallbackHandler for a handler number, then
 * call a same-named renrelia_twitter_ wrapper that hands its name and arguments to
 * RENRELIAAndroidManager.CallStatic. The two screenshot methods differ: they start a Unity screen
 * capture to a fixed file name, register the callback at once, and let RENRELIACaptureWaiter make
 * the native call from a coroutine a frame later. Results arrive only through the callback
 * interfaces declared here.
 */
using System.Collections.Generic;
using UnityEngine;
using EVDANO.Renrelia;
/// <summary>
/// Static only and without fields; the interfaces, the coroutine helper and the request methods all
/// live inside it.
/// </summary>
public class RENRELIATwitter {

public interface RENRELIATwitterLoginCB {
    void OnLogin(RENRELIAResult result);
}

public interface RENRELIATwitterLogoutCB {
    void OnLogout(RENRELIAResult result);
}

public interface RENRELIATwitterVerifyAuthenticationCB {
    void OnAuthenticationVerify(RENRELIAResult result);
}

/// <summary>
/// The feed callbacks from here down share the signature OnFeed(RENRELIAResult), so a class
/// implementing several of them with one public OnFeed gets every one of those results there.
/// </summary>
public interface RENRELIATwitterFeedCB {
    void OnFeed(RENRELIAResult result);
}

public interface RENRELIATwitterFeedScreenShotCB {
    void OnFeed(RENRELIAResult result);
}

public interface RENRELIATwitterFeedImageCB {
    void OnFeed(RENRELIAResult result);
}

public interface RENRELIATwitterFeedByUICB {
    void OnFeed(RENRELIAResult result);
}

public interface RENRELIATwitterFeedScreenShotByUICB {
    void OnFeed(RENRELIAResult result);
}

public interface RENRELIATwitterFeedImageByUICB {
    void OnFeed(RENRELIAResult result);
}

public interface RENRELIATwitterRequestUserNameCB {
    void OnUserNameReceive(string name, RENRELIAResult result);
}

public interface RENRELIATwitterRequestFriendListCB {
    void OnFriendListReceive(List<long> friendIds, RENRELIAResult result);
}

public interface RENRELIATwitterRequestFriendInfosCB {
    void OnFriendInfosReceive(List<long> idArray, List<string> nameArray, List<string> imageUrlArray, RENRELIAResult result);
}

/// <summary>
/// Hosts the coroutines for the screenshot posts. A single hidden GameObject is created on first
/// use and reused by every later Run.
/// </summary>
internal class RENRELIACaptureWaiter : MonoBehaviour {
    /// <summary>
    /// Unity's overloaded == treats a destroyed component as null, so if the host is ever
    /// destroyed, the next Run builds a new one.
    /// </summary>
    private static RENRELIACaptureWaiter instance;

    public static void Run(System.Action action) {
        if (instance == null) {
            GameObject go = new GameObject("RENRELIACaptureWaiter");
            // Keeps the host alive across scene loads, so a scene change between capture and post
            // does not stop the pending coroutine along with its GameObject.
            Object.DontDestroyOnLoad(go);
            instance = go.AddComponent<RENRELIACaptureWaiter>();
        }
        // Every call starts its own coroutine, so two posts requested close together each wait on
        // their own.
        instance.StartCoroutine(instance.RunAfterCapture(action));
    }

    private System.Collections.IEnumerator RunAfterCapture(System.Action action) {
        // First waits for the end of the frame in which Run was called. The null after it then
        // waits for the next frame's update, so the action runs one frame after the request at the
        // earliest.
        yield return new WaitForEndOfFrame();
        yield return null;
        // An exception from the action is not caught here and ends only this coroutine.
        action();
    }
}


				/// <summary>
				/// force goes to the native login unchanged; this class does not interpret it.
				/// </summary>
				public static void Login (bool force, RENRELIATwitterLoginCB callback) {
					RENRELIALog.Debug ("Login");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_twitter_login(force, handlerNum);
				}

			
				public static void Logout (RENRELIATwitterLogoutCB callback) {
					RENRELIALog.Debug ("Logout");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_twitter_logout(handlerNum);
				}

			
				public static void VerifyAuthentication (RENRELIATwitterVerifyAuthenticationCB callback) {
					RENRELIALog.Debug ("Verify authentication");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_twitter_verifyAuthentication(handlerNum);
				}

			
				/// <summary>
				/// doAuthentication and message travel unchanged, and the message is not logged.
				/// </summary>
				public static void Feed (bool doAuthentication, string message, RENRELIATwitterFeedCB callback) {
					RENRELIALog.Debug ("Feed");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_twitter_feed(doAuthentication, message, handlerNum);
				}

				/// <summary>
				/// The screenshot is requested before the native post. Unity writes the capture at
				/// the end of the frame, so the native post is deferred until the next frame.
				/// </summary>
				public static void FeedScreenShot (bool doAuthentication, string message, RENRELIATwitterFeedScreenShotCB callback) {

					// Both screenshot methods use this same fixed name, so captures in quick
					// succession target one file. The native call below receives no path, only the
					// message and the handler number.
					Application.CaptureScreenshot("twitterScreenShot.png");

					
					RENRELIALog.Debug ("Feed screenshot");

                    // The callback is registered now, not inside the deferred action, so
                    // handlerNum exists before the coroutine is scheduled and is captured by the
                    // lambda.
                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					// The lambda captures doAuthentication, message and handlerNum as they stand
					// now, and the native call runs later from RENRELIACaptureWaiter's coroutine.
					RENRELIACaptureWaiter.Run(() => renrelia_twitter_feedScreenShot(doAuthentication, message, handlerNum));
				}

				/// <summary>
				/// The parameter is typed RENRELIATwitterFeedScreenShotCB, so RENRELIATwitterFeedImageCB
				/// implementations cannot be passed here.
				/// </summary>
				public static void FeedImage (bool doAuthentication, string message, string imagePath, RENRELIATwitterFeedScreenShotCB callback) {
					RENRELIALog.Debug ("Feed img");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					// imagePath goes to the native side as given. This path does no capture or
					// waiting, and nothing here checks that the file exists.
					renrelia_twitter_feedImagePath(doAuthentication, message, imagePath, handlerNum);
				}

			
				/// <summary>
				/// Same as Feed except that it calls the ByUI wrapper; the C# side adds nothing
				/// else.
				/// </summary>
				public static void FeedByUI (bool doAuthentication, string message, RENRELIATwitterFeedByUICB callback) {
					RENRELIALog.Debug ("Feed by UI");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_twitter_feedByUI(doAuthentication, message, handlerNum);
				}

				public static void FeedScreenShotByUI (bool doAuthentication, string message, RENRELIATwitterFeedScreenShotByUICB callback) {

					// Same fixed file name as FeedScreenShot.
					Application.CaptureScreenshot("twitterScreenShot.png");

					
					RENRELIALog.Debug ("Feed screenshot by UI");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					// Deferred through the same shared waiter host as FeedScreenShot.
					RENRELIACaptureWaiter.Run(() => renrelia_twitter_feedScreenShotByUI(doAuthentication, message, handlerNum));
				}

				/// <summary>
				/// This takes RENRELIATwitterFeedScreenShotByUICB, not RENRELIATwitterFeedImageByUICB.
				/// </summary>
				public static void FeedImageByUI (bool doAuthentication, string message, string imagePath, RENRELIATwitterFeedScreenShotByUICB callback) {
					RENRELIALog.Debug ("Feed img by UI");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_twitter_feedImagePathByUI(doAuthentication, message, imagePath, handlerNum);
				}

			
				/// <summary>
				/// idCode is a string here, while RequestFriendInfos takes its ids as long values.
				/// </summary>
				public static void RequestUserName (string idCode, RENRELIATwitterRequestUserNameCB callback) {
					RENRELIALog.Debug ("Request user name");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_twitter_requestUserName(idCode, handlerNum);
				}

			
				public static void RequestFriendList (string idCode, RENRELIATwitterRequestFriendListCB callback) {
					RENRELIALog.Debug ("Request friend list");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_twitter_requestFriendList(idCode, handlerNum);
				}

			
				/// <summary>
				/// Copies the ids in list order into a long array before sending. An empty list
				/// still sends a zero-length array, and a null list throws at Count after the
				/// callback is registered.
				/// </summary>
				public static void RequestFriendInfos (List<long> idCodes, RENRELIATwitterRequestFriendInfosCB callback) {
					RENRELIALog.Debug ("Request friend infos");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
    
                    long[] idCodesArray = new long[idCodes.Count];
                    int index = 0;
                    foreach (long value in idCodes)
                    {
                        idCodesArray[index] = (long)value;
                        index++;
                    }

					renrelia_twitter_requestFriendInfos(idCodesArray, handlerNum);
				}

			

				/// <summary>
				/// As with the social wrappers, each literal repeats the wrapper's own name, and
				/// arguments go in declaration order.
				/// </summary>
				public static void renrelia_twitter_login(bool force, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_login", force, handlerNum); 
					

				}

				
				public static void renrelia_twitter_logout(int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_logout", handlerNum); 
					

				}

				
				public static void renrelia_twitter_verifyAuthentication(int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_verifyAuthentication", handlerNum); 
					

				}

				
				public static void renrelia_twitter_feed(bool doAuthentication, string message, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_feed", doAuthentication, message, handlerNum); 
					

				}

				
				/// <summary>
				/// In this class it is called only from the lambda in FeedScreenShot, a frame after
				/// the request.
				/// </summary>
				public static void renrelia_twitter_feedScreenShot(bool doAuthentication, string message, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_feedScreenShot", doAuthentication, message, handlerNum); 
					

				}

				
				public static void renrelia_twitter_feedImagePath(bool doAuthentication, string message, string imagePath, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_feedImagePath", doAuthentication, message, imagePath, handlerNum); 
					

				}

				
				public static void renrelia_twitter_feedByUI(bool doAuthentication, string message, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_feedByUI", doAuthentication, message, handlerNum); 
					

				}

				
				public static void renrelia_twitter_feedScreenShotByUI(bool doAuthentication, string message, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_feedScreenShotByUI", doAuthentication, message, handlerNum); 
					

				}

				
				public static void renrelia_twitter_feedImagePathByUI(bool doAuthentication, string message, string imagePath, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_feedImagePathByUI", doAuthentication, message, imagePath, handlerNum); 
					

				}

				
				public static void renrelia_twitter_requestUserName(string idCode, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_requestUserName", idCode, handlerNum); 
					

				}

				
				public static void renrelia_twitter_requestFriendList(string idCode, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_requestFriendList", idCode, handlerNum); 
					

				}

				
				/// <summary>
				/// This is the only renrelia_twitter_ wrapper that takes an array.
				/// </summary>
				public static void renrelia_twitter_requestFriendInfos(long[] idCodes, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_twitter_requestFriendInfos", idCodes, handlerNum); 
					

				}

				
}
