using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ロビーシーン：ユーザーインターフェイスコントロールクラス
/// </summary>
public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl>
{
	/// <summary>
	/// Values the caller is expected to pass, as plain ints, to SetInitWindow.
	/// </summary>
	public enum INIT_WINDOW
	{
		NONE = 0,
		FRIEND_LIST = 1,
	}

	public enum SceneType
	{
		NONE = 0,
		HOME,
		LAB,
		EARTH,
		STAGELIST,
		ZOOMIN_CHAR,
		ZOOMOUT_CHAR,
		HOME_TALK,
		LAB_TALK,
		PC_CREATION,

		ZOOMIN_CHAR2,
		ZOOMOUT_CHAR2,

		ZOOMIN_CHAR3,
		ZOOMOUT_CHAR3,

		// Other names the callers use for the scenes above, and the scenes only they name.
		Title = HOME,
		/// <summary>
		/// Aliases share the value of their target, so Home == HOME, and a switch cannot list both
		/// as separate cases.
		/// </summary>
		Home = HOME,
		LOBBY = HOME,
		LOBBY_MAIN = HOME,
		Laboratory = LAB,
		FUSION = LAB,
		LabByGnosia = LAB,
		EarthByGnosia = EARTH,
		FIELD_MAP = EARTH,
		STAGE = STAGELIST,
		STAGE_SELECT = STAGELIST,
		SCENE_STAGE_LIST = STAGELIST,
		NEW_CHARACTER = PC_CREATION,
		LOBBY_CHARACTER_EDIT = PC_CREATION,
		/// <summary>
		/// Set explicitly because an implicit value would follow LOBBY_CHARACTER_EDIT (9) and give
		/// 10, the same as ZOOMIN_CHAR2; from here the values run 14, 15, and so on.
		/// </summary>
		MONITOR = ZOOMOUT_CHAR3 + 1,
		BATTLE,
		CutScene,
		INIT,
		FRIEND,
		ARENA,
		DUNGEON,
	}

	// タッチ操作の状態
	enum TouchState
	{
		NONE = 0,
		MOUSE_DOWN = 1,
		CHECKING = 2,
		SLIDING = 3,
	}

	// サブビュー管理
	PartnerUIControl partner;
	public PartnerUIControl Partner {
		get { return partner; }
	}

	HomeUIControl home;
	public HomeUIControl Home {
		get { return home; }
	}

	// 初期表示ウィンドウ
	private int initWindow;

	/// <summary>
	/// 初期表示ウィンドウ設定
	/// </summary>
	public void SetInitWindow( int initWindow ) {
		Logger.Instance.DE_LOG( "SetInitWindow : " + initWindow );
		// Stored as given, with no range check, so a value outside INIT_WINDOW is kept unchanged.
		this.initWindow = initWindow;
	}

	#region 初期化処理

	/// <summary>
	/// リセマラ対象復帰抽選処理
	/// </summary>
	void CheckIsRegretfulReTutorial() {
		Player player = Network.Instance.GetMyInfo();
		// The draw happens only under the JAPAN regulation and for a known player at level 50 or
		// above.
		if ( MainManager.Instance.platform.GetRegulation () == eRegulation.JAPAN ) {
			if ( player != null && player.level >= 50) {
				// Unity's integer Random.Range excludes the upper bound, giving 1 to 100, so the
				// message shows with a 1 in 100 chance per call.
				if( Random.Range( 1, 101 ) == 1 ){
					MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(0x0045), GameDB.Instance.GetText(0x0048), false, gameObject,
						"None", UIWidget.Pivot.Center, GameDB.Instance.GetText(0x0039), string.Empty, null, false );
				}
			}
		}
	}

	#endregion

	/// <summary>
	/// 友達関係からの連携施行
	/// </summary>
	public void AccountLinkSuggestConfirm( bool result )
	{
		// A false result does nothing, so declining the confirmation leaves no follow-up.
		if( result ) 
		{
			AccountLinkSuggest( true );
		}
	}

	// ロード表示と画面の準備を待ってからポップアップを確認するコルーチン
	private System.Collections.IEnumerator WaitAndCheckPopup() {
		// ロード中表示が消えるまで待つ.
		while ( MainManager.Instance.GetCommonGUIControl().LoadingTipIsShown () ) {
			yield return null;
		}

		// 初期化が終わり、画面が表示されるまで待つ.
		while ( !r_init || currentView == null ) {
			// Both conditions must hold: initialisation finished and a current view set.
			yield return null;
		}

		// An extra half-second delay after the screen is ready, before any popup is checked.
		yield return new WaitForSeconds( 0.5f );

		// イベント一覧を取得する.
		if ( isEventCheck ) {
			activeEvents = new List<EventActiveListCommand.EventListResult> (Network.Instance.GetActiveEventList ());
		} else {
			// With event checking off, an empty list is used rather than null, so CheckPopupBody
			// always receives a list.
			activeEvents = new List<EventActiveListCommand.EventListResult> ();
		}

		// 通知表示処理.
		CheckPopupBody();
	}

	#region TouchMonitor
	/// <summary>
	/// タッチモニター左タップ
	/// </summary>
	public void TouchMonitorLeft()
	{
		// ログ出力
		Logger.Instance.DE_LOG("TouchMonitorLeft");
		// タップログを送信
		UpsightControl.Action( "ev_TouchMonitorLeft" );
		
		// 隠し機能ON
		MainManager.Instance.platform.OnPublicMode();
	}

	/// <summary>
	/// タッチモニター右タップ
	/// </summary>
	public void TouchMonitorRight()
	{
		// ログ出力
		Logger.Instance.DE_LOG("TouchMonitorRight");
		// タップログを送信
		UpsightControl.Action( "ev_TouchMonitorRight" );
		
		// 隠し機能ON
		// 特典有効時はURLへ飛ぶ(フェイスブックへ飛ばす)
		if( MainManager.Instance.couponActive ) {
			string url =  GameDB.Instance.GetOtherData().facebookURL;
			
			// 日本語判定
			if( GameDB.lang == Language.JA ) {
				// The Japanese URL replaces the default only when the game language is JA.
				url = GameDB.Instance.GetOtherData().facebookURLJA;
			}
			
			// Reached only while couponActive is true; otherwise the right tap only logs and sends
			// the event.
			Application.OpenURL( url );
		}
	}
	#endregion
}
