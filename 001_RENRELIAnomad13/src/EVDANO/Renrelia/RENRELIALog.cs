/*
 * Formats log lines and writes them to the Unity console, also sending each line to the browser
 * console when running in the web player. The shared static LogLevel acts as a threshold: Debug
 * writes only at DEBUG, Info at DEBUG or INFO, and Warn at DEBUG, INFO or WARN. Error writes at
 * every level. ComponentName is read again on every call.
 */
using System.Timers;
using UnityEngine;

namespace EVDANO.Renrelia {
	public class RENRELIALog {
		public static LogLevelType LogLevel {
			get;
			set;
		}

		public static string ComponentName { get; set; }

		static void JavascriptLog (string msg)
		{
			// Application.ExternalCall invokes the named JavaScript function in the page hosting
			// the web player, here console.log with the finished line.
			Application.ExternalCall ("console.log", msg);
		}

		static string MakeLogString(string message, object classObj, string methodName)
		{
			// Starts as null so that each part can be appended; concatenating null with a string
			// yields that string, so with no component, class or method the result is just
			// message.
			string logStr = null;
			if(!string.IsNullOrEmpty(ComponentName)) {
				logStr = string.Format("[{0}]", ComponentName);
			}
			if(classObj != null) {
				logStr += string.Format("[{0}", classObj.GetType().Name);
				if (string.IsNullOrEmpty (methodName)) {
					logStr += "] ";
				} else {
					logStr += string.Format("::{0}] ", methodName);
				}
			} else if (!string.IsNullOrEmpty (methodName)) {
				logStr += string.Format("[::{0}] ", methodName);
			}
			// Example: ComponentName "Net", a Foo instance, method "Send" and message "ok" give
			// "[Net][Foo::Send] ok"; with only ComponentName set the result is "[Net]ok", because
			// no space follows that bracket.
			logStr += message;
			return logStr;
		}
		
		public static void Debug(string message, object classObj = null, string methodName = null)
		{
			if (LogLevel == LogLevelType.DEBUG) {
				string logStr = MakeLogString(message, classObj, methodName);
				UnityEngine.Debug.Log(logStr);
				
				if (Application.isWebPlayer) {
					JavascriptLog(logStr);
				}
			}
		}
		
		public static void Info(string message, object classObj = null, string methodName = null)
		{
			if ((LogLevel == LogLevelType.DEBUG) || (LogLevel == LogLevelType.INFO)) {
				string logStr = MakeLogString(message, classObj, methodName);
				UnityEngine.Debug.Log(logStr);
				
				if (Application.isWebPlayer) {
					JavascriptLog(logStr);
				}
			}
		}
		
		public static void Warn(string message, object classObj = null, string methodName = null)
		{
			if ((LogLevel == LogLevelType.DEBUG) || (LogLevel == LogLevelType.INFO) || (LogLevel == LogLevelType.WARN)) {
				string logStr = MakeLogString(message, classObj, methodName);
				UnityEngine.Debug.LogWarning(logStr);
				
				if (Application.isWebPlayer) {
					JavascriptLog(logStr);
				}
			}
		}
		
		public static void Error(string message, object classObj = null, string methodName = null)
		{
			string logStr = MakeLogString(message, classObj, methodName);
			UnityEngine.Debug.LogError(logStr);
		
			if (Application.isWebPlayer) {
				JavascriptLog(logStr);
			}
		}
	}
}
