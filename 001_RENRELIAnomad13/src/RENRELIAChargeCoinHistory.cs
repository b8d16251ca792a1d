/*
 * Reads the fields of one record held on the native Android side. The constructor keeps only the
 * record's number, and each instance getter passes that number to the matching public static
 * method. That method calls RENRELIAAndroidManager.CallStatic with a name string equal to its own
 * name and the number as its only argument. No value is cached, so every read is a fresh bridge
 * call. Dispose hands the number to the plugin controller's global release, and nothing calls it
 * automatically.
 */
using EVDANO.Renrelia;

/// <summary>
/// Wraps one native coin charge history record, referenced by number: the twin of RENRELIAUseCoinHistory.
/// </summary>
public class RENRELIAChargeCoinHistory
{
  /// <summary>
  /// The native record's number is the only state the object holds. It is set once in the
  /// constructor and passed unchanged to every getter and to Dispose.
  /// </summary>
  private int chargeCoinHistoryNum;

  /// <summary>
  /// The constructor only stores the number: it makes no native call and does no check. Nothing
  /// here catches a wrong number.
  /// </summary>
  public RENRELIAChargeCoinHistory (int chargeCoinHistoryNum)
  {
    this.chargeCoinHistoryNum = chargeCoinHistoryNum;
  }

  /// <summary>
  /// Releases the native record; read every field first.
  /// </summary>
  public void Dispose ()
  {
    // The class implements no IDisposable, so a using block cannot call this and no finalizer
    // does; the owner has to call it. The class keeps no released flag, so later getters still
    // pass the same number to the native side.
    RENRELIAUnityPluginController.renrelia_global_releaseObject (chargeCoinHistoryNum);
  }

  /// <summary>
  /// Each instance getter is a one-line forward of the stored number to the static method of the
  /// same name. The instance layer adds no check, caching or conversion.
  /// </summary>
  public string GetPkgSeq ()
  {
    return renrelia_coinChargeHistory_getPkgSeq (chargeCoinHistoryNum);
  }

  public string GetPaySeq ()
  {
    return renrelia_coinChargeHistory_getPaySeq (chargeCoinHistoryNum);
  }

  public string GetTrType ()
  {
    return renrelia_coinChargeHistory_getTrType (chargeCoinHistoryNum);
  }

  /// <summary>
  /// Money and balance fields come back as long, set by the type argument of CallStatic in the
  /// static method. Changing a getter's return type means changing that type argument with it.
  /// </summary>
  public long GetPayAmt ()
  {
    return renrelia_coinChargeHistory_getPayAmt (chargeCoinHistoryNum);
  }

  public long GetCoinBal ()
  {
    return renrelia_coinChargeHistory_getCoinBal (chargeCoinHistoryNum);
  }

  /// <summary>
  /// The four numbered balances here, and the four numbered amounts from GetChrg1Amt on, follow one
  /// pattern. They differ only in the digit in the getter, static method and native name.
  /// </summary>
  public long GetChrg1Bal ()
  {
    return renrelia_coinChargeHistory_getChrg1Bal (chargeCoinHistoryNum);
  }

  public long GetChrg2Bal ()
  {
    return renrelia_coinChargeHistory_getChrg2Bal (chargeCoinHistoryNum);
  }

  public long GetChrg3Bal ()
  {
    return renrelia_coinChargeHistory_getChrg3Bal (chargeCoinHistoryNum);
  }

  public long GetChrg4Bal ()
  {
    return renrelia_coinChargeHistory_getChrg4Bal (chargeCoinHistoryNum);
  }

  public long GetChrg1Amt ()
  {
    return renrelia_coinChargeHistory_getChrg1Amt (chargeCoinHistoryNum);
  }

  public long GetChrg2Amt ()
  {
    return renrelia_coinChargeHistory_getChrg2Amt (chargeCoinHistoryNum);
  }

  public long GetChrg3Amt ()
  {
    return renrelia_coinChargeHistory_getChrg3Amt (chargeCoinHistoryNum);
  }

  public long GetChrg4Amt ()
  {
    return renrelia_coinChargeHistory_getChrg4Amt (chargeCoinHistoryNum);
  }

  public string GetPgId ()
  {
    return renrelia_coinChargeHistory_getPgId (chargeCoinHistoryNum);
  }

  public string GetCpId ()
  {
    return renrelia_coinChargeHistory_getCpId (chargeCoinHistoryNum);
  }

  public string GetMemo ()
  {
    return renrelia_coinChargeHistory_getMemo (chargeCoinHistoryNum);
  }

  public string GetMgrId ()
  {
    return renrelia_coinChargeHistory_getMgrId (chargeCoinHistoryNum);
  }

  public string GetItemId ()
  {
    return renrelia_coinChargeHistory_getItemId (chargeCoinHistoryNum);
  }

  public string GetTitle ()
  {
    return renrelia_coinChargeHistory_getTitle (chargeCoinHistoryNum);
  }

  /// <summary>
  /// Dates come back as whatever string the native side returns. No parsing or format check happens
  /// here, so callers convert them themselves.
  /// </summary>
  public string GetPayDate ()
  {
    return renrelia_coinChargeHistory_getPayDate (chargeCoinHistoryNum);
  }

  public string GetCancelFg ()
  {
    return renrelia_coinChargeHistory_getCancelFg (chargeCoinHistoryNum);
  }

  public string GetChargeItemId ()
  {
    return renrelia_coinChargeHistory_getChargeItemId (chargeCoinHistoryNum);
  }

  public string GetCurrency ()
  {
    return renrelia_coinChargeHistory_getCurrency (chargeCoinHistoryNum);
  }

  public string GetLocation ()
  {
    return renrelia_coinChargeHistory_getLocation (chargeCoinHistoryNum);
  }

  public string GetAuthNo ()
  {
    return renrelia_coinChargeHistory_getAuthNo (chargeCoinHistoryNum);
  }

  public string GetAuthDate ()
  {
    return renrelia_coinChargeHistory_getAuthDate (chargeCoinHistoryNum);
  }

  /// <summary>
  /// GetRowCnt and GetTotalCnt are the only getters here that return int; every other numeric field
  /// is long.
  /// </summary>
  public int GetRowCnt ()
  {
    return renrelia_coinChargeHistory_getRowCnt (chargeCoinHistoryNum);
  }

  public int GetTotalCnt ()
  {
    return renrelia_coinChargeHistory_getTotalCnt (chargeCoinHistoryNum);
  }

  /// <summary>
  /// The static methods are public, so a caller holding only the number can read a field without an
  /// instance. The string passed to CallStatic is the native method name and is identical to this
  /// method's own name. The compiler does not check that string, so a typo in it is not caught at
  /// compile time.
  /// </summary>
  public static string renrelia_coinChargeHistory_getPkgSeq (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getPkgSeq", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getPaySeq (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getPaySeq", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getTrType (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getTrType", chargeCoinHistoryNum);
  }

  /// <summary>
  /// This long type argument has to stay in step with GetPayAmt, which returns the value unchanged.
  /// </summary>
  public static long renrelia_coinChargeHistory_getPayAmt (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinChargeHistory_getPayAmt", chargeCoinHistoryNum);
  }

  public static long renrelia_coinChargeHistory_getCoinBal (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinChargeHistory_getCoinBal", chargeCoinHistoryNum);
  }

  public static long renrelia_coinChargeHistory_getChrg1Bal (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinChargeHistory_getChrg1Bal", chargeCoinHistoryNum);
  }

  public static long renrelia_coinChargeHistory_getChrg2Bal (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinChargeHistory_getChrg2Bal", chargeCoinHistoryNum);
  }

  public static long renrelia_coinChargeHistory_getChrg3Bal (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinChargeHistory_getChrg3Bal", chargeCoinHistoryNum);
  }

  public static long renrelia_coinChargeHistory_getChrg4Bal (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinChargeHistory_getChrg4Bal", chargeCoinHistoryNum);
  }

  public static long renrelia_coinChargeHistory_getChrg1Amt (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinChargeHistory_getChrg1Amt", chargeCoinHistoryNum);
  }

  public static long renrelia_coinChargeHistory_getChrg2Amt (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinChargeHistory_getChrg2Amt", chargeCoinHistoryNum);
  }

  public static long renrelia_coinChargeHistory_getChrg3Amt (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinChargeHistory_getChrg3Amt", chargeCoinHistoryNum);
  }

  public static long renrelia_coinChargeHistory_getChrg4Amt (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinChargeHistory_getChrg4Amt", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getPgId (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getPgId", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getCpId (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getCpId", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getMemo (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getMemo", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getMgrId (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getMgrId", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getItemId (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getItemId", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getTitle (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getTitle", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getPayDate (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getPayDate", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getCancelFg (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getCancelFg", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getChargeItemId (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getChargeItemId", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getCurrency (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getCurrency", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getLocation (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getLocation", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getAuthNo (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getAuthNo", chargeCoinHistoryNum);
  }

  public static string renrelia_coinChargeHistory_getAuthDate (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinChargeHistory_getAuthDate", chargeCoinHistoryNum);
  }

  /// <summary>
  /// The count is requested as CallStatic&lt;int&gt;, and GetRowCnt passes it through unchanged.
  /// </summary>
  public static int renrelia_coinChargeHistory_getRowCnt (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<int> ("renrelia_coinChargeHistory_getRowCnt", chargeCoinHistoryNum);
  }

  /// <summary>
  /// Any exception from CallStatic reaches the caller, since no getter or static method in the
  /// class catches one.
  /// </summary>
  public static int renrelia_coinChargeHistory_getTotalCnt (int chargeCoinHistoryNum)
  {
    return RENRELIAAndroidManager.CallStatic<int> ("renrelia_coinChargeHistory_getTotalCnt", chargeCoinHistoryNum);
  }
}
