/*
 * Converts between Band ID strings and member numbers in both directions. Each request copies its
 * List into an array, registers the callback with RENRELIACallbackHandler, and hands the array
 * plus the handler number to RENRELIAAndroidManager.CallStatic. Nothing is returned; each callback
 * receives a dictionary keyed by the type of the input.
 */
using UnityEngine;
using System.Collections.Generic;
using EVDANO.Renrelia;

public class RENRELIABand {
	
#region file_private_constructors
	public RENRELIABand() {
	}
#endregion

#region interface_methods
	public interface RENRELIABandQueryBandIDsCB {
		/// <summary>
		/// Keyed by member number with Band ID strings as values, the reverse of
		/// RENRELIABandQueryRENRELIAMemberNosCB.
		/// </summary>
		void OnBandIDsReceive (Dictionary<long, string> bandIdDic, RENRELIAResult result);
	}

	public interface RENRELIABandQueryRENRELIAMemberNosCB {
		void OnRENRELIAMemberNosReceive (Dictionary<string, long> memberNoDic, RENRELIAResult result);
	}

	// RENRELIA server requests the member no to account server.
	public static void QueryRENRELIAMemberNos(List<string> bandIds, RENRELIABandQueryRENRELIAMemberNosCB callback) {
		RENRELIALog.Debug("Query RENRELIA member no");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// bandIds must not be null, since its Count sizes the string[]; null entries inside the
		// list are copied as they are.
		string[] _bandIds = new string[bandIds.Count];
		int i = 0;
		
		foreach (string value in bandIds) {
			_bandIds[i] = value;
			i = i + 1;
		}
		
		// The string[] is sent as one element of the object array, after the handler number has
		// been obtained.
		renrelia_band_queryRENRELIAMemberNos(_bandIds, handlerNum);
	}
	
	// RENRELIA server requests the Band ID to account server.
	public static void QueryBandIds(List<long> memberNos, RENRELIABandQueryBandIDsCB callback) {
		RENRELIALog.Debug("Query Band ID");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		// Same copy as QueryRENRELIAMemberNos but with long values; the answer is keyed by member
		// number.
		renrelia_band_queryBandIds(_memberNos, handlerNum);
	}
#endregion

#region dll_import

	public static void renrelia_band_queryRENRELIAMemberNos(string[] bandIds, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_band_queryRENRELIAMemberNos", new object[] { bandIds, handlerNum });
	}

	public static void renrelia_band_queryBandIds(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_band_queryBandIds", new object[] { memberNos, handlerNum });
	}
#endregion
}
