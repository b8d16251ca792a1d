/*
 * Forwards calls by method name to static methods of one Java class, through a single
 * AndroidJavaClass shared by every call, with or without a typed return value.
 */
using UnityEngine;

namespace EVDANO.Renrelia
{
	public class RENRELIAAndroidManager
	{	
		private const string AndroidRENRELIAClassName = "com.drametor.renrelia.unityPlugin.RENRELIAUnityPluginActivity";
		
		private static AndroidJavaClass androidClass = new AndroidJavaClass(AndroidRENRELIAClassName);

        public static void CallStatic(string methodName, params object[] args)
        {
            androidClass.CallStatic(methodName, args);
        }

        public static T CallStatic<T>(string methodName, params object[] args)
        {
            return androidClass.CallStatic<T>(methodName, args);
        }
    }
}
