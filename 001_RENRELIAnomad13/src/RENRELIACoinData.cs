using System;
using EVDANO.Renrelia;

/// <summary>
/// Wraps the native result of a coin charge or use, referenced by number, as RENRELIAUseCoinHistory
/// wraps a history record.
/// </summary>
public class RENRELIACoinData
{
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

  public static long renrelia_coinData_getMinusAmt (int coinDataNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_coinData_getMinusAmt", coinDataNum);
  }
}
