/*
 * Reads the result fields of one native coin operation, reached by number. Each instance getter
 * passes the stored number to a public static method, which calls
 * RENRELIAAndroidManager.CallStatic with a name string equal to its own name. Nothing is cached,
 * so every read is a bridge call. Dispose hands the number to the plugin controller's global
 * release; the class implements no IDisposable, so nothing runs it automatically.
 */
using System;
using EVDANO.Renrelia;

/// <summary>
/// Wraps the native result of a coin charge or use, referenced by number, as RENRELIAUseCoinHistory
/// wraps a history record.
/// </summary>
public class RENRELIACoinData
{
  /// <summary>
  /// The number is set once in the constructor and shared by every getter and Dispose; it is the
  /// object's only state.
  /// </summary>
  private int coinDataNum;

  public RENRELIACoinData (int coinDataNum)
  {
    this.coinDataNum = coinDataNum;
  }

  /** 차감금액 */
  public long GetMinusAmt ()
  {
    return renrelia_coinData_getMinusAmt (coinDataNum);
  }

  /// <summary>
  /// Like every static method here, this one is public and callable with just a number. Its name
  /// string matches the method's own name and is not checked by the compiler.
  /// </summary>
  public static long renrelia_coinData_getMinusAmt (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinData_getMinusAmt", coinDataNum);
  }

  /// <summary>
  /// Releases the native record; read every field first.
  /// </summary>
  public void Dispose ()
  {
    // The class keeps no released flag, so after this call the getters still pass the same number
    // to the native side.
    RENRELIAUnityPluginController.renrelia_global_releaseObject (coinDataNum);
  }

  /// <summary>
  /// GetRtnCd and GetRtnPaySeq are the only string getters here; every other field is a long.
  /// </summary>
  public string GetRtnCd ()
  {
    return renrelia_coinData_getRtnCd (coinDataNum);
  }

  public string GetRtnPaySeq ()
  {
    return renrelia_coinData_getRtnPaySeq (coinDataNum);
  }

  /// <summary>
  /// The four numbered amounts and balances share the names and long types of the charge history
  /// record. They call renrelia_coinData_ native methods, not renrelia_coinChargeHistory_ ones, so
  /// the two records' reads do not mix.
  /// </summary>
  public long GetChrg1Amt ()
  {
    return renrelia_coinData_getChrg1Amt (coinDataNum);
  }

  public long GetChrg2Amt ()
  {
    return renrelia_coinData_getChrg2Amt (coinDataNum);
  }

  public long GetChrg3Amt ()
  {
    return renrelia_coinData_getChrg3Amt (coinDataNum);
  }

  public long GetChrg4Amt ()
  {
    return renrelia_coinData_getChrg4Amt (coinDataNum);
  }

  public long GetChrg1Bal ()
  {
    return renrelia_coinData_getChrg1Bal (coinDataNum);
  }

  public long GetChrg2Bal ()
  {
    return renrelia_coinData_getChrg2Bal (coinDataNum);
  }

  public long GetChrg3Bal ()
  {
    return renrelia_coinData_getChrg3Bal (coinDataNum);
  }

  public long GetChrg4Bal ()
  {
    return renrelia_coinData_getChrg4Bal (coinDataNum);
  }

  public long GetMinusBal ()
  {
    return renrelia_coinData_getMinusBal (coinDataNum);
  }

  public static string renrelia_coinData_getRtnCd (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinData_getRtnCd", coinDataNum);
  }

  public static string renrelia_coinData_getRtnPaySeq (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_coinData_getRtnPaySeq", coinDataNum);
  }

  public static long renrelia_coinData_getChrg1Amt (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinData_getChrg1Amt", coinDataNum);
  }

  public static long renrelia_coinData_getChrg2Amt (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinData_getChrg2Amt", coinDataNum);
  }

  public static long renrelia_coinData_getChrg3Amt (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinData_getChrg3Amt", coinDataNum);
  }

  public static long renrelia_coinData_getChrg4Amt (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinData_getChrg4Amt", coinDataNum);
  }

  public static long renrelia_coinData_getChrg1Bal (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinData_getChrg1Bal", coinDataNum);
  }

  public static long renrelia_coinData_getChrg2Bal (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinData_getChrg2Bal", coinDataNum);
  }

  public static long renrelia_coinData_getChrg3Bal (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinData_getChrg3Bal", coinDataNum);
  }

  public static long renrelia_coinData_getChrg4Bal (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinData_getChrg4Bal", coinDataNum);
  }

  /// <summary>
  /// Any exception from CallStatic reaches the caller, as no method in the class catches one.
  /// </summary>
  public static long renrelia_coinData_getMinusBal (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinData_getMinusBal", coinDataNum);
  }
}
