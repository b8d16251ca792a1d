/*
 * Bridges the game to a native Android object. Awake reads a static AndroidJavaObject from a Java
 * class and keeps it in a static field shared by every instance. Each public method then forwards
 * its arguments to a named method on that object through Call. Most wrappers first return early,
 * or return false, when the object is missing, when MainManager has no platform yet, or when
 * running in the macOS editor; the share, services and AdWords wrappers check only the object. A
 * sign-in flag is cached by GooglePlayConnect and read by the login and leaderboard methods, and
 * two event hooks only write to the logger.
 */
using UnityEngine;

public class OSFunctions : MonoBehaviour
{
	private const string fbappid = "YOUR_FACEBOOK_APP_ID";

	/// <summary>
	/// Filled in Awake and static, so a later Awake on another instance overwrites it. While it is
	/// null, every wrapper below does nothing and the bool-returning ones give false.
	/// </summary>
	static AndroidJavaObject getInstance;

	void Awake ()
	{
		// The class handle is disposed when the using block ends, but the object read from its
		// static field stays in getInstance for later calls.
		using (AndroidJavaClass androidPlugin = new AndroidJavaClass (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (110654))) {
			getInstance = androidPlugin.GetStatic<AndroidJavaObject> (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (110715));

			if (getInstance == null) {
				return;
			}
		}
		
	}

	public void Vibrate (int millisec)
	{
		// The player's vibration preference is checked first, so with vibration off no other check
		// runs and no native call is made.
		if (AbstractSingleton<Preference>.Instance.IsVibrationOn == false) {
			return;
		}
		if (getInstance == null) {
			return;
		}
		// Calls made before MainManager has a platform set are skipped.
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}

		// The Java method is looked up by name with a signature built from the boxed arguments, so
		// changing millisec's type changes the signature being looked up.
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (168871), new object[1] { (object)millisec });
	}

	public void CancelVibration ()
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (168890), new object[0]);
	}

	public void HideAd ()
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (168931), new object[0]);
	}

	/// <summary>
	/// Returns false, not an exception, whenever the native object is missing, the platform is
	/// unset or it runs in the macOS editor, so false here can also mean the check never reached
	/// native code.
	/// </summary>
	public System.Boolean IsConnectedToInternet ()
	{
		if (getInstance == null) {
			return false;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return false;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return false;
		}
		// Call<bool> converts the Java return value into a C# bool.
		return getInstance.Call<System.Boolean> (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (168974), new object[0]);
	}

	public void SaveIOScore (string saveString)
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169023), new object[1] { (object)saveString });
	}

	public void LevelBeaten (string saveString, int level)
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		// The save string and level number are passed as the two Java arguments in that order.
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169058), new object[2] { (object)saveString, (object)level });
	}

	public void LevelFailed (string saveString, int level)
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169099), new object[2] { (object)saveString, (object)level });
	}

	public void PlayerLevelUp (string saveString)
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169136), new object[1] { (object)saveString });
	}

	public void PlayerDead ()
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169171), new object[0]);
	}

	public void UpdateScore (string ID, int score)
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169202), new object[2] { (object)ID, (object)score });
	}

	public void Unlock (string achID)
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169225), new object[1] { (object)achID });
	}

	public void ShowAchievements ()
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169256), new object[0]);
	}

	public void FireBaseAnalyticsTracking (int AnalyticsType, long timeSeconds, string Param1Name, string Param2Name)
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		// timeSeconds is cast to int before boxing, so the Java method receives an int argument
		// rather than a long.
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169279), new object[4] { (object)AnalyticsType, (int)timeSeconds, (object)Param1Name, (object)Param2Name });
	}

	public void FireBaseScreenTracking ()
	{
		if (getInstance == null) {
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.platform == null) {
			return;
		}
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169304), new object[0]);
	}

	/// <summary>
	/// Unlike the wrappers above, this checks neither MainManager's platform nor the editor
	/// platform, so in the macOS editor it still calls the native object if one was found.
	/// </summary>
	public System.Boolean IsServicesAvailable ()
	{
		if (getInstance == null) {
			return false;
		}
		return getInstance.Call<System.Boolean> (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169339), new object[0]);
	}

	public void HideSoftKey ()
	{
		if (getInstance == null) {
			return;
		}
		// Guarded only by the native object check, like IsServicesAvailable.
		getInstance.Call (A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169380), new object[0]);
	}
	
	public System.Boolean Share (System.String message, System.String path)
	{ 
		// Returns the native method's bool result, or false when no native object was obtained;
		// message and path are sent in that order.
		if (getInstance == null) {
			return false;
		}
		AndroidJavaObject ajo = getInstance; 
		string function = A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169403); 
		object[] param = new object[]{ message, path }; 
		return ajo.Call<System.Boolean> (function, param); 
	}

	public System.Boolean ShareText (System.String message)
	{ 
		// Used by ShareOnLine and AppSendTStory, whose results depend on it; returns false when no
		// native object exists.
		if (getInstance == null) {
			return false;
		}
		AndroidJavaObject ajo = getInstance; 
		string function = A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169428); 
		object[] param = new object[]{ message }; 
		return ajo.Call<System.Boolean> (function, param); 
	}

	public bool ShareOnLine (string messages)
	{
		// The message is URI-escaped before being appended to the base URL from GameDB's other
		// data, e.g. "hi there" is appended as "hi%20there".
		messages = System.Uri.EscapeUriString (messages);
		string url = AbstractSingleton<GameDB>.Instance.GetOtherData ().lineURL + messages;
		// The combined URL goes through ShareText first, and the URL is opened only when that
		// native call returns true; each branch returns its own looked-up flag.
		if (ShareText (url)) {
			Application.OpenURL (url);
			return A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116 (128200) != 0;
		} else {
			return A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116 (128204) != 0;
		}
	}
	
	//google---------------------------------------------------------------
	public void AdWordsConversionStart (bool enable)
	{ 
		if (getInstance == null) {
			return;
		}
		AndroidJavaObject ajo = getInstance; 
		string function = A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169449); 
		// All three AdWords wrappers pass the same leading string argument, read from the same
		// lookup, ahead of their own parameters.
		object[] param = new object[]{ A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169494), enable }; 
		ajo.Call (function, param); 
	}

	public void AdWordsConversionSet (string label)
	{ 
		if (getInstance == null) {
			return;
		}
		AndroidJavaObject ajo = getInstance; 
		string function = A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169513); 
		// label sits between the shared leading argument and a fixed trailing string.
		object[] param = new object[]{ A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169494), label, A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169560) }; 
		ajo.Call (function, param); 
	}
	
	public void AdWordsConversionSetWithValue (string label, System.String value, System.String currency = "")
	{ 
		if (getInstance == null) {
			return;
		}
		AndroidJavaObject ajo = getInstance; 
		string function = A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169569); 
		// currency defaults to an empty string, which is still passed as the fourth argument.
		object[] param = new object[]{ A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715 (169494), label, value, currency }; 
		ajo.Call (function, param); 
	}

	/// <summary>
	/// The game services sign-in (achievements, leaderboards): connected once a connect finds the
	/// services available.
	/// </summary>
	bool isGooglePlayConnected = false;

	public void GooglePlayConnect ()
	{
		// The flag is a snapshot of IsServicesAvailable at the moment of this call. No other
		// method refreshes it, so it stays false until GooglePlayConnect runs.
		isGooglePlayConnected = IsServicesAvailable ();
	}

	public bool IsGooglePlayConnected ()
	{
		return isGooglePlayConnected;
	}

	public bool IsLogin ()
	{
		// Returns the same flag as IsGooglePlayConnected.
		return isGooglePlayConnected;
	}

	public void UnlockAchievement (string achID, int steps = 0)
	{
		// Forwards only the ID to Unlock, which applies the usual guards.
		Unlock (achID);
	}

	public void ShowLeaderBoardUI (string leaderBoardID)
	{
		// Returns without any native call unless GooglePlayConnect found the services available;
		// ShowAchievements then applies its own guards.
		if (isGooglePlayConnected == false) {
			return;
		}
		ShowAchievements ();
	}

	/// <summary>Shares to a blog with its title before the text.</summary>
	public bool AppSendTStory (string message, string title)
	{
		// Example: title "Day" and message "Hi" are sent as "Day\nHi", and the result is whatever
		// ShareText returns.
		return ShareText (title + "\n" + message);
	}

	/// <summary>Ad-tracking events and counters: kept in the log, no tracker is here.</summary>
	public void ReportEvent (string eventName)
	{
		// Only writes a log line through Logger's DE_LOG, with the event name appended.
		AbstractSingleton<Logger>.Instance.DE_LOG ("OSFunctions.ReportEvent " + eventName);
	}

	public void IncrementName (string key, string value, string extra)
	{
		// The three strings are joined with single spaces in the log line.
		AbstractSingleton<Logger>.Instance.DE_LOG ("OSFunctions.IncrementName " + key + " " + value + " " + extra);
	}
}
