/*
 * On Android only, addSomeAJO fetches the current Unity activity, its application context and the
 * context's getThreadPoolManager object, keeping them in static fields. It then posts
 * MethodCallFromAJO to the UI thread, which calls test_method_no_args on that object. Setup stops
 * at the first null.
 */
using UnityEngine;


public class AndroidCodes
{
	private static AndroidJavaObject fetchClassAJO = null;
	private static AndroidJavaObject activityAJO = null;
	private static AndroidJavaObject activityContext = null;

	public delegate void RunPtr ();
	
	public static void MethodCallFromAJO ()
	{
		// Does nothing until addSomeAJO has set activityAJO.
		if (activityAJO != null) {
			AbstractSingleton<Logger>.Instance.DE_LOG ("[AJO]My method was called.");
			activityAJO.Call("test_method_no_args", 0);
			AbstractSingleton<Logger>.Instance.DE_LOG ("[AJO] test call ended.");
		}
	}
	
	public static void addSomeAJO ()
	{
		// On other platforms every field stays null.
		if (System.Convert.ToInt32(Application.platform) != (int)RuntimePlatform.Android) {
			return;
		}
			
		AbstractSingleton<Logger>.Instance.DE_LOG ("in addSomeAJO");

		using (AndroidJavaClass jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer")) {
			fetchClassAJO = jc.GetStatic<AndroidJavaObject>( "currentActivity");
			if (fetchClassAJO == null) {
				AbstractSingleton<Logger>.Instance.LOG_ERROR ("[AJO] current activity null...");
				return;
			}
			activityContext = fetchClassAJO.Call<AndroidJavaObject>( "getApplicationContext");
			if (activityContext == null) {
				AbstractSingleton<Logger>.Instance.LOG_ERROR ("[AJO] context null...");
				return;
			}
			activityAJO = activityContext.Call<AndroidJavaObject>( "getThreadPoolManager");
			if (activityAJO == null) {
				AbstractSingleton<Logger>.Instance.LOG_ERROR ("[AJO] activityAJO null...");
				return;
			}
				
			AndroidJavaRunnable jRunnable = new AndroidJavaRunnable (MethodCallFromAJO);
			// MethodCallFromAJO runs later on the Android UI thread, after activityAJO is already
			// set.
			fetchClassAJO.Call ("runOnUiThread", jRunnable);
			AbstractSingleton<Logger>.Instance.DE_LOG ("[AJO] activity setup ended.");
		}
	}
}
