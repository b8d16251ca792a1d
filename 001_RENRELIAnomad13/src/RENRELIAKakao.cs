/*
 * Looks up identifiers in both directions. QueryRENRELIAMemberNos sends string IDs, and its
 * callback receives a string-to-long dictionary; QueryKakaoIds sends member numbers, and its
 * callback receives the reverse long-to-string dictionary. Each method registers its callback,
 * copies its list into an array, and passes that array with the callback number to its bridge
 * method.
 */
using System.Collections.Generic;

using EVDANO.Renrelia;

public class RENRELIAKakao
{
	public interface RENRELIAQueryRENRELIAMemberNosCB
	{
		void onRENRELIAMemberNosReceive(Dictionary<string, long> memberNoDic, RENRELIAResult result);
	}

	public static void QueryRENRELIAMemberNos(List<string> kakaoIds, RENRELIAQueryRENRELIAMemberNosCB callback)
	{
		RENRELIALog.Debug("Query RENRELIA member no");
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		// Copied in list order, with duplicates kept as they are; an empty list sends a
		// zero-length array.
		string[] kakaoIdList = new string[kakaoIds.Count];
		int index = 0;
		foreach (string kakaoId in kakaoIds)
		{
			kakaoIdList[index] = kakaoId;
			index++;
		}

		renrelia_kakao_queryRENRELIAMemberNos(kakaoIdList, callbackNum);
	}



	public interface RENRELIAQueryKakaoIDsCB
	{
		void OnKakaoIDsReceive(Dictionary<long, string> kakaoIdDic, RENRELIAResult result);
	}

	public static void QueryKakaoIds(List<long> memberNos, RENRELIAQueryKakaoIDsCB callback)
	{
		RENRELIALog.Debug("Query Kakao ID");
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		// Same copy for the numbers: for the list [5, 7] the array is {5, 7}.
		long[] memberNoList = new long[memberNos.Count];
		int index = 0;
		foreach (long memberNo in memberNos)
		{
			memberNoList[index] = memberNo;
			index++;
		}

		renrelia_kakao_queryKakaoIds(memberNoList, callbackNum);
	}



	public static void renrelia_kakao_queryRENRELIAMemberNos(string[] kakaoIds, int handlerNum)
		{ RENRELIAAndroidManager.CallStatic("renrelia_kakao_queryRENRELIAMemberNos", kakaoIds, handlerNum); }

	public static void renrelia_kakao_queryKakaoIds(long[] memberNos, int handlerNum)
		{ RENRELIAAndroidManager.CallStatic("renrelia_kakao_queryKakaoIds", memberNos, handlerNum); }
}
