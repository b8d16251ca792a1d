/*
 * Draws a two-column IMGUI screen: the left column has buttons that call sign-in, sign-out,
 * account withdrawal and service-property loading on RENRELIACore, and the right column shows the
 * last reply. Each button passes a new callback object from the nested classes. When the reply
 * arrives, that callback writes into the static _lastCallResult, and the next OnGUI pass draws it.
 * Back and Escape hand control to RENRELIAExample. On resume, a signed-in session is logged in
 * again.
 */
using UnityEngine;

/// <summary>
/// Test screen for sign-in, sign-out, account withdrawal and service links; it stays disabled until
/// RENRELIAExample enables it, and hands control back the same way.
/// </summary>
public class KakaoGameCoreExample : MonoBehaviour {

	/// <summary>
	/// Scroll offset kept across frames so the menu stays where it was scrolled; touch drags in
	/// OnGUI add to it.
	/// </summary>
	Vector2 _menuScrollPosition = Vector2.zero;
	/// <summary>
	/// Static so the nested callback classes, which hold no reference to this component, can write
	/// the text the panel shows.
	/// </summary>
	static string _lastCallResult = string.Empty;

	void Awake() {
		// Starts disabled so only the screen chosen from RENRELIAExample draws its IMGUI menu.
		enabled = false;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape re-enables RENRELIAExample before disabling this screen, so one screen is always
			// active.
			GetComponent<RENRELIAExample>().enabled = true;
			enabled = false;
		}
	}

	/// <summary>
	/// Runs only on resume (isPaused false) with a session already signed in. The null callback
	/// means the re-login result never reaches the panel. GetInstance is checked first so nothing
	/// is called before the core exists.
	/// </summary>
	void OnApplicationPause(bool isPaused) {
		if (RENRELIACore.GetInstance() != null) {
			if (RENRELIACore.IsLoggedIn && !isPaused) {
				RENRELIACore.GetInstance().Login(false, null);
			}
		}
	}

	void OnGUI() {
		HSPGUI.BackupAndSetupGUI();
		GUILayout.Space(10f);
		GUILayout.BeginHorizontal();

		GUILayout.BeginVertical();
		// Only the first touch is read; a 12-pixel vertical drag adds 12 to the offset before
		// BeginScrollView applies it.
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				_menuScrollPosition.y += Input.GetTouch(0).deltaPosition.y;
			}
		}
		_menuScrollPosition = GUILayout.BeginScrollView(_menuScrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));
		// Does the same hand-off as Escape, from inside the menu.
		if (HSPGUI.Button("Back")) {
			GetComponent<RENRELIAExample>().enabled = true;
			enabled = false;
		}
		GUILayout.Space(10f);

		GUILayout.BeginVertical(HSPGUI.GetGroupBoxStyle());
		if (HSPGUI.Button("Login")) {
			RENRELIACore.GetInstance().Login(
				false,
				new CallbackLogin());
		}
		GUILayout.EndVertical();
		

		GUILayout.BeginVertical(HSPGUI.GetGroupBoxStyle());
		if (HSPGUI.Button("Logout")) {
			RENRELIACore.GetInstance().Logout(
				new CallbackLogout());
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical(HSPGUI.GetGroupBoxStyle());
		if (HSPGUI.Button("WithdrawAccount")) {
			RENRELIACore.GetInstance().WithdrawAccount(new CallbackWithdrawAccount());
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical(HSPGUI.GetGroupBoxStyle());
		if (HSPGUI.Button("LoadServiceProperties")) {
			RENRELIACore.GetInstance().GetServiceProperties().LoadServiceProperties(new CallbackLoadServiceProperties());
		}
		GUILayout.EndVertical();

		GUILayout.EndScrollView();
		GUILayout.EndVertical();

		GUILayout.BeginVertical();
		// Reserves half the screen width and full height for the result text. TextArea's return
		// value is not stored, so anything typed there is replaced on the next frame.
		Rect lastCallResultRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
		GUI.TextArea(lastCallResultRect, _lastCallResult);
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		// Pairs with BackupAndSetupGUI at the top of OnGUI; an early return between them would
		// leave the GUI state unrestored.
		HSPGUI.RestoreGUI();
	}

	/// <summary>
	/// Overwrites the panel with the formatted result, so an earlier call's output never lingers.
	/// </summary>
	public class CallbackLogin : RENRELIACore.RENRELIALoginCB {
		public void OnLogin(RENRELIAResult result, bool isPlayable) {
			_lastCallResult = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);
			if (result.IsSuccess()) {
				// RENRELIAExample is told of the login only on success; on failure the panel shows just
				// the result.
				FindObjectOfType<RENRELIAExample>().UpdateRENRELIAViewObject();

				// These values are read back from the core after the callback fires, in the order
				// member number, ticket, login flag, login type.
				_lastCallResult += RENRELIAExampleUtil.GetDisplayCallbackResult("RENRELIAMemberNo", RENRELIACore.GetInstance().GetMemberNo(), false);
				_lastCallResult += RENRELIAExampleUtil.GetDisplayCallbackResult("DefaultTicket", RENRELIACore.GetInstance().GetTicket(), false);
				_lastCallResult += RENRELIAExampleUtil.GetDisplayCallbackResult("IsLoggedIn", RENRELIACore.IsLoggedIn, false);
				_lastCallResult += RENRELIAExampleUtil.GetDisplayCallbackResult("LoginType", RENRELIACore.GetInstance().GetLoginType(), false);
			}
		}
	}

	/// <summary>
	/// Always shows the result; on success it adds the value of IsLoggedIn after sign-out.
	/// </summary>
	public class CallbackLogout : RENRELIACore.RENRELIALogoutCB {
		public void OnLogout(RENRELIAResult result) {
			_lastCallResult = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);

			if (result.IsSuccess()) {
				_lastCallResult += RENRELIAExampleUtil.GetDisplayCallbackResult("IsLoggedIn", RENRELIACore.IsLoggedIn, false);
			}
		}
	}

	/// <summary>
	/// Shows only the formatted result; nothing is read back from the core.
	/// </summary>
	public class CallbackWithdrawAccount : RENRELIACore.RENRELIAWithdrawAccountCB {
		public void OnAccountWithdraw(RENRELIAResult result) {
			_lastCallResult = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);
		}
	}

	public class CallbackLoadServiceProperties : RENRELIAServiceProperties.RENRELIALoadServicePropertiesCB {
		public void OnServicePropertiesLoad(RENRELIAResult result) {
			_lastCallResult = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);
			// Both URLs are appended whether or not the result succeeded, using whatever GetWebURL
			// returns at that moment.
			_lastCallResult += RENRELIAExampleUtil.GetDisplayCallbackResult("SupportUrl", RENRELIACore.GetInstance().GetServiceProperties().GetWebURL(RENRELIAServiceProperties.RENRELIAWebName.SupportUrl), false);
			_lastCallResult += RENRELIAExampleUtil.GetDisplayCallbackResult("PrivacyTerms", RENRELIACore.GetInstance().GetServiceProperties().GetWebURL(RENRELIAServiceProperties.RENRELIAWebName.PrivacyTerms), false);
		}
	}

}
