/*
 * Lets a tester look up ids in both directions through RENRELIASocial, from a MemberNo string or
 * from a numeric RENRELIAMemberNo. Each text field holds one id, and its button wraps it in a
 * one-element list before sending the query. The nested callbacks rebuild the static result text,
 * and the next OnGUI pass draws it in the right column. The screen starts disabled and hands
 * control back to RENRELIAExample on Back or Escape.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class KakaoSocialExample : MonoBehaviour {

	Vector2 _menuScrollPosition = Vector2.zero;
	/// <summary>
	/// Raw field text, written back each frame through the ref parameter of HSPGUI.TextField.
	/// </summary>
	string _paramMemberNos = string.Empty;
	string _paramIdpIds = string.Empty;

	/// <summary>
	/// Static so the nested callback classes can set the panel text without an instance.
	/// </summary>
	static string _lastCallResult = string.Empty;

	void Awake() {
		enabled = false;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			GetComponent<RENRELIAExample>().enabled = true;
			enabled = false;
		}
	}

	void OnGUI() {
		HSPGUI.BackupAndSetupGUI();
		GUILayout.Space(10f);
		GUILayout.BeginHorizontal();

		GUILayout.BeginVertical();
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				_menuScrollPosition.y += Input.GetTouch(0).deltaPosition.y;
			}
		}
		_menuScrollPosition = GUILayout.BeginScrollView(_menuScrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));
		if (HSPGUI.Button("Back")) {
			GetComponent<RENRELIAExample>().enabled = true;
			enabled = false;
		}
		GUILayout.Space(10f);

		GUILayout.BeginVertical(HSPGUI.GetGroupBoxStyle());
		HSPGUI.TextField("MemberNo", ref _paramMemberNos);
		if (HSPGUI.Button("QueryRENRELIAMemberNos")) {
			var memberNoList = new List<string>();
			// An empty field yields an empty list, so no query is sent; any other text is sent
			// unchanged as the single entry.
			if (!string.IsNullOrEmpty(_paramMemberNos))
				memberNoList.Add(_paramMemberNos);
			if (memberNoList.Count > 0) {
				RENRELIASocial.QueryRENRELIAMemberNos(memberNoList, new CallbackQueryRENRELIAMemberNo());
			}
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical(HSPGUI.GetGroupBoxStyle());
		HSPGUI.TextField("RENRELIAMemberNo", ref _paramIdpIds);
		if (HSPGUI.Button("QueryIdpIds")) {
			var idpIdList = new List<long>();
			if (!string.IsNullOrEmpty(_paramIdpIds))
				idpIdList.Add(System.Convert.ToInt64(_paramIdpIds));
			if (idpIdList.Count > 0) {
				RENRELIASocial.QueryIdpIds(idpIdList, new CallbackQueryIdpId());
			}
		}
		GUILayout.EndVertical();

		GUILayout.EndScrollView();
		GUILayout.EndVertical();

		GUILayout.BeginVertical();
		Rect lastCallResultRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
		GUI.TextArea(lastCallResultRect, _lastCallResult);
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();

		HSPGUI.RestoreGUI();
	}

	public class CallbackQueryRENRELIAMemberNo : RENRELIASocial.RENRELIAQueryRENRELIAMemberNosCB {
		/// <summary>
		/// Keys are the queried MemberNo strings and values their RENRELIAMemberNo. Each pair is
		/// followed by a blank line, so several entries stay readable.
		/// </summary>
		public void onRENRELIAMemberNosReceive(Dictionary<string, long> memberNoDic, RENRELIAResult result) {
			_lastCallResult = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);
			if (result.IsSuccess()) {
				foreach (KeyValuePair<string, long> kvp in memberNoDic) {
					_lastCallResult += RENRELIAExampleUtil.GetDisplayCallbackResult("MemberNo", kvp.Key, false);
					_lastCallResult += RENRELIAExampleUtil.GetDisplayCallbackResult("RENRELIAMemberNo", kvp.Value, false);
					_lastCallResult += "\n\n";
				}
			}
		}
	}

	public class CallbackQueryIdpId : RENRELIASocial.RENRELIAQueryIdpIdsCB {
		public void onOauthIDsReceive(Dictionary<long, string> IdpIdDic, RENRELIAResult result) {
			// The text is reset first, so a failed query clears the previous list and shows only
			// the error.
			_lastCallResult = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);
			if (result.IsSuccess()) {
				// Keys here are RENRELIA member numbers and values are messenger ids, the reverse of
				// the other lookup.
				foreach(KeyValuePair<long, string> kvp in IdpIdDic) {
					_lastCallResult += RENRELIAExampleUtil.GetDisplayCallbackResult("RENRELIAMemberNo", kvp.Key, false);
					_lastCallResult += RENRELIAExampleUtil.GetDisplayCallbackResult("MemberNo", kvp.Value, false);
					_lastCallResult += "\n\n";
				}
			}
		}
	}

}
