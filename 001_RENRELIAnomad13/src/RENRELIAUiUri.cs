using UnityEngine;
using System;
using EVDANO.Renrelia;


/// <summary>
/// Wraps a native URI used to open a platform screen. The action selects the screen and the
/// key/value parameters configure it. The object lives on the native side until Dispose.
/// </summary>
public class RENRELIAUiUri : IDisposable
{
  /// <summary>
  /// This field is public, unlike the handle fields of the other wrappers. Code outside can read or
  /// replace the number that every call and Dispose act on.
  /// </summary>
  public int uiUriNum;

  public RENRELIAUiUri (int uiUriNum)
  {
    this.uiUriNum = uiUriNum;
  }

  /** ハンゲーム UI のサーバとやり取りの為の URI に関するリソースを開放します。
   */
  public void Dispose ()
  {
    // Releases the native URI. Parameters set earlier are lost with it, and further calls reuse a
    // released number.
    RENRELIAUnityPluginController.renrelia_global_releaseObject (uiUriNum);
  }

  public override string ToString ()
  {
    return Util.GetSystemString (renrelia_uiUri_toString (uiUriNum));
  }
	
  /** URIから取得したアクションを返却する
   * @return URIから取得したアクション
   */
  public string GetAction ()
  {
    return Util.GetSystemString (renrelia_uiUri_getAction (uiUriNum));
  }

  /** 指定した {@link ParameterKey} が含まれているかチェックを行う
   * @param key ハンゲーム UI にやり取りするキー
   * @return 含まれている場合、true
   *	含まれていない場合、false
   * @see ParameterKey
   */
  public bool ContainsParameter (string key)
  {
    // The key is passed as is. Use the RENRELIAUiUriParameterKey constants, since the native side
    // matches keys exactly, including the leading underscore on display options.
    return renrelia_uiUri_containsParameter (uiUriNum, key);
  }

  /** 指定した {@link ParameterKey} のパラメータを取得する
   * @param key ハンゲーム UI にやり取りするキー
   * @return param URI から取得した値
   * @see ParameterKey
   */
  public string GetParameter (string key)
  {
    // Check ContainsParameter first when absence matters. This wrapper adds no separate missing
    // value of its own.
    return Util.GetSystemString (renrelia_uiUri_getParameter (uiUriNum, key));
  }

  /** 指定した {@link ParameterKey} のパラメータを設定を行う
   * @param key ハンゲーム UI にやり取りするキー
   * @param val key で指定した値に設定する値。
   * @see ParameterKey
   */
  public void SetParameter (string key, string val)
  {
    // Values are strings even for flags and orientation. Pass RENRELIAUiUriParameterValue constants
    // such as "true" or "portrait" instead of other spellings.
    renrelia_uiUri_setParameter (uiUriNum, key, val);
  }

  /// <summary>
  /// Raw plugin calls. The quoted names must match the Android-side methods exactly.
  /// </summary>
  public static string renrelia_uiUri_toString (int uiUriNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_uiUri_toString", uiUriNum);
  }
  public static string renrelia_uiUri_getAction (int uiUriNum)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_uiUri_getAction", uiUriNum);
  }
  public static bool renrelia_uiUri_containsParameter (int uiUriNum, string key)
  {
    return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_uiUri_containsParameter", uiUriNum, key);
  }
  public static string renrelia_uiUri_getParameter (int uiUriNum, string key)
  {
    return RENRELIAAndroidManager.CallStatic<string> ("renrelia_uiUri_getParameter", uiUriNum, key);
  }
  public static void renrelia_uiUri_setParameter (int uiUriNum, string key, string val)
  {
    RENRELIAAndroidManager.CallStatic ("renrelia_uiUri_setParameter", uiUriNum, key, val);
  }

  /** RENRELIAUiUri Action の一覧クラス
   */
  public class RENRELIAUiUriAction
  {
    /** プロフィールトップ画面
     */
    public const string PROFILE_MYPROFILE = "profile.myprofile";

    /** ユーザ紹介画面
     */
    public const string PROFILE_USERPROFILE = "profile.userprofile";

    /** 自分の紹介詳細画面
     */
    public const string PROFILE_MYPROFILE_DETAIL = "profile.myprofile.detail";

    /** ユーザ紹介詳細画面
     */
    public const string PROFILE_USERPROFILE_DETAIL = "profile.userprofile.detail";

    /** ニックネーム修正画面
     */
    public const string PROFILE_MYPROFILE_SETTING_NICKNAME = "profile.myprofile.setting.nickname";

    /** 決めの一言設定画面
     */
    public const string PROFILE_MYPROFILE_SETTING_TODAYWORDS = "profile.myprofile.setting.todaywords";

    /** プライバシー設定画面
     */
    public const string PROFILE_MYPROFILE_SETTING_PRIVACY = "profile.myprofile.setting.privacy";

    /** アカウント情報確認画面
     */
    public const string PROFILE_MYPROFILE_ACCOUNTINFO = "profile.myprofile.accountinfo";

    /** アカウント引継ぎ画面
     */
    public const string PROFILE_MYPROFILE_ACCOUNTINFO_RESET = "profile.myprofile.accountinfo.reset";

    /** 連絡先利用同意画面
     */
    public const string PROFILE_MYPROFILE_AGREEMENT_USECONTACTS = "profile.myprofile.agreement.usecontacts";

    /** 実績リストページ
     */
    public const string ACHIEVEMENT_LIST = "achievement.list";

    /** 実績比較ページ
     */
    public const string ACHIEVEMENT_VS = "achievement.vs";

    /** ランキンリストページ
     */
    public const string RANKING_LIST = "ranking.list";

    /** ランキン比較ページ
     */
    public const string RANKING_VS = "ranking.vs";

    /** ランキン詳細ページ
     */
    public const string RANKING_DETAIL = "ranking.detail";

    /** 最近プレイしたゲーム画面
     */
    public const string PROFILE_RECENTPLAYEDGAMELIST = "profile.recentplayedgamelist";

    /** Friend 一覧 画面
     */
    public const string SOCIAL_FOLLOWINGLIST = "social.followinglist";

    /** BlockList 一覧 画面
     */
    public const string SOCIAL_BLOCKINGLIST = "social.blockinglist";

    /** 友達追加 画面
     */
    public const string SOCIAL_FOLLOW = "social.follow";

    /** 友達をブロック追加 画面
     */
    public const string SOCIAL_BLOCK = "social.block";

    /// <summary>
    /// Has no description. It is an action string like the others and is passed to the native side
    /// unchanged.
    /// </summary>
    public const string MESSAGE_LIST = "message.list";

    /** ハンゲーム Plusページ
     */
    public const string GAMEPLUS = "gameplus";

    /** サポートセンター
     */
    public const string SUPPORTS_CSCENTER = "supports.cscenter";

    /** お知らせページ
     */
    public const string SUPPORTS_NOTICE = "supports.notice";

    /** よくある質問ページ
     */
    public const string SUPPORTS_FAQ = "supports.faq";

    /** 個人情報保護ポリシー
     */
    public const string SUPPORTS_TERMS_PRIVACY = "supports.terms.privacy";

    /** 利用規約
     */
    public const string SUPPORTS_TERMS_USE = "supports.terms.use";

    /** 利用規約(ハンゲーム)
     */
    public const string SUPPORTS_TERMS_DRAMETOR = "supports.terms.drametor";

    /** 公共規則
     */
    public const string SUPPORTS_TERMS_PUNISH = "supports.terms.punish";

    /** ニュース詳細
     */
    public const string SUPPORTS_TOAST_EVENT = "supports.toast.event";

    /** ゲーム内webview
     */
    public const string WEBVIEW = "webview";
  }

  /** RENRELIAUiUri Parameter Key の一覧クラス
   */
  public class RENRELIAUiUriParameterKey
  {
    /**
	   * トップバーを表示/非表示フラグのキー
	   */
    public const string TOPBAR_SHOW = "_topbarShow";
		
    /**
	   * GNBを表示/非表示フラグのキー
	   */
    public const string GNB_SHOW = "_gnbShow";
		
    /** タイトルキー
     */
    public const string TITLE = "_title";
		
    /** ハンゲーム PLUSプレゼント 画面を描画する際の画面の向きのキー
     */
    public const string ORIENTATION = "_orientation";
    /** ユーザ情報キー
     */
    public const string MEMBER_NO = "memberNo";

    /** 自分情報。自分の会員番号を指定してください。
     */
    public const string OWNER_MEMBER_NO = "ownermemberNo";

    /** 相手情報。相手の会員番号を指定してください。
     */
    public const string OPPONENT_MEMBER_NO = "opponentmemberNo";

    /** ゲーム情報。ゲーム番号を指定してください。
     */
    public const string GAME_NO = "gameNo";

    /** ランキング情報。ランキングIDを指定してください。
     */
    public const string RANKING_FACTOR = "rankingFactor";

    /** 画像URLキー
     */
    public const string IMAGE_URL = "imageUrl";
    /** 電話番号キー
     */
    public const string PHONE_NO = "phoneNo";
    /** Eメールアドレスキー
     */
    public const string EMAIL_ADDRESS = "email";

    /** Back Button 有無
     */
    public const string BACK_BUTTON = "_backbutton";

    /** History 有無
     */
    public const string HISTORY = "_history";
		
    /** WebClient使用有無
     */
    public const string USE_WEB_CLIENT = "_usewebclient";

    /** Web URL情報。RENRELIAUiUriAction.WEBVIEW 使用時にWeb URLを指定してください。
     */
    public const string WEB_URL = "weburl";

    /** ハンゲームID情報
     */
    public const string DRAMETOR_ID = "drametorId";
  }

  /** RENRELIAUiUri Parameter Vlaue の一覧クラス
   */
  public class RENRELIAUiUriParameterValue
  {
    /** 真を表す値
     */
    public const string TRUE = "true";
		
    /** 偽を表す値
     */
    public const string FALSE = "false";
		
    /** 向きの値：縦
     */
    public const string ORIENTATION_PORTRAIT = "portrait";
		
    /** 向きの値：横
     */
    public const string ORIENTATION_LANDSCAPE = "landscape";
		
    /** 向きの値：両方
     */
    public const string ORIENTATION_BOTH = "both";
  }

  // The names the sample screens open screens with: a screen by action, and the web view with its address.
  public const string RENRELIA_UIURL_ADD_FRIENDS = RENRELIAUiUriAction.SOCIAL_FOLLOW;
  public const string RENRELIA_UIURL_APP_HOME = RENRELIAUiUriAction.GAMEPLUS;
  public const string RENRELIA_UIURL_FEEDBACK = RENRELIAUiUriAction.SUPPORTS_CSCENTER;
  public const string RENRELIA_UIURL_MY_GIFTS = RENRELIAUiUriAction.MESSAGE_LIST;
  public const string RENRELIA_UIURL_CUSTOM = RENRELIAUiUriAction.WEBVIEW;
  public const string RENRELIA_UIPARA_CUSTOM_URL = RENRELIAUiUriParameterKey.USE_WEB_CLIENT;
  public const string RENRELIA_UIPARA_GATEWAY_ON = RENRELIAUiUriParameterValue.TRUE;
  public const string RENRELIA_UIPARA_CUSTOM_URI = RENRELIAUiUriParameterKey.WEB_URL;
}
