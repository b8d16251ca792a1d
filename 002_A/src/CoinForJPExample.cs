/*
 * Runs a Unity sample screen that sends coin requests (charge, use, balance query, charge history
 * and use history) and shows their results in a log beside the buttons. OnGUI draws a scrollable
 * button column on the left and an editable text area on the right. Each button fills a request
 * object and passes it to a RENRELIACoinJp call along with a new callback object. The nested
 * callback classes later write formatted results into the static eventMessage, which the text area
 * shows on the next frame. Escape, SysReq or the top button hands control back to the
 * RENRELIAExample component by enabling it and disabling this one.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// コイン機能(日本専用) サンプルコード
/// </summary>
public class CoinForJPExample : MonoBehaviour
{
	/// <summary>
	/// Kept across frames because BeginScrollView only returns the new position; OnGUI and the
	/// touch-drag code both update it here.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Static so that the nested callback classes, which hold no reference to this component, can
	/// still write the log text that OnGUI shows.
	/// </summary>
	private static string eventMessage = string.Empty;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		// When the flag is false, Unity does not call Update or OnGUI on this behaviour, so the
		// screen stays inert until the menu code enables it. Awake itself runs whatever the flag
		// is.
		this.enabled = RENRELIAConfig.SDK_FOR_JAPAN;
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		// サンプルコード(メニュー)に戻る
		if (Input.GetKeyDown(KeyCode.SysReq) || Input.GetKeyDown(KeyCode.Escape))
		{
			// Requires a scene object with the SAMPLE_MAIN_OBJECT name that carries
			// RENRELIAExample. Find returns null otherwise, and the chained GetComponent call then
			// throws. Enabling the menu before disabling this component means exactly one of the
			// two screens is active afterwards.
			GameObject.Find(RENRELIAConst.SAMPLE_MAIN_OBJECT).GetComponent<RENRELIAExample>().enabled = true;
			this.enabled = false;
		}
	}

	/// <summary>
	/// 描画
	/// </summary>
	void OnGUI()
	{
		// スケール設定
		HSPGUI.ChangeGUIScale();

		GUILayout.Space(ExampleConst.EXMP_MARGIN);
		// The horizontal group holds two columns: the scrollable button list on the left and the
		// log area on the right. Each Begin call here must have a matching End call further down,
		// or GUILayout raises a layout error.
		GUILayout.BeginHorizontal ();
		GUILayout.BeginVertical(GUILayout.ExpandHeight(true));

		// タッチ操作受付
		if (Input.touchCount > 0)
		{
			// タッチの場所を受け取る
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				// スクロール領域のy軸の値を操作
				scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
			}
		}

		// Touch dragging is handled by hand just above. Only the first touch counts, and only
		// while it is in the Moved phase. For example, a finger that moves 12 pixels up adds 12 to
		// scrollPosition.y for that frame.
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));

		// メニューに戻る
		if (HSPGUI.EXMPLabel("==メニューに戻る=="))
		{
			// Performs the same hand-back as the key check in Update, triggered from the on-screen
			// label instead.
			GameObject.Find(RENRELIAConst.SAMPLE_MAIN_OBJECT).GetComponent<RENRELIAExample>().enabled = true;
			this.enabled = false;
		}
		// Every box below follows one pattern. A label click builds the request, calls
		// RENRELIACoinJp, and passes a new callback instance. The result shows up in eventMessage
		// only when that callback runs, not during this OnGUI pass.
		GUILayout.Space(ExampleConst.EXMP_MARGIN);

		// コイン(日本用)
		GUILayout.BeginVertical("box",GUILayout.ExpandWidth(false));
		// Every request field is set explicitly, including empty strings and the
		// RENRELIACommonJp.INVALID_INT amount. The service ID and coin type are literal sample
		// values, and chkDup is switched on.
		if (HSPGUI.EXMPLabel("コイン課金要求(コイン)"))
		{
			// コイン課金要求
			RENRELIACoinJp.RequestChargeCoin(new RENRELIAChargeCoinData() {
				chnl = ConstCoinJp.CHANNEL_STATUS,						// チャンネルコード
				memberNo = RENRELIACore.GetInstance().GetMemberNo(),			// メンバNo
				pgId = "moon",											// 支払先サービスID
				coinType = "C",											// コイン種別区分
				payAmt = RENRELIACommonJp.INVALID_INT,						// 支払金額
				location = string.Empty,								// 位置情報(課金要求)
				title = string.Empty,									// タイトル(課金要求)
				memo = string.Empty,									// メモ(課金要求)
				mgrId = string.Empty,									// 担当者ID(課金要求)
				svcInf = string.Empty,									// サービス引継情報
				chkDup = ConstCoinJp.DUP_CHK_ON,						// 重複チェック区分
				reserved = string.Empty },								// 予約領域

				new CallbackCoin());
		}
		// Closes the "box" group for the charge button. Each button box below opens and closes its
		// own group in the same way.
		GUILayout.EndVertical();

		GUILayout.BeginVertical("box",GUILayout.ExpandWidth(false));
		// Uses the same CallbackCoin class as the charge request, so a result from either request
		// replaces the log through the same onCoin handler.
		if (HSPGUI.EXMPLabel("コイン使用要求(コイン)"))
		{
			// コイン使用要求
			RENRELIACoinJp.RequestUseCoin(new RENRELIAUseCoinData() {
				chnl = ConstCoinJp.CHANNEL_STATUS,						// チャンネルコード
				memberNo = RENRELIACore.GetInstance().GetMemberNo(),			// メンバNo
				coinType = "C",											// コイン種別区分
				cpId = "dokodemo_test",									// CPサービスID
				itemId = "test1",										// 商品ID
				useAmt = RENRELIACommonJp.INVALID_INT,						// 使用金額
				location = string.Empty,								// 位置情報(使用要求)
				title = string.Empty,									// タイトル(使用要求)
				memo = string.Empty,									// メモ(使用要求)
				mgrId = string.Empty,									// 担当者ID(使用要求)
				svcInf = string.Empty,									// サービス引継情報 
				chkDup = ConstCoinJp.DUP_CHK_ON,						// 重複チェック区分
				reserved = string.Empty },								// 予約領域

				new CallbackCoin());
		}
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical("box",GUILayout.ExpandWidth(false));
		// Unlike the other requests, the balance query takes its fields as positional arguments
		// rather than a data object.
		if (HSPGUI.EXMPLabel("コイン残高照会(コイン)"))
		{
			// コイン残高照会
			RENRELIACoinJp.QueryCoinBalance(
				ConstCoinJp.CHANNEL_STATUS,								// チャンネルコード
				RENRELIACore.GetInstance().GetMemberNo(),					// メンバNo
				"C",													// コイン種別区分
				string.Empty,											// サービス引継情報 
				new CallbackQueryCoinBalance());
		}
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical("box",GUILayout.ExpandWidth(false));
		// The charge-history query data is filled by separate assignments, while the exclude-zero
		// switch is passed to QueryChargeCoinHistory as its own argument rather than as a field.
		if (HSPGUI.EXMPLabel("コインチャージ履歴照会(コイン)"))
		{
			// コインチャージ履歴照会
			RENRELIAChargeCoinHistoryData queryData = new RENRELIAChargeCoinHistoryData();
			queryData.chnl = ConstCoinJp.CHANNEL_STATUS;
			queryData.memberNo = RENRELIACore.GetInstance().GetMemberNo();
			queryData.coinType = ConstCoinJp.PG_COIN;
			// Both date bounds use RENRELIACommonJp.INVALID_STR, and the page fields ask for page
			// 1 with a page size of 0. These values are sent unchanged to QueryChargeCoinHistory.
			queryData.stDt = RENRELIACommonJp.INVALID_STR;
			queryData.edDt = RENRELIACommonJp.INVALID_STR;
			queryData.pageNo = 1;
			queryData.pageSize = 0;
			queryData.excludePgIds = string.Empty;
			queryData.reserved = string.Empty;
			
			bool excludeZero = true;
			RENRELIACoinJp.QueryChargeCoinHistory(excludeZero, queryData, new CallbackQueryChargeCoinHistory());
		}
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical("box",GUILayout.ExpandWidth(false));
		// The use-history query uses the same coin type, date and paging values as the
		// charge-history query, and it also narrows the query by the sample item ID.
		if (HSPGUI.EXMPLabel("コイン使用履歴照会(コイン)"))
		{
			// コイン使用履歴照会
			RENRELIACoinJp.QueryUseCoinHistory(new RENRELIAUseCoinHistoryData() {
				chnl = ConstCoinJp.CHANNEL_STATUS,                      // チャンネルコード
				memberNo = RENRELIACore.GetInstance().GetMemberNo(),         // メンバNo
				coinType = ConstCoinJp.PG_COIN,                         // サービスコインタイプ
				stDt = RENRELIACommonJp.INVALID_STR,                         // 取引開始日
				edDt = RENRELIACommonJp.INVALID_STR,                         // 取引終了日
				pageNo = 1,                                             // 取引ページ番号
				pageSize = 0,                                           // 取引ページサイズ
				itemId = "test1",                                       // 商品ID
				reserved = string.Empty },                              // 予約領域

				new CallbackQueryUseCoinHistory());
		}
		GUILayout.EndVertical();
		
		// Closes the scroll view and then the left column, in reverse order of how they were
		// opened.
		GUILayout.EndScrollView();
		GUILayout.EndVertical();

		GUILayout.BeginVertical(GUILayout.ExpandHeight(true));
		// Reserves a rectangle one third of the screen wide and the full screen tall. For example,
		// a 1080×1920 screen gives 360×1920 before the HSPGUI scaling applies.
		Rect log = GUILayoutUtility.GetRect(Screen.width / 3, Screen.height);
		// Writing the TextArea result back keeps any typed edits, but the next callback that
		// assigns eventMessage replaces them.
		eventMessage = GUI.TextArea(log, eventMessage);
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();

		// Pairs with ChangeGUIScale at the top of OnGUI, so every exit path from the method must
		// reach this line.
		HSPGUI.RestoreGUI();			// 画面サイズを元に戻す
	}

	/// <summary>
	/// コールバッククラス
	/// </summary>
	public class CallbackCoin : RENRELIACoinJp.RENRELIACoinCB
	{
		/// <summary>
		/// コイン課金要求・コイン使用要求結果を受信する(RENRELIA_RequestChargeCoin・RENRELIA_RequestUseCoin)
		/// </summary>
		/// <param name="returnData">コイン課金要求・コイン使用要求結果</param>
		/// <param name="result">結果情報</param>
		public void onCoin(RENRELIACoinData returnData, RENRELIAResult result)
		{
			// The using block disposes result when the block ends, even if one of the formatting
			// calls throws.
			using (result)
			{
				// 表示
				eventMessage = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);

				// The result header is always shown, but the returned coin fields are appended
				// only when the request succeeded and data came back.
				if (result.IsSuccess())
				{
					if (returnData != null)
					{
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("リターンCD", returnData.GetRtnCd());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("リターンパケットシーケンス", returnData.GetRtnPaySeq());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類1の当回チャージ枚数", returnData.GetChrg1Amt());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類2の当回チャージ枚数", returnData.GetChrg2Amt());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類3の当回チャージ枚数", returnData.GetChrg3Amt());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類4の当回チャージ枚数", returnData.GetChrg4Amt());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("消費量", returnData.GetMinusAmt());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類1の残コイン枚数", returnData.GetChrg1Bal());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類2の残コイン枚数", returnData.GetChrg2Bal());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類3の残コイン枚数", returnData.GetChrg3Bal());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類4の残コイン枚数", returnData.GetChrg4Bal());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("通常チャージの残コイン枚数", returnData.GetMinusBal());
						// Called after the last getter, so every field is read before returnData
						// is released.
						returnData.Dispose();
					}
				}
			}
		}
	}

	/// <summary>
	/// コールバッククラス
	/// </summary>
	public class CallbackQueryCoinBalance : RENRELIACoinJp.RENRELIAQueryCoinBalanceCB
	{
		/// <summary>
		/// コイン残高照会結果を受信する(RENRELIA_QueryCoinBalance)
		/// </summary>
		/// <param name="chrg1Bal">追加チャージ種類1の残コイン枚数</param>
		/// <param name="chrg2Bal">追加チャージ種類2の残コイン枚数</param>
		/// <param name="chrg3Bal">追加チャージ種類3の残コイン枚数</param>
		/// <param name="chrg4Bal">追加チャージ種類4の残コイン枚数</param>
		/// <param name="totalBal">残コイン枚数の全通貨共通の合計値</param>
		/// <param name="reserved">予約領域</param>
		/// <param name="result">結果情報</param>
		public void onQueryCoinBalance(long chrg1Bal, long chrg2Bal, long chrg3Bal, long chrg4Bal, long totalBal, string reserved, RENRELIAResult result)
		{
			// The balances arrive as plain long arguments, so only result needs disposing here.
			using (result)
			{
				// 表示
				eventMessage = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);

				// On failure, the log shows only the result header and the five balance values are
				// ignored.
				if (result.IsSuccess())
				{
					eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類1の残コイン枚数", chrg1Bal);
					eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類2の残コイン枚数", chrg2Bal);
					eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類3の残コイン枚数", chrg3Bal);
					eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類4の残コイン枚数", chrg4Bal);
					eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("残コイン枚数の全通貨共通の合計値", totalBal);
				}
			}
		}
	}

	/// <summary>
	/// コールバッククラス
	/// </summary>
	public class CallbackQueryChargeCoinHistory : RENRELIACoinJp.RENRELIAQueryChargeCoinHistoryCB
	{
		/// <summary>
		/// コインチャージ履歴照会結果を受信する(RENRELIA_QueryChargeCoinHistory)
		/// </summary>
		/// <param name="chargeCoinHistoryList">コインチャージ履歴情報一覧</param>
		/// <param name="reserved">予約領域</param>
		/// <param name="result">結果情報</param>
		public void onQueryChargeCoinHistory(List<RENRELIAChargeCoinHistory>chargeCoinHistoryList, string reserved, RENRELIAResult result)
		{
			// Each call replaces the whole log with the result header first, so earlier output is
			// cleared before any history entries are appended.
			using (result)
			{
				// 表示
				eventMessage = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);

				if (result.IsSuccess())
				{
					// Each history entry is appended in list order, followed by the EXMP_HR
					// separator, and is then disposed. An empty list leaves only the header.
					foreach (RENRELIAChargeCoinHistory data in chargeCoinHistoryList)
					{
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("パケットシーケンス", data.GetPkgSeq());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("払出シーケンス", data.GetPaySeq());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("取引区分", data.GetTrType());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("支払金額", data.GetPayAmt());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("取引毎のコイン枚数", data.GetCoinBal());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類1の残コイン枚数", data.GetChrg1Bal());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類2の残コイン枚数", data.GetChrg2Bal());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類3の残コイン枚数", data.GetChrg3Bal());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類4の残コイン枚数", data.GetChrg4Bal());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類1の使用コイン枚数", data.GetChrg1Amt());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類2の使用コイン枚数", data.GetChrg2Amt());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類3の使用コイン枚数", data.GetChrg3Amt());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類4の使用コイン枚数", data.GetChrg4Amt());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("PGサービスID", data.GetPgId());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("CPサービスID", data.GetCpId());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("メモ", data.GetMemo());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("担当者ID", data.GetMgrId());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("商品ID", data.GetItemId());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("タイトル", data.GetTitle());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("取引日時", data.GetPayDate());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("取消フラグ", data.GetCancelFg());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("チャージ商品ID", data.GetChargeItemId());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("通貨コード", data.GetCurrency());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("位置情報", data.GetLocation());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("認証番号", data.GetAuthNo());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("認証日時", data.GetAuthDate());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("行数", data.GetRowCnt());
						eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("総件数", data.GetTotalCnt());
						eventMessage += RENRELIAConst.EXMP_HR;
						// Each entry is disposed only after all of its fields have been read into
						// the log.
						data.Dispose();
					}
				}
			}
		}
	}

	/// <summary>
	/// コールバッククラス
	/// </summary>
	public class CallbackQueryUseCoinHistory : RENRELIACoinJp.RENRELIAQueryUseCoinHistoryCB
	{
		/// <summary>
		/// コイン使用履歴照会結果を受信する(RENRELIA_QueryUseCoinHistory)
		/// </summary>
		/// <param name="useCoinHistoryList">コイン使用履歴情報一覧</param>
		/// <param name="reserved">予約領域</param>
		/// <param name="result">結果情報</param>
		public void onQueryUseCoinHistory(List<RENRELIAUseCoinHistory> useCoinHistoryList, string reserved, RENRELIAResult result)
		{
			// Entries are appended to the existing eventMessage text. There is no result header,
			// no success check and no using block around result in this handler.
			foreach (RENRELIAUseCoinHistory data in useCoinHistoryList)
			{
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("払出シーケンス", data.GetPaySeq());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("取引区分", data.GetTrType());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("支払金額", data.GetPayAmt());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("取引毎のコイン枚数", data.GetCoinBal());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類1の残コイン枚数", data.GetChrg1Bal());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類2の残コイン枚数", data.GetChrg2Bal());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類3の残コイン枚数", data.GetChrg3Bal());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("追加チャージ種類4の残コイン枚数", data.GetChrg4Bal());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("PGサービスID", data.GetPgId());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("CPサービスID", data.GetCpId());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("メモ", data.GetMemo());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("担当者ID", data.GetMgrId());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("商品ID", data.GetItemId());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("タイトル", data.GetTitle());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("取引日時", data.GetPayDate());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("取消フラグ", data.GetCancelFg());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("要求ドキュメントNo", data.GetReqDocno());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("行数", data.GetRowCnt());
				eventMessage += RENRELIAExampleUtil.GetDisplayCallbackResult("総件数", data.GetTotalCnt());
				eventMessage += RENRELIAConst.EXMP_HR;
				// As in the charge-history callback, each entry is released right after its fields
				// and the separator are appended.
				data.Dispose();
			}
		}
	}
}
