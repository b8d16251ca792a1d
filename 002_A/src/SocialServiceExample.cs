/*
 * A Unity demo screen that draws an IMGUI panel for three social queries: member numbers for a
 * typed ID string, IdP IDs for a typed numeric ID, and a paged friend list for a chosen global
 * IdP. Each button gathers its input and passes it, with a new callback object, to a
 * RENRELIASocial call. The callbacks write formatted results into the static tfString, which OnGUI
 * shows every frame in a text area on the right half of the screen. Pressing H or the main-menu
 * button re-enables the menu component.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;

public class SocialServiceExample : MonoBehaviour {

	Vector2 scrollPos = Vector2.zero;
	int selectionGridSel = 0;
	string queryMemberNoStr = string.Empty;
	string queryIdpIdStr = string.Empty;
	string globalIdpStartIndex = "0";
	string globalIdpMax = "10";
	string[] globalIdpTypes = {"FACEBOOK","GOOGLE"};
	/// <summary>
	/// Static so the nested callback classes, which hold no reference to this component, can write
	/// to it; each callback overwrites it, so only the latest response is shown.
	/// </summary>
	static string tfString = string.Empty;

	void Awake () {
		// The screen runs only when the social service define is true.
		this.enabled = RENRELIADefine.RENRELIA_SERVICE_SOCIAL;
	}

	void Update () {

		if(Input.GetKeyDown(KeyCode.H))
		{
			// Hands control back to the menu screen; this screen stays enabled while
			// RENRELIA_SERVICE_SOCIAL is set.
			GameObject.Find("RENRELIASceneMenu").GetComponent<RENRELIAExample>().enabled = RENRELIADefine.RENRELIA_SERVICE_5PB;
			this.enabled = RENRELIADefine.RENRELIA_SERVICE_SOCIAL;
		}
	}

	void OnGUI () {
		HSPGUI.InitGUI ();

		GUILayout.Space (HSPGUI.MarginV);

		GUILayout.BeginHorizontal ();

		GUILayout.BeginVertical ();

		// A finger drag adds its vertical delta to the scroll position before BeginScrollView
		// reads it; a 15-pixel move up raises y by 15.
		if (Input.touchCount > 0) { // 简易版ScrollView
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Moved) {
				scrollPos.y += touch.deltaPosition.y;
			}

		}
		scrollPos = GUILayout.BeginScrollView (this.scrollPos,GUILayout.MinWidth(HSPGUI.MenuWidth));
		if (HSPGUI.CreateButton ("主菜单")) { // 回到主菜单
			GameObject.Find("RENRELIASceneMenu").GetComponent<RENRELIAExample>().enabled = RENRELIADefine.RENRELIA_SERVICE_5PB;
			this.enabled = RENRELIADefine.RENRELIA_SERVICE_SOCIAL;
		}
		GUILayout.Space (HSPGUI.MarginV);

		GUILayout.BeginVertical (HSPGUI.BOX_STYLE);
		// QueryRENRELIAMemberNos
		HSPGUI.CreateInputText(HSPGUILabel.RENRELIA_MEMBERNO_LABEL,ref this.queryMemberNoStr);
		if (HSPGUI.CreateButton ("RENRELIAMemberNoList")) {
			// Only the single typed ID is sent; an empty field leaves the list empty and no
			// request is made.
			List<string> strList = new List<string>();
			if(! string.IsNullOrEmpty(queryMemberNoStr)){
				strList.Add(queryMemberNoStr);
			}
			if (strList.Count > 0) {
				RENRELIASocial.QueryRENRELIAMemberNos (strList, new CallbackQueryRENRELIAMemberNo ());
			}
		}

		GUILayout.EndVertical ();

		GUILayout.BeginVertical (HSPGUI.BOX_STYLE);
		HSPGUI.CreateInputText(HSPGUILabel.RENRELIA_USERID_LABEL, ref this.queryIdpIdStr);
		if (HSPGUI.CreateButton ("HSPidpIdList")) {
			List<long> idlist = new List<long> ();
			if(! string.IsNullOrEmpty(queryIdpIdStr)){
				// The typed text is parsed as a 64-bit number before being queued.
				idlist.Add(Convert.ToInt64(queryIdpIdStr));
			}
			if (idlist.Count > 0) {
				RENRELIASocial.QueryIdpIds (idlist, new CallbackQueryIdpId ());
			}
		}

		GUILayout.EndVertical ();


		GUILayout.BeginVertical (HSPGUI.BOX_STYLE);
		//GlobalIdpType选择
		this.selectionGridSel = HSPGUI.SelectionGrid (this.selectionGridSel,globalIdpTypes,2,GUILayout.Width(Screen.width/2));
		HSPGUI.CreateInputText("起始索引", ref globalIdpStartIndex);
		HSPGUI.CreateInputText("最大数量", ref globalIdpMax);

		if (HSPGUI.CreateButton ("HSPfriendsList")) {
			int startIdx = 0;
			int max = 10;
			RENRELIASocial.GlobalIdp idpType = RENRELIASocial.GlobalIdp.FACEBOOK;
			if (0 == selectionGridSel) {
				idpType = RENRELIASocial.GlobalIdp.FACEBOOK;
			} else if (1 == selectionGridSel) {
				idpType = RENRELIASocial.GlobalIdp.GOOGLE;
			}

			// Both fields must be filled; the parsed values then replace the defaults of 0 and 10,
			// otherwise an error is logged and no request is sent.
			if(!string.IsNullOrEmpty(globalIdpStartIndex) && !string.IsNullOrEmpty(globalIdpMax)){
				startIdx = Int32.Parse(globalIdpStartIndex);
				max = Int32.Parse(globalIdpMax);

				RENRELIASocial.LoadFriends(idpType, startIdx, max, new CallbackLoadFriends());
			}else{
				Debug.LogError("没有输入\"起始索引\"或者没有输入\"最大数量\"");
			}

		}

		GUILayout.EndVertical ();

		GUILayout.EndScrollView ();

		GUILayout.EndVertical();

		GUILayout.BeginVertical();
		// Reserves half the screen width and the full height beside the scroll view for the result
		// text.
		Rect rect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
		string tfStr = GUI.TextArea(rect,tfString);
		GUILayout.EndVertical();


		GUILayout.EndHorizontal();

		// 恢复Lable背景
		HSPGUI.RestoreGUI ();
	}

	// 接口回调实现 RENRELIAQueryRENRELIAMemberNosCB
	public class CallbackQueryRENRELIAMemberNo : RENRELIASocial.RENRELIAQueryRENRELIAMemberNosCB{
		public void onRENRELIAMemberNosReceive(Dictionary<string,long> memberNoDic,RENRELIAResult result){

			// The result is disposed once handling ends, including the failure path.
			using (result) {
				// Every response starts with the status summary; entries are appended only when
				// the result succeeds with code HSPOK.
				tfString = RENRELIAExampleUtil.GetDisplayRENRELIAResult (result);
				if (result.IsSuccess ()) {
					switch (result.GetCode ()) {
					// 成功处理
					case (int)RENRELIAErrCode.HSPOK:
						// Each pair adds the member number, its short user ID and a divider.
						foreach (KeyValuePair<string,long> pair in memberNoDic) {
							tfString += RENRELIAExampleUtil.GetDisplayCallbackResult (HSPGUILabel.RENRELIA_MEMBERNO_LABEL, pair.Key);
							tfString += RENRELIAExampleUtil.GetDisplayCallbackResult (HSPGUILabel.RENRELIA_SHORTUSERID_LABEL, pair.Value);
							tfString += RENRELIAExampleUtil.GetDisplayDivider ();
						}

						break;
					}
				}
			}
		}
	}

	// 接口回调实现 RENRELIAQueryIdpIdsCB
	public class CallbackQueryIdpId : RENRELIASocial.RENRELIAQueryIdpIdsCB{
		public void onOauthIDsReceive(Dictionary<long,string> IdpIdDic,RENRELIAResult result){
			using (result) {
				tfString = RENRELIAExampleUtil.GetDisplayRENRELIAResult (result);
				if (result.IsSuccess ()) {
					switch (result.GetCode ()) {
					// 成功处理
					case (int)RENRELIAErrCode.HSPOK:
						// Each pair adds the short user ID, its IdP user ID and a divider.
						foreach (KeyValuePair<long,string> pair in IdpIdDic) {
							tfString += RENRELIAExampleUtil.GetDisplayCallbackResult (HSPGUILabel.RENRELIA_SHORTUSERID_LABEL, pair.Key);
							tfString += RENRELIAExampleUtil.GetDisplayCallbackResult (HSPGUILabel.RENRELIA_USERID_LABEL, pair.Value);
							tfString += RENRELIAExampleUtil.GetDisplayDivider ();
						}
						break;
					}
				}
			}
		}
	}

	public class CallbackLoadFriends : RENRELIASocial.RENRELIALoadFriendsCB{
		public void onCompletion(List<SocialFriendProfile> friendProfileList,RENRELIAResult result){
			using (result) {
				tfString = RENRELIAExampleUtil.GetDisplayRENRELIAResult (result);
				if (result.IsSuccess()) {
					switch (result.GetCode ()) {
						case (int)RENRELIAErrCode.HSPOK:
						// A null list leaves just the status summary.
						if(friendProfileList != null){
							foreach(SocialFriendProfile profile in friendProfileList){
								tfString += RENRELIAExampleUtil.GetDisplayCallbackResult (HSPGUILabel.RENRELIA_GLOBALIDP_ACCOUNTID, profile.GetSocialId());
								tfString += RENRELIAExampleUtil.GetDisplayCallbackResult (HSPGUILabel.RENRELIA_GLOBALIDP_ACCOUNTNAME, profile.GetSocialNickname());
								tfString += RENRELIAExampleUtil.GetDisplayCallbackResult (HSPGUILabel.RENRELIA_GLOBALIDP_PHOTO, profile.GetSocialPhotoUrl());
								tfString += RENRELIAExampleUtil.GetDisplayDivider ();
								// Each profile is disposed right after its ID, nickname and photo
								// URL are read.
								profile.Dispose ();
							}
						}

						break;
					}
				}
			}
		}

	}
}
