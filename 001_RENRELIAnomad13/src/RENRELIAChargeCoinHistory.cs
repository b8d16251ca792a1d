/// <summary>
/// Wraps one native coin charge history record, referenced by number: the twin of RENRELIAUseCoinHistory.
/// </summary>
public class RENRELIAChargeCoinHistory
{
  private int chargeCoinHistoryNum;

  public RENRELIAChargeCoinHistory (int chargeCoinHistoryNum)
  {
    this.chargeCoinHistoryNum = chargeCoinHistoryNum;
  }
}
