/*
 * A Unity screen for trying two social calls: one looks up member numbers for a typed user id, the
 * other loads friends for a chosen identity provider, user id and sequence number. OnGUI draws a
 * scrollable left column of controls and a right column showing the static retStr. The nested
 * callback classes overwrite retStr with the result status and then append one block per returned
 * entry. Escape and the return button hand control back to RENRELIAExample by setting both
 * components' enabled flags.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class OneBuildGameSocialExample : MonoBehaviour {
	//GUIのスクロール位置
	Vector2 scrollPosition = Vector2.zero;
	
	//IdPコンボボックスのインデックス
	int selectedIdpIndex = 0;
	//gUserIdEditer編集中のテキスト
	string gUserIdString = string.Empty;
	//gUserId
	string gUserId = "0";
	//seqNo
	string seqNo = "0";
	//各GlobalIdpの配列
	string[] idpComboList = new string[]{"GlobalId", "FaceBook"};
	
	//代入のみの受け皿
	private static string retStr = string.Empty;
	
	
	
	/// <summary>
	/// The component starts enabled only when the mode value is positive; while disabled, Update
	/// and OnGUI do not run.
	/// </summary>
	private void Awake() {
		enabled = ( SetOneBuildGameSocial001BottonMode_ > 0 );
	}
	
	private void Update () {
		// Escape does the same handoff as the return button below, so the two paths must stay in
		// step.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GetComponent<RENRELIAExample>().enabled = (OpenRENRELIAExampleMenuFlag_ > 0);
			enabled = (CloseThisMenuFlag_ > 0);
		}
	}
	
	
	//メインメニューの各ボタンの処理
	private void OnGUI() {
		
		//GUIの起動
		HSPGUI.StartRENRELIAExample();
		
		GUILayout.Space(NormalSpaceHeight_);
		GUILayout.BeginHorizontal();
		
		GUILayout.BeginVertical(); //左カラム		
		//ドラッグかマルチタッチでスクロールする場合
		if(Input.touchCount > RENRELIAManager.INVALID_VALUE){
			// Only the first touch counts: its vertical movement is added to the offset before
			// BeginScrollView reads it, so a delta of 12 shifts the offset by 12.
			UnityEngine.Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Moved){
				scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
			}
		}
		
		//==== ソーシャル機能テスト
		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));
		
		//RENRELIAExampleへ戻る
		if((HSPGUI.ToggleBotton("RENRELIAExampleへ戻る"))){
			GetComponent<RENRELIAExample>().enabled = (OpenRENRELIAExampleMenuFlag_ > 0);
			enabled = (CloseThisMenuFlag_ > 0);
		}
		
		
		GUILayout.Space(NormalSpaceHeight_);
		GUILayout.BeginVertical(_horizontalCenterStyle);
		//各ボタンの処理内容
		HSPGUI.TextEdit("GUserId", ref this.gUserIdString);
		if((HSPGUI.ToggleBotton("querySelectRENRELIAMemberNo"))){
			List<string> gUserIdList = new List<string>();
			
			// An empty field gives an empty list, so no query is sent and retStr keeps its
			// previous text.
			if(!string.IsNullOrEmpty(gUserIdString)){
				gUserIdList.Add(gUserIdString);
			}
			
			if(gUserIdList.Count > 0){
				RENRELIASocial.QueryRENRELIAMemberNos(gUserIdList, new CallbackQueryRENRELIAMemberNo());
			}
		}
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical(_horizontalCenterStyle);
		//各ボタンの処理内容
		selectedIdpIndex = HSPGUI.SelectionGrid (selectedIdpIndex, idpComboList, 1, GUILayout.Width (Screen.width / 10));
		
		//各ボタンの処理内容
		HSPGUI.TextEdit("gUserId", ref this.gUserId);
		
		//各ボタンの処理内容
		HSPGUI.TextEdit("seqNo", ref this.seqNo);
		
		if((HSPGUI.ToggleBotton("loadFriends"))){
			int userid = 0;
			int seqno = 0;

			// adfbをデフォルト値に設定する
			RENRELIASocial.GlobalIdp globalIdp = RENRELIASocial.GlobalIdp.ADFB;
			
			// Index 0 maps to GLOBAL_ID; any other index, including 1 ("FaceBook"), keeps the ADFB
			// default.
			switch(selectedIdpIndex)
			{
			case 0: globalIdp = RENRELIASocial.GlobalIdp.GLOBAL_ID; break;
			}
			
			// Both fields must parse as int; "", "12a" or a value beyond int range logs the error
			// and sends nothing.
			if((!string.IsNullOrEmpty(gUserId)) && (!string.IsNullOrEmpty(seqNo))
				&& int.TryParse(gUserId, out userid) && int.TryParse(seqNo, out seqno)){
				
				//loadFriendsメソッドの呼出し
				RENRELIASocial.LoadFriends(globalIdp, userid, seqno, new CallbackLoadFriends());
            } else {
                Debug.LogError("パラメーターが指定されていません");
			}
		}
		GUILayout.EndVertical();
		
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical();
		// Reserves half the screen width and the full screen height for the result area.
		Rect retRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
		// The returned text is discarded, so edits in the area are lost; retStr is shown again on
		// every frame.
		string text = GUI.TextArea(retRect, retStr);
		GUILayout.EndVertical();
		
		
		GUILayout.EndHorizontal();
		
		//GUIのクロージャー
		HSPGUI.RestoreGUI();
		
	}
	
	/// <summary>
	/// The result goes to the static retStr because callback instances hold no reference to the
	/// component.
	/// </summary>
	public class CallbackQueryRENRELIAMemberNo : RENRELIASocial.RENRELIAQueryRENRELIAMemberNosCB {
		public void onRENRELIAMemberNosReceive(Dictionary<string, long> memberNoDic, RENRELIAResult result) {
            // The status line replaces the old output before any entries are appended.
            OneBuildGameSocialExample.retStr = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);

			//成功した場合のみ情報を更新
			if (result.IsSuccess()) {
				//memberNoを全表示
				foreach(KeyValuePair<string, long> pair in memberNoDic){
					// One GUserId/RENRELIAMemberNo pair per entry, separated by a blank line; an empty
					// dictionary leaves only the status line.
					OneBuildGameSocialExample.retStr += RENRELIAExampleUtil.GetDisplayCallbackResult("GUserId", pair.Key, false);
					OneBuildGameSocialExample.retStr += RENRELIAExampleUtil.GetDisplayCallbackResult("RENRELIAMemberNo", pair.Value);
					OneBuildGameSocialExample.retStr += "\n";
				}
			}
		}
	}
	
	public class CallbackLoadFriends : RENRELIASocial.RENRELIALoadFriendsCB {
		public void onCompletion(List<SocialFriendProfile> friendProfileList, RENRELIAResult result) {
            // When the call succeeds but the list is null, only the status line is shown.
            OneBuildGameSocialExample.retStr = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);

			//成功した場合のみ情報を更新
			if (result.IsSuccess()) {
				//friendProfileListを全表示
				if(friendProfileList != null){
					foreach(SocialFriendProfile friendProfile in friendProfileList){
						OneBuildGameSocialExample.retStr += RENRELIAExampleUtil.GetDisplayCallbackResult("socialId", friendProfile.GetSocialId());
						OneBuildGameSocialExample.retStr += RENRELIAExampleUtil.GetDisplayCallbackResult("socialNickname", friendProfile.GetSocialNickname());
						OneBuildGameSocialExample.retStr += RENRELIAExampleUtil.GetDisplayCallbackResult("socialPhotoUrl", friendProfile.GetSocialPhotoUrl());
						OneBuildGameSocialExample.retStr += "\n";
						// Each profile is disposed only after its three fields have been read into
						// retStr.
						friendProfile.Dispose();
					}
				}
			}			
		}
			
	}
}
