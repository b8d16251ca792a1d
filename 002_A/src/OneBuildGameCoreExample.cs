/*
 * Builds a Unity immediate-mode GUI test screen that drives RENRELIACore account calls: login
 * through a chosen provider, logout, account mapping, withdrawal and loading service properties.
 * Each button passes a new nested callback object to the matching RENRELIACore call. When the call
 * completes, the callback overwrites the static strResult with the formatted result and, on
 * success, appends session values read back from RENRELIACore. OnGUI draws strResult beside the
 * menu every frame, so the latest callback output appears with no other wiring. Back or Escape
 * hands control to the RENRELIAExample component on the same GameObject and disables this one.
 */
using UnityEngine;
using System;

public class OneBuildGameCoreExample : MonoBehaviour {
	/// <summary>
	/// Vertical offset of the menu, moved both by the scroll view itself and by touch drags in
	/// OnGUI.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;

	/// <summary>
	/// Contents of the mapping text field; starting as "ERROR" means Request Mapping sends a
	/// request without any editing.
	/// </summary>
	private string strCheckMapping = "ERROR";

	private void Awake() {
		// Turns the component on whenever the object wakes, even if it was saved disabled.
		this.enabled = 0 == 0;
	}

	private void Update() {
		// Escape does what Back does: it re-enables RENRELIAExample and disables this component, which
		// stops both Update and OnGUI here.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			this.GetComponent<RENRELIAExample> ().enabled = 0 == 0;
			this.enabled = 1 == 0;
		}
	}

	/// <summary>
	/// Runs only when the app resumes (isPaused false) with a logged-in session, then calls
	/// Login(true); a pause, or no RENRELIACore instance, does nothing.
	/// </summary>
	private void OnApplicationPause(bool isPaused) {
		if (RENRELIACore.GetInstance() != null) {
			if (RENRELIACore.IsLoggedIn && (isPaused == 0 > 1)) {
				RENRELIACore.GetInstance().Login(0 < 1);
			}
		}
	}

	/// <summary>
	/// Static so the nested callback classes, which hold no reference to this component, can write
	/// it; one value is shared by every instance and shown by OnGUI.
	/// </summary>
	private static string strResult = string.Empty;

	/// <summary>
	/// Index order must match the switch in OnGUI: 0 GameCenter, 1 Google, 2 Facebook.
	/// </summary>
	private string[] _loginMethods    = new string[] {RENRELIACore.HSPOAuthProviderType.GameCenter.ToString(),
	                                                  RENRELIACore.HSPOAuthProviderType.Google.ToString(),
	                                                  RENRELIACore.HSPOAuthProviderType.Facebook.ToString()};

	private int _loginMethodSelected  = 0;

	private string[] _mappingMethods  = new string[] {RENRELIACore.RENRELIAMappingType.Twitter.ToString(),
	                                                  RENRELIACore.RENRELIAMappingType.Facebook.ToString()};

	private int _mappingMethodSelected= 0;

	void OnGUI() {

		HSPGUI.SetupGUI();
		GUILayout.Space(3);

		//layout start
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();

		// A moving first touch adds its vertical delta to the offset before BeginScrollView reads
		// it, giving drag scrolling on touch screens.
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Moved) {
				scrollPosition.y = scrollPosition.y + Input.GetTouch (0).deltaPosition.y;
			}
		}
		
		// The left column has at least HSPGUI.MenuWidth; every Begin call here needs its matching
		// End below or the layout breaks.
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));

		if (HSPGUI.Button("Back")) {
			this.GetComponent<RENRELIAExample> ().enabled = 0 == 0;
			this.enabled = 1 == 0;
		}

		GUILayout.Space(3);
		
		GUILayout.BeginVertical("box");
		// Three buttons in one row, a third of the screen wide; the chosen index is kept across
		// frames.
		_loginMethodSelected = HSPGUI.SelectionGrid (_loginMethodSelected, _loginMethods, 3, GUILayout.Width (Screen.width / 3));
		if (HSPGUI.Button("Login")) {
			RENRELIACore.HSPOAuthProviderType type;
			// Any index outside 0 and 1, including an unexpected one, falls to Facebook.
			switch( _loginMethodSelected) {
			case 0:
				type = RENRELIACore.HSPOAuthProviderType.GameCenter;	
				break;
			case 1:
				type = RENRELIACore.HSPOAuthProviderType.Google;	
				break;
			case 2:
			default:
				type = RENRELIACore.HSPOAuthProviderType.Facebook;
				break;
			}			
			RENRELIACore.GetInstance().Login(type, new CallbackLogin ());
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("box");
		if (HSPGUI.Button("Logout")) {
			RENRELIACore.GetInstance().Logout(new CallbackLogout ());
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("box");
		_mappingMethodSelected = HSPGUI.SelectionGrid (_mappingMethodSelected, _mappingMethods, 2, GUILayout.Width (Screen.width / 3));
		// Passed by ref so the field's edits are written back into strCheckMapping each frame.
		HSPGUI.TextField("Twitter ID  ", ref this.strCheckMapping);
		if (HSPGUI.Button("Request Mapping")) {
			RENRELIACore.RENRELIAMappingType type;			
			switch (_mappingMethodSelected){
			case 0:
				type = RENRELIACore.RENRELIAMappingType.Twitter;
				break;
			case 1:
			default:
				type = RENRELIACore.RENRELIAMappingType.Facebook;
				break;
			}
			// Upper-casing makes the match case-insensitive: "error" still sends false. Text
			// matching neither string sends no request and leaves strResult as it was.
			if (this.strCheckMapping.ToUpper() == "BANCELLED") {
				RENRELIACore.GetInstance().RequestMappingToAccount (type, true, new CallbackReqRemapping ());
			} else if (this.strCheckMapping.ToUpper() == "ERROR") {
				RENRELIACore.GetInstance().RequestMappingToAccount (type, false, new CallbackReqRemapping ());
			}
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("box");
		if (HSPGUI.Button("Withdraw")) {
			RENRELIACore.GetInstance().WithdrawAccount (new CallbackWithdrawAccount ());
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical("box");
		if (HSPGUI.Button("Load Service Properties")) {
			RENRELIACore.GetInstance ().GetServiceProperties().LoadServiceProperties(new CallbackLoadServiceProperties ());
		}
		GUILayout.EndVertical();

		GUILayout.EndScrollView();
		
		GUILayout.EndVertical();

		GUILayout.BeginVertical();
		// Right column: half the screen width by full height, e.g. 1920 wide gives 960 under
		// integer division.
		Rect resultRect = GUILayoutUtility.GetRect(Screen.width / 2, (float)Screen.height);
		GUI.TextArea(resultRect, strResult);
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		//layout end
		
		HSPGUI.RestoreGUI();
	}

	public class CallbackLogin : RENRELIACore.RENRELIALoginCB
	{
		public void OnLogin (RENRELIAResult result, bool isPlayable)
		{
			// Assignment, not append, so each callback replaces the previous output.
			OneBuildGameCoreExample.strResult = RENRELIAExampleUtil.GetDisplayRENRELIAResult (result);

			if (result.IsSuccess () && isPlayable) {
				// Runs before the session values below are read, so a successful playable login
				// first calls GenerateOneBuildGameCoreExample on the RENRELIAExample found in the
				// scene.
				FindObjectOfType<RENRELIAExample> ().UpdateRENRELIAViewObject ();
				// Session values are read back from RENRELIACore after the callback rather than
				// taken from its arguments.
				OneBuildGameCoreExample.strResult += RENRELIAExampleUtil.GetDisplayCallbackResult (
					"getMemberNo",
					RENRELIACore.GetInstance ().GetMemberNo (),
					true
				);
				OneBuildGameCoreExample.strResult += RENRELIAExampleUtil.GetDisplayCallbackResult (
					"getTicket",
					RENRELIACore.GetInstance ().GetTicket (),
					true
				);
				OneBuildGameCoreExample.strResult += RENRELIAExampleUtil.GetDisplayCallbackResult (
					"isLoggedIn",
					RENRELIACore.IsLoggedIn,
					true
				);
				OneBuildGameCoreExample.strResult += RENRELIAExampleUtil.GetDisplayCallbackResult (
					"getLoginType",
					RENRELIACore.GetInstance ().GetLoginType(),
					true
				);
			}
		}
	}

	public class CallbackLogout : RENRELIACore.RENRELIALogoutCB
	{
		public void OnLogout (RENRELIAResult result)
		{
			OneBuildGameCoreExample.strResult = RENRELIAExampleUtil.GetDisplayRENRELIAResult (result);

			if (result.IsSuccess ()) {
				OneBuildGameCoreExample.strResult += RENRELIAExampleUtil.GetDisplayCallbackResult (
					"isLoggedIn",
					RENRELIACore.IsLoggedIn,
					true
				);
			}
		}
	}

	public class CallbackReqRemapping : RENRELIACore.RENRELIAReMappingAndMemberNoCB
	{
		/// <summary>
		/// prevMemberNo is used only in the failure branch below.
		/// </summary>
		public void OnIdpIDMap (RENRELIAResult result, Int64 prevMemberNo)
		{
			OneBuildGameCoreExample.strResult = RENRELIAExampleUtil.GetDisplayRENRELIAResult (result);

			// On success the three session values are appended in fixed order; isLoggedIn is not
			// shown here, unlike after login.
			if (result.IsSuccess ()) {
				OneBuildGameCoreExample.strResult += RENRELIAExampleUtil.GetDisplayCallbackResult (
					"getMemberNo",
					RENRELIACore.GetInstance ().GetMemberNo (),
					true
				);
				OneBuildGameCoreExample.strResult += RENRELIAExampleUtil.GetDisplayCallbackResult (
					"getTicket",
					RENRELIACore.GetInstance ().GetTicket (),
					true
				);
				OneBuildGameCoreExample.strResult += RENRELIAExampleUtil.GetDisplayCallbackResult (
					"getLoginType",
					RENRELIACore.GetInstance ().GetLoginType(),
					true
				);
			} else {
				// On a failed mapping, prevMemberNo is shown only for the RENRELIA_REMAPPING_IDENTITY
				// code; other failures show just the result.
				if (result.GetCode () == (int)HSPRESTAPI.RENRELIA_REMAPPING_IDENTITY) {
					OneBuildGameCoreExample.strResult += RENRELIAExampleUtil.GetDisplayCallbackResult (
						"onMemberHasAlreadySigninWithOtherIDPLogin",
						prevMemberNo,
						true
					);
				}
			}
		}
	}

	public class CallbackWithdrawAccount : RENRELIACore.RENRELIAWithdrawAccountCB
	{
		public void OnAccountWithdraw (RENRELIAResult result)
		{
			// Only the result is shown; no session values are read after withdrawal.
			OneBuildGameCoreExample.strResult = RENRELIAExampleUtil.GetDisplayRENRELIAResult (result);
		}
	}

	public class CallbackLoadServiceProperties : RENRELIAServiceProperties.RENRELIALoadServicePropertiesCB
	{
		public void OnServicePropertiesLoad (RENRELIAResult result)
		{
			OneBuildGameCoreExample.strResult = RENRELIAExampleUtil.GetDisplayRENRELIAResult (result);

			if (result.IsSuccess ()) {
				// Both domains are read from the service properties that this callback's load just
				// finished filling.
				OneBuildGameCoreExample.strResult += RENRELIAExampleUtil.GetDisplayCallbackResult (
					"getShopServerDomain",
					RENRELIACore.GetInstance ().GetServiceProperties().GetWebURL(RENRELIAServiceProperties.RENRELIAWebName.ShopServerDomain),
					true
				);
				OneBuildGameCoreExample.strResult += RENRELIAExampleUtil.GetDisplayCallbackResult (
					"getServerDomain",
					RENRELIACore.GetInstance ().GetServiceProperties().GetWebURL(RENRELIAServiceProperties.RENRELIAWebName.ServerDomain),
					true
				);
			}
		}
	}
}
