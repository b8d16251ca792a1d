/*
 * Wraps an integer handle to one coin-use history record held by the Android plugin and exposes
 * its fields through getters, one native call per read. Each getter calls a static wrapper that
 * forwards the handle and a method name to RENRELIAAndroidManager.CallStatic, typed as string,
 * long or int. String results also pass through Util.GetSystemString, which returns them
 * unchanged. Dispose releases the handle through
 * RENRELIAUnityPluginController.renrelia_global_releaseObject, and the class keeps no other state.
 */
using UnityEngine;
using System;
using EVDANO.Renrelia;

/// <summary>
/// Instances are built from a number supplied by the caller. The class has no finalizer, so the
/// handle is released only through Dispose.
/// </summary>
public class RENRELIAUseCoinHistory : IDisposable
{
  /**  コイン使用履歴の参照番号 */
  private int useCoinHistoryNum;

  /** コイン使用履歴クラスのインスタンスを生成する */
  public RENRELIAUseCoinHistory (int useCoinHistoryNum)
  {
    // The number is stored as given, with no check, so zero or a negative value is passed
    // unchanged to every native call.
    this.useCoinHistoryNum = useCoinHistoryNum;
  }

  /** リソースを開放する */
  public void Dispose ()
  {
    // Nothing resets useCoinHistoryNum after the release, so calling a getter or Dispose again
    // sends the same number once more.
    RENRELIAUnityPluginController.renrelia_global_releaseObject (useCoinHistoryNum);
  }

  /** オブジェクトの内容を文字列化する */
  public override string ToString ()
  {
    // Because GetSystemString returns its argument unchanged, a null from the native call comes
    // back here as null.
    return Util.GetSystemString (renrelia_coinUseHistory_toString (useCoinHistoryNum));
  }

  /** 결제Id  */ 
  public string GetPaySeq ()
  {
    return Util.GetSystemString (renrelia_coinUseHistory_getPaySeq (useCoinHistoryNum));
  }
	
  /** 거래타입 */
  public string GetTrType ()
  {
    return Util.GetSystemString (renrelia_coinUseHistory_getTrType (useCoinHistoryNum));
  }
	
  /** 결제금액        */
  public long GetPayAmt ()
  {
    // Amounts and balances arrive as long from CallStatic<long>, with no conversion or scaling on
    // this side.
    return renrelia_coinUseHistory_getPayAmt (useCoinHistoryNum);
	}

  /** 결제후코인잔액1 */
  public long GetCoinBal ()
  {
    return renrelia_coinUseHistory_getCoinBal (useCoinHistoryNum);
  }

  /** 결제후충전금잔액1 */
  public long GetChrg1Bal ()
  {
    // The four charge-balance getters differ only in the native method name that each one calls.
    return renrelia_coinUseHistory_getChrg1Bal (useCoinHistoryNum);
  }

  /** 결제후충전금잔액2 */
  public long GetChrg2Bal ()
  {
    return renrelia_coinUseHistory_getChrg2Bal (useCoinHistoryNum);
  }

  /** 결제후충전금잔액3 */
  public long GetChrg3Bal ()
  {
    return renrelia_coinUseHistory_getChrg3Bal (useCoinHistoryNum);
  }

  /** 결제후충전금잔액4 */
  public long GetChrg4Bal ()
  {
    return renrelia_coinUseHistory_getChrg4Bal (useCoinHistoryNum);
  }
	
  /** PG사 코드 */    
  public string GetPgId ()
  {
    return Util.GetSystemString (renrelia_coinUseHistory_getPgId (useCoinHistoryNum));
  }

  /** 거래처ID        */
  public string GetCpId ()
  {
    return Util.GetSystemString (renrelia_coinUseHistory_getCpId (useCoinHistoryNum));
  }

  /** 거래Memo         */
  public string GetMemo ()
  {
    return Util.GetSystemString (renrelia_coinUseHistory_getMemo (useCoinHistoryNum));
  }

  /** 거래관리 ID     */
  public string GetMgrId ()
  {
    return Util.GetSystemString (renrelia_coinUseHistory_getMgrId (useCoinHistoryNum));
  }
  
  /** 거래대상 ID     */
  public string GetItemId ()
  {
    return Util.GetSystemString (renrelia_coinUseHistory_getItemId (useCoinHistoryNum));
  }
  
  /** 거래관제목        */
  public string GetTitle ()
  {
    return Util.GetSystemString (renrelia_coinUseHistory_getTitle (useCoinHistoryNum));
  }

  /** 결제일자        */
  public string GetPayDate ()
  {
    return Util.GetSystemString (renrelia_coinUseHistory_getPayDate (useCoinHistoryNum));
  }
  
  /** 결제취소여부  */
  public string GetCancelFg ()
  {
    // The cancel flag is returned as a string, not a bool, so callers compare its text themselves.
    return Util.GetSystemString (renrelia_coinUseHistory_getCancelFg (useCoinHistoryNum));
  }

  /** 환불요청 Key */
  public string GetReqDocno ()
  {
    return Util.GetSystemString (renrelia_coinUseHistory_getReqDocno (useCoinHistoryNum));
  }

  /** 조회Row수       */
  public int GetRowCnt ()
  {
    // The two counts are int, unlike the long amounts above, and both are read from the same
    // record handle.
    return renrelia_coinUseHistory_getRowCnt (useCoinHistoryNum);
  }
	
  /** 전체Row수       */
  public int GetTotalCnt ()
  {
    return renrelia_coinUseHistory_getTotalCnt (useCoinHistoryNum);
  }

  /// <summary>
  /// Reads the reserved field the same way as the other string getters do.
  /// </summary>
  public string GetReserved ()
  {
    return Util.GetSystemString (renrelia_coinUseHistory_getReserved (useCoinHistoryNum));
  }

  //------------------------------ Android Native Function ----------------------------
  public static string renrelia_coinUseHistory_toString (int coinUseHistoryNum)
  {
    // The string in each wrapper must match a native static method of that name, and the type
    // argument must match its return type. The parameter name differs from the field, but it
    // carries the same handle.
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_toString", coinUseHistoryNum);
  }
  
  public static string renrelia_coinUseHistory_getPaySeq (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getPaySeq", coinUseHistoryNum);
  }
  public static string renrelia_coinUseHistory_getTrType (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getTrType", coinUseHistoryNum);
  }
  public static long renrelia_coinUseHistory_getPayAmt (int coinUseHistoryNum)
  {
    // The type argument long here decides the type that CallStatic returns to GetPayAmt.
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinUseHistory_getPayAmt", coinUseHistoryNum);
  }
  public static long renrelia_coinUseHistory_getCoinBal (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinUseHistory_getCoinBal", coinUseHistoryNum);
  }
  public static long renrelia_coinUseHistory_getChrg1Bal (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinUseHistory_getChrg1Bal", coinUseHistoryNum);
  }
  public static long renrelia_coinUseHistory_getChrg2Bal (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinUseHistory_getChrg2Bal", coinUseHistoryNum);
  }
  public static long renrelia_coinUseHistory_getChrg3Bal (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinUseHistory_getChrg3Bal", coinUseHistoryNum);
  }
  public static long renrelia_coinUseHistory_getChrg4Bal (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinUseHistory_getChrg4Bal", coinUseHistoryNum);
  }
  public static string renrelia_coinUseHistory_getPgId (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getPgId", coinUseHistoryNum);
  }
  public static string renrelia_coinUseHistory_getCpId (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getCpId", coinUseHistoryNum);
  }
  public static string renrelia_coinUseHistory_getMemo (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getMemo", coinUseHistoryNum);
  }
  public static string renrelia_coinUseHistory_getMgrId (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getMgrId", coinUseHistoryNum);
  }
  public static string renrelia_coinUseHistory_getItemId (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getItemId", coinUseHistoryNum);
  }
  public static string renrelia_coinUseHistory_getTitle (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getTitle", coinUseHistoryNum);
  }
  public static string renrelia_coinUseHistory_getPayDate (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getPayDate", coinUseHistoryNum);
  }
  public static string renrelia_coinUseHistory_getCancelFg (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getCancelFg", coinUseHistoryNum);
  }
  public static string renrelia_coinUseHistory_getReqDocno (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getReqDocno", coinUseHistoryNum);
  }
  public static int renrelia_coinUseHistory_getRowCnt (int coinUseHistoryNum)
  {
    // Uses int here and in getTotalCnt, matching the return types of GetRowCnt and GetTotalCnt.
    return RENRELIAAndroidManager.CallStatic<int> ("renrelia_coinUseHistory_getRowCnt", coinUseHistoryNum);
  }
  public static int renrelia_coinUseHistory_getTotalCnt (int coinUseHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<int> ("renrelia_coinUseHistory_getTotalCnt", coinUseHistoryNum);
  }
  public static string renrelia_coinUseHistory_getReserved (int coinUseHistoryNum)
  {
    // Like the other wrappers, this one is public and static, so code can call it with any number
    // without creating an instance.
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinUseHistory_getReserved", coinUseHistoryNum);
  }
}
