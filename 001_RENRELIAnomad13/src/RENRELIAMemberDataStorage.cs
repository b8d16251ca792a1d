/*
 * Loads, saves and removes string key/value data for a member, with one more load method that
 * targets another member by number. Each operation turns its List or Dictionary into plain string
 * arrays, registers its callback with RENRELIACallbackHandler, and passes the callback number
 * along. Both load methods share RENRELIALoadMemberDataCB, so one handler can serve either of
 * them.
 */
using System.Collections.Generic;

using EVDANO.Renrelia;

public class RENRELIAMemberDataStorage
{
	public interface RENRELIALoadMemberDataCB
	{
		void OnMemberDataLoad(Dictionary<string, string> dataDic, RENRELIAResult result);
	}

	public static void LoadMemberData(List<string> keyList, RENRELIALoadMemberDataCB callback)
	{
		RENRELIALog.Debug("Load member data");
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		// Keys keep list order; an empty list sends a zero-length array, and duplicate keys are
		// sent twice.
		string[] keys = new string[keyList.Count];
		int index = 0;
		foreach (string key in keyList)
		{
			keys[index] = key;
			index++;
		}

		renrelia_memberDataStorage_loadMemberData(keys, callbackNum);
	}



	public interface RENRELIASaveMemberDataCB
	{
		void OnMemberDataSave(RENRELIAResult result);
	}

	/// <summary>
	/// The dictionary is split into two parallel arrays filled in one loop, so keys[i] always pairs
	/// with values[i] even though dictionary order is not defined. For {a:1, b:2} the arrays are
	/// [a,b] and [1,2], or [b,a] and [2,1], never mixed. An empty dictionary sends two zero-length
	/// arrays.
	/// </summary>
	public static void SaveMemberData(Dictionary<string, string> dataDic, RENRELIASaveMemberDataCB callback)
	{
		RENRELIALog.Debug("Save member data");
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		string[] keys = new string[dataDic.Count];
		string[] values = new string[dataDic.Count];
		int index = 0;
		foreach (KeyValuePair<string, string> pair in dataDic)
		{
			keys[index] = pair.Key;
			values[index] = pair.Value;
			index++;
		}

		renrelia_memberDataStorage_saveMemberData(keys, values, callbackNum);
	}



	public interface RENRELIARemoveMemberDataCB
	{
		void OnMemberDataRemove(RENRELIAResult result);
	}

	public static void RemoveMemberData(List<string> keyList, RENRELIARemoveMemberDataCB callback)
	{
		RENRELIALog.Debug("Remove member data");
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		// Same copy as in LoadMemberData: list order is kept, and an empty list gives an empty
		// array.
		string[] keys = new string[keyList.Count];
		int index = 0;
		foreach (string key in keyList)
		{
			keys[index] = key;
			index++;
		}

		renrelia_memberDataStorage_removeMemberData(keys, callbackNum);
	}




	/// <summary>
	/// Differs from LoadMemberData only in the memberNo sent before the keys; results come through
	/// the same callback type.
	/// </summary>
	public static void LoadMemberDataFromMemberNo(long memberNo, List<string> keyList, RENRELIALoadMemberDataCB callback)
	{
		RENRELIALog.Debug(string.Format("Load member data. Member no : {0}", memberNo));
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		string[] keys = new string[keyList.Count];
		int index = 0;
		foreach (string key in keyList)
		{
			keys[index] = key;
			index++;
		}

		renrelia_memberDataStorage_loadMemberDataFromMemberNo(memberNo, keys, callbackNum);
	}




	public static void renrelia_memberDataStorage_loadMemberData(string[] keys, int handlerNum)
		{ RENRELIAAndroidManager.CallStatic("renrelia_memberDataStorage_loadMemberData", keys, handlerNum);	}

	/// <summary>
	/// keys and values travel as separate arrays whose positions correspond, as built in
	/// SaveMemberData.
	/// </summary>
	public static void renrelia_memberDataStorage_saveMemberData(string[] keys, string[] values, int handlerNum)
		{ RENRELIAAndroidManager.CallStatic("renrelia_memberDataStorage_saveMemberData", keys, values, handlerNum);	}

	public static void renrelia_memberDataStorage_removeMemberData(string[] keys, int handlerNum)
		{ RENRELIAAndroidManager.CallStatic("renrelia_memberDataStorage_removeMemberData", keys, handlerNum);	}

	public static void renrelia_memberDataStorage_loadMemberDataFromMemberNo(long memberNo, string[] keys, int handlerNum)
		{ RENRELIAAndroidManager.CallStatic("renrelia_memberDataStorage_loadMemberDataFromMemberNo", memberNo, keys, handlerNum); }
}
