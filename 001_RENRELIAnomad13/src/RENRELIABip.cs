/*
 * Reports game statistics and logs to an Android plugin. Each public method writes a debug line
 * and then calls a static renrelia_bip_ wrapper, which forwards to
 * RENRELIAAndroidManager.CallStatic under the matching Java method name. Meta info, inflow step
 * and connected info register a callback first and pass its number along. The Nelo methods take no
 * callback and send the log level as an int.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EVDANO.Renrelia; 

public class RENRELIABip
{
	/// <summary>
	/// Sent as the member's position. Inserting a member before WARN would shift it from 2 to 3 and
	/// change what Android receives.
	/// </summary>
	public enum RENRELIANeloLogLevel
	{
		RENRELIA_NELOLOGLEVEL_DEBUG,
		RENRELIA_NELOLOGLEVEL_INFO,
		RENRELIA_NELOLOGLEVEL_WARN,
		RENRELIA_NELOLOGLEVEL_ERROR,
		RENRELIA_NELOLOGLEVEL_FATAL
	}

    /// <summary>
    /// Results arrive asynchronously through RENRELIACallbackHandler, not as a return value of the
    /// report call.
    /// </summary>
    public interface RENRELIAReportGameMetaInfoCB
    {
        void OnGameMetaInfoReport(RENRELIAResult result);
    };

    public interface RENRELIAReportInflowStepCB
    {
        void OnInflowStepReport(RENRELIAResult result);
    };

    public interface RENRELIAReportConnectedInfoCB
    {
        void OnConnectedInfoReport(RENRELIAResult result);
    };

    /******************************************************
  *
  * 공통
  *
  *****************************************************/ 

	public static void ReportGameMetaInfo (string type, Dictionary<string, string> data, RENRELIAReportGameMetaInfoCB callback)
    {
		RENRELIALog.Debug (string.Format ("Report game meta info. Type : {0}", type));

        int callbackNum = RENRELIACallbackHandler.RegisterCallback (callback);

		// The dictionary becomes two parallel arrays, where keys[i] pairs with values[i]. For
		// example, {a:1, b:2} sends keys [a,b] and values [1,2] in enumeration order. A null data
		// throws here, after the callback has already been registered.
		string[] keys = new string[data.Count];
		string[] values = new string[data.Count];

		// Index shared by both arrays; it ends equal to data.Count.
		int keyCount = 0;
		foreach (KeyValuePair<string, string> item in data) {
			keys[keyCount] = item.Key;
			values[keyCount] = item.Value;
			keyCount++;
		}

        renrelia_bip_reportGameMetaInfo(type, keys, values, callbackNum);
    }

	/******************************************************
	 *
	 * 유입경로
	 *
	 *****************************************************/


	public static void ReportInflowStep (int step, RENRELIAReportInflowStepCB callback)
    {
        RENRELIALog.Debug (string.Format ("Report inflow step. Step : {0}", step));

        // The step value is forwarded unchanged, with no range check.
        int callbackNum = RENRELIACallbackHandler.RegisterCallback (callback);

        renrelia_bip_reportInflowStep (step, callbackNum);
    }

	/******************************************************
	 *
	 * 이펙티브 기기 수
	 *
	 *****************************************************/
    

    public static void ReportConnectedInfo (RENRELIAReportConnectedInfoCB callback)
    {
        RENRELIALog.Debug ("Report connected info");

        // The result arrives only through OnConnectedInfoReport.
        int callbackNum = RENRELIACallbackHandler.RegisterCallback (callback);
        
        renrelia_bip_reportConnectedInfo(callbackNum);
    }

	/******************************************************
	 *
	 * Nelo
	 *
	 *****************************************************/	

    public static void ReportNeloStabilityIndex (RENRELIANeloLogLevel neloLogLevel, string stabilityCode, string errorCode) 
    {
		RENRELIALog.Debug ("Report Nelo stability index");

        // The enum is passed as its int position, e.g. RENRELIA_NELOLOGLEVEL_WARN goes as 2.
        renrelia_bip_reportNeloStabilityIndex((int)neloLogLevel, stabilityCode, errorCode);
    }

    /// <summary>
    /// The two-argument overload calls a different Java method, renrelia_bip_reportNeloLogMessage,
    /// than the five-argument one.
    /// </summary>
    public static void ReportNeloLog (RENRELIANeloLogLevel neloLogLevel, string message) 
    {
        RENRELIALog.Debug ("Report Nelo log");

        renrelia_bip_reportNeloLogMessage((int)neloLogLevel, message);
    }

    public static void ReportNeloLog (RENRELIANeloLogLevel neloLogLevel, string stabilityCode, string message, string errorCode, string location) 
    {
        RENRELIALog.Debug ("Report Nelo log");

        renrelia_bip_reportNeloLog((int)neloLogLevel, stabilityCode, message, errorCode, location);
    }

    /// <summary>
    /// The arrays are passed as separate arguments, so the Android side must read them by matching
    /// index.
    /// </summary>
    public static void renrelia_bip_reportGameMetaInfo (string type, string[] keys, string[] values, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_bip_reportGameMetaInfo", type, keys, values , handlerNum);
    }

    public static void renrelia_bip_reportInflowStep (int step, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_bip_reportInflowStep", step, handlerNum);
    }

    public static void renrelia_bip_reportConnectedInfo (int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_bip_reportConnectedInfo", handlerNum);
    }

    public static void renrelia_bip_reportNeloStabilityIndex (int neloLogLevel, string stabilityCode, string errorCode) {
		RENRELIAAndroidManager.CallStatic ("renrelia_bip_reportNeloStabilityIndex", neloLogLevel, stabilityCode, errorCode);
    }

    public static void renrelia_bip_reportNeloLogMessage (int neloLogLevel, string message) {
		RENRELIAAndroidManager.CallStatic ("renrelia_bip_reportNeloLogMessage", neloLogLevel, message);
    }

    public static void renrelia_bip_reportNeloLog (int neloLogLevel, string stabilityCode, string message, string errorCode, string location) {
		RENRELIAAndroidManager.CallStatic ("renrelia_bip_reportNeloLog", neloLogLevel, stabilityCode, message, errorCode, location);
    }
}
