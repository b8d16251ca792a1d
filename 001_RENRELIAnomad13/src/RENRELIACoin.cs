using System;
using System.Collections.Generic;

using EVDANO.Renrelia;

#if UNITY_IPHONE
#endif

public class RENRELIAUseCoinHistoryData
{
	public string chnl = null;
	public long memberNo = 0;
	public string coinType = null;
	public string stDt = null;
	public string edDt = null;
	public int pageNo = 0;
	public int pageSize = 0;
	public string itemId = null;
	public string reserved = null;

	public RENRELIAUseCoinHistoryData()
	{
	}

	public string GetFormatedString ()
	{
		string message = string.Empty;

		Util.StringBuilder.AddStringValue(ref message, chnl);
		Util.StringBuilder.AddLongValue(ref message, memberNo);
		Util.StringBuilder.AddStringValue(ref message, coinType);
		Util.StringBuilder.AddStringValue(ref message, stDt);
		Util.StringBuilder.AddStringValue(ref message, edDt);
		Util.StringBuilder.AddIntValue(ref message, pageNo);
		Util.StringBuilder.AddIntValue(ref message, pageSize);
		Util.StringBuilder.AddStringValue(ref message, itemId);
		Util.StringBuilder.AddStringValue(ref message, reserved);

		return message;
	}
	
	public override string ToString ()
	{
		string ret = string.Empty;
		
		ret = ret + "Channel : " + chnl + " , ";
		ret = ret + "MemberNo : " + memberNo + " , ";
		ret = ret + "CoinType : " + coinType + " , ";
		ret = ret + "StartDate : " + stDt + " , ";
		ret = ret + "EndDate : " + edDt + " , ";
		ret = ret + "PageNo : " + pageNo + " , ";
		ret = ret + "PageSize : " + pageSize + " , ";
		ret = ret + "ItemId : " + itemId + " , ";
		ret = ret + "Reserved : " + reserved;
		
		return ret;
	}
}

public class RENRELIACoinJp : System.IDisposable
{
	private int coinNum;
	
	public RENRELIACoinJp (int coinNum)
	{
		this.coinNum = coinNum;
	}
	
	public void Dispose()
	{
		RENRELIAUnityPluginController.renrelia_global_releaseObject(coinNum);
	}
	
	public override string ToString ()
	{
		return Util.GetSystemString(renrelia_coin_jp_toString (this.coinNum));
	}
	
	public interface RENRELIAQueryCoinBalanceCB
	{
		void onQueryCoinBalance (long chrg1Bal, long chrg2Bal, long chrg3Bal, long chrg4Bal, long totalBal, string reserved,
                                 RENRELIAResult result);
	}
	
	public static void QueryCoinBalance (string channel, long memberNo, string coinType, string reserved,
	                                     RENRELIAQueryCoinBalanceCB callback)
	{
		RENRELIALog.Debug (string.Format ("Query coin balance. Channel : {0}, Member no : {1}, Coin type : {2}", channel, memberNo, coinType));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback (callback);
		renrelia_coin_jp_queryCoinBalance (channel, memberNo, coinType, reserved, handlerNum);
	}
	
	public interface RENRELIACoinCB
	{
		void onCoin (RENRELIACoinData returnData, RENRELIAResult result);
	}
	
	public static void RequestChargeCoin (RENRELIAChargeCoinData renreliaChargeCoinData, RENRELIACoinCB callback)
	{
		RENRELIALog.Debug (string.Format ("Request charge coin. RENRELIAChargeCoinData : {0}", renreliaChargeCoinData.ToString ()));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback (callback);
		renrelia_coin_jp_requestChargeCoin (renreliaChargeCoinData.GetFormatedString (), handlerNum);
	}
	
	public static void RequestUseCoin (RENRELIAUseCoinData renreliaUseCoinData, RENRELIACoinCB callback)
	{
		RENRELIALog.Debug (string.Format ("Request use coin. RENRELIAUseCoinData : {0}", renreliaUseCoinData.ToString ()));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback (callback);
		renrelia_coin_jp_requestUseCoin (renreliaUseCoinData.GetFormatedString (), handlerNum);
	}
	
	public interface RENRELIAQueryChargeCoinHistoryCB
	{
		void onQueryChargeCoinHistory (List<RENRELIAChargeCoinHistory> chargeCoinHistoryList, string reserved, RENRELIAResult result);
	}
	
	public static void QueryChargeCoinHistory (bool shortTerm, RENRELIAChargeCoinHistoryData renreliaChargeCoinHistoryData,
	                                           RENRELIAQueryChargeCoinHistoryCB callback)
	{
		RENRELIALog.Debug (string.Format ("Query charge coin history. ShortTerm : {0}, RENRELIAChargeCoinHistoryData : {1}", shortTerm,
		                             renreliaChargeCoinHistoryData.ToString ()));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback (callback);
		renrelia_coin_jp_queryChargeCoinHistory (shortTerm, renreliaChargeCoinHistoryData.GetFormatedString (), handlerNum);
	}
	
	public interface RENRELIAQueryUseCoinHistoryCB
	{
		void onQueryUseCoinHistory (List<RENRELIAUseCoinHistory> useCoinHistoryList, string reserved, RENRELIAResult result);
	}
	
	public static void QueryUseCoinHistory (RENRELIAUseCoinHistoryData renreliaUseCoinHistoryData, RENRELIAQueryUseCoinHistoryCB callback)
	{
		RENRELIALog.Debug (string.Format ("Query use coin history. RENRELIAUseCoinHistoryData : {0}", renreliaUseCoinHistoryData.ToString ()));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback (callback);
		renrelia_coin_jp_queryUseCoinHistory (renreliaUseCoinHistoryData.GetFormatedString (), handlerNum);
	}

	public static string renrelia_coin_jp_toString (int coinNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_coin_jp_toString", coinNum);
	}

	public static void renrelia_coin_jp_queryCoinBalance (string chnl, long memberNo, string coinType, string reserved,
	                                                 int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_coin_jp_queryCoinBalance", chnl, memberNo, coinType, reserved, handlerNum);
	}
	
	public static void renrelia_coin_jp_requestChargeCoin (string renreliaChargeCoinData, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_coin_jp_requestChargeCoin", renreliaChargeCoinData, handlerNum);
	}
	
	public static void renrelia_coin_jp_requestUseCoin (string renreliaUseCoinData, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_coin_jp_requestUseCoin", renreliaUseCoinData, handlerNum);
	}
	
	public static void renrelia_coin_jp_queryChargeCoinHistory (bool shortTerm, string renreliaChargeCoinHistoryData, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_coin_jp_queryChargeCoinHistory", shortTerm, renreliaChargeCoinHistoryData, handlerNum);
	}
	
	public static void renrelia_coin_jp_queryUseCoinHistory (string renreliaUseCoinHistoryData, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_coin_jp_queryUseCoinHistory", renreliaUseCoinHistoryData, handlerNum);
	}
}
