/*
 * Wraps an integer handle to a score object held by the Android plugin. Every getter forwards the
 * handle and a method name through RENRELIAAndroidManager.CallStatic and returns the result, and
 * string results pass through Util.GetSystemString, which returns them unchanged. Dispose hands
 * the handle to RENRELIAUnityPluginController.renrelia_global_releaseObject. Nothing here clears
 * or checks scoreNum afterward, so later calls still send the same number.
 */
using System;
using EVDANO.Renrelia;

public class RENRELIAScore : IDisposable
{
  /// <summary>
  /// The handle given to the constructor, which is the only state this class keeps and the first
  /// argument of every native call.
  /// </summary>
  private int scoreNum;

  public RENRELIAScore (int scoreNum)
  {
    this.scoreNum = scoreNum;
  }

  /** スコア情報に関するリソースを開放します。
   */
  public void Dispose ()
  {
    RENRELIAUnityPluginController.renrelia_global_releaseObject (scoreNum);
  }

  public override string ToString ()
  {
    return Util.GetSystemString (renrelia_score_toString (scoreNum));
  }
	
  /** 取得したスコア値を返却します。
   * @return スコア値
   */
  public double GetScore ()
  {
    return renrelia_score_getScore (scoreNum);
  }

  /** 取得したスコアのグレードを返却します。
   * グレード値を取得するためには、ハンゲーム開発者センターで予めグレードを登録しておく必要があります。
   * @return グレード値
   */
  public int GetGrade ()
  {
    return renrelia_score_getGrade (scoreNum);
  }

  /** 取得したスコアの変動情報を返却します。
   * 変動情報は、1が上昇、0が変化無し、-1が下降となっています。
   * @return スコアの変動情報
   */
  public int GetChangeGrade ()
  {
    return renrelia_score_getChangeGrade (scoreNum);
  }

  /** 取得したスコアの会員番号を返却します。
   * @return 会員番号
   */
  public long GetMemberNo ()
  {
    return renrelia_score_getMemberNo (scoreNum);
  }

  /** 取得したスコアの拡張ファクタを返却します。
   * @return スコアの拡張ファクタ
   */
  public string GetExtraData ()
  {
    return Util.GetSystemString (renrelia_score_getExtraData (scoreNum));
  }

  //------------------------------ Android Native Function ----------------------------
  public static string renrelia_score_toString (int scoreNum)
  {
    // The string is the method name given to CallStatic, and the type argument is the return type
    // expected back, so both must match the native renrelia_score_toString.
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_score_toString", scoreNum);
  }
  public static double renrelia_score_getScore (int scoreNum)
  {
    return RENRELIAAndroidManager.CallStatic<double> ("renrelia_score_getScore", scoreNum);
  }
  public static int renrelia_score_getGrade (int scoreNum)
  {
    return RENRELIAAndroidManager.CallStatic<int> ("renrelia_score_getGrade", scoreNum);
  }
  public static int renrelia_score_getChangeGrade (int scoreNum)
  {
    return RENRELIAAndroidManager.CallStatic<int> ("renrelia_score_getChangeGrade", scoreNum);
  }
  public static long renrelia_score_getMemberNo (int scoreNum)
  {
    return RENRELIAAndroidManager.CallStatic<long> ("renrelia_score_getMemberNo", scoreNum);
  }
  public static string renrelia_score_getExtraData (int scoreNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_score_getExtraData", scoreNum);
  }
}
