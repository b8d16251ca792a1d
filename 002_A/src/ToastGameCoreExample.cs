/*
 * Drives a debug menu for the account calls of RENRELIACore: login, logout, mapping to another
 * account type, withdrawal and loading service properties. Each OnGUI button starts one call and
 * passes a fresh instance of the matching nested callback class. When the reply arrives, that
 * callback overwrites the static logStr, which the text area on the right shows on the following
 * frames. Only one result is visible at a time, because every callback starts by replacing logStr.
 * Awake, the Escape key and the Back button switch between this component and RENRELIAExample, and
 * resuming the app while logged in repeats the login without logging it.
 */
using UnityEngine;

public class ToastGameCoreExample : MonoBehaviour
{
	/// <summary>
	/// Static because the nested callback classes hold no reference to this component yet must
	/// write the text the log pane shows.
	/// </summary>
	private static string logStr = string.Empty;

	private Vector2 scrollPosition1;
	private int selectedItem = 0;
	/// <summary>
	/// Order matters here: index 0 is USERID and index 1 is TWITTER_USERID, which matches the cases
	/// of the RunReqMapping switch in OnGUI.
	/// </summary>
	private string[] selectionStrings = new string[] { RENRELIACore.RENRELIAMappingType.USERID.ToString(), RENRELIACore.RENRELIAMappingType.TWITTER_USERID.ToString() };

	public ToastGameCoreExample()
	{
		scrollPosition1 = Vector2.zero;		
	}

	void Awake()
	{
		// The component starts enabled only when RENRELIAExampleSample.isExampleSample is true.
		// Otherwise it stays disabled until something enables it.
		enabled = RENRELIAExampleSample.isExampleSample;
	}
	
	// Update is called once per frame
	void Update()
	{
		// On key down "Escape".
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GetComponent<RENRELIAExample>().enabled = true;
			enabled = false;
		}
	}

	/// <summary>
	/// Raises the SystemApp Pause events.
	/// </summary>
	/// <param name="isPaused">If set to <c>true</c> is paused.</param>
	private void OnApplicationPause(bool isPaused)
	{
		if(RENRELIACore.GetInstance() != null)
		{
			// Login is repeated only on resume (isPaused false) of a session that is already
			// logged in. The null callback means its result never reaches logStr.
			if(RENRELIACore.IsLoggedIn && !isPaused)
			{
				RENRELIACore.GetInstance().Login(true, null, null);
			}
		}
	}

	/// <summary>
	/// Implementation of the callback to the login.
	/// </summary>
	public class CallbackLogin : RENRELIACore.RENRELIALoginCB
	{
		public void OnLogin(RENRELIAResult result, bool isPlayable)
		{
			logStr = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);
			if(result.IsSuccess())
			{
				// On success the RENRELIAExample view is refreshed before the member number,
				// ticket, login state and login type are appended to the log.
				Object.FindObjectOfType<RENRELIAExample>().UpdateRENRELIAViewObject();
				logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("  MemberNo", RENRELIACore.GetInstance().GetMemberNo());
				logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("Ticket", RENRELIACore.GetInstance().GetTicket());
				logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("IsLoggedIn", RENRELIACore.IsLoggedIn);
				logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("loginType", RENRELIACore.GetInstance().GetLoginType());
				return;
			}
			
			// When the result is not a success, the log keeps only the result line written above.
			var code = result.GetCode();
			if(code == Const.Code.Login.FAILURE)
			{
				var detailCode = result.GetDetailCode();
				if(detailCode == Const.DetailCode.Login.GUEST_LOGIN)
				{
				}
				return;
			}
		}
	}

	/// <summary>
	/// Implementation of the callback to the Logout.
	/// </summary>
	public class CallbackLogout : RENRELIACore.RENRELIALogoutCB
	{
		public void OnLogout(RENRELIAResult result)
		{
			logStr = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);
			if(result.IsSuccess())
			{
				logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("IsLoggedIn", RENRELIACore.IsLoggedIn);
			}	
		}
	}

	/// <summary>
	/// Implementation of the callback to the RequestMapping.
	/// </summary>
	public class CallbackReqMapping : RENRELIACore.RENRELIARequestMappingToAccountCB
	{
		/// <summary>
		/// Fills the log the same way as a successful login, so the member number and login type
		/// after mapping can be checked. It does not refresh the RENRELIAExample view.
		/// </summary>
		public void OnIdpIDMap (RENRELIAResult result)
		{
			logStr = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);
			if(result.IsSuccess())
			{
				logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("  MemberNo", RENRELIACore.GetInstance().GetMemberNo());
				logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("Ticket", RENRELIACore.GetInstance().GetTicket());
				logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("IsLoggedIn", RENRELIACore.IsLoggedIn);
				logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("loginType", RENRELIACore.GetInstance().GetLoginType());
			}
		}
	}

	/// <summary>
	/// Implementation of the callback to the WithdrawAccount.
	/// </summary>
	public class CallbackWithdrawAccount :RENRELIACore.RENRELIAWithdrawAccountCB
	{
		public void OnAccountWithdraw (RENRELIAResult result)
		{
			logStr = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);
		}	
	}

	/// <summary>
	/// Implementation of the callback to the LoadServiceProperties.
	/// </summary>
	public class CallbackLoadServiceProperties : RENRELIAServiceProperties.RENRELIALoadServicePropertiesCB
	{

		public void OnServicePropertiesLoad (RENRELIAResult result)
		{
			logStr = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);
			// The two URLs are read and appended after the result line whatever the result.
			logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("GameResetPasswordURL", RENRELIACore.GetInstance().GetServiceProperties().GetWebURL(RENRELIAServiceProperties.RENRELIAWebName.RESET_PASSWORD));
			logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("GameAccountCreateURL", RENRELIACore.GetInstance().GetServiceProperties().GetWebURL(RENRELIAServiceProperties.RENRELIAWebName.NEW_ACCOUNT));
		}	
	}

	void OnGUI ()
	{
		HSPGUI.BeginGUI ();

		//============================ [ Menu ] ============================
		GUILayout.Space (RENRELIAExample.ScreenSpace);

		GUILayout.BeginHorizontal ();
		GUILayout.BeginVertical ();

		//------------------Start Scroll View--------------
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Moved) {
				// A one-finger drag moves the scroll view by the touch's vertical delta. The
				// change is applied before BeginScrollView so the new position takes effect this
				// frame.
				scrollPosition1.y += Input.GetTouch(0).deltaPosition.y;
			}
		}
		scrollPosition1 = GUILayout.BeginScrollView (scrollPosition1, GUILayout.MinWidth(HSPGUI.MenuWidth));
		{
			if (HSPGUI.Button ("<< Back")) { GetComponent<RENRELIAExample> ().enabled = true; enabled = false; }
		}
		#region ここからメニューの追加

		GUILayout.Space (RENRELIAExample.ScreenSpace);

		//------------------Login--------------
		GUILayout.BeginVertical(HSPGUI.SubMenuStyle);

		// Login
		if (HSPGUI.Button ("RunLogin")){
			RENRELIACore.GetInstance ().Login (true, new CallbackLogin (), null);
		}
		GUILayout.EndVertical ();

		//------------------Logout--------------
		GUILayout.BeginVertical(HSPGUI.SubMenuStyle);

		// Logout
		if (HSPGUI.Button ("RunLogout")){
			RENRELIACore.GetInstance ().Logout (new CallbackLogout());
		}
		GUILayout.EndVertical ();

		//----------------ReqMapping-----------
		GUILayout.BeginVertical(HSPGUI.SubMenuStyle);
		
		// MappingType Select
		selectedItem = HSPGUI.SelectionGrid(selectedItem, selectionStrings, 1,GUILayout.Width(Screen.width/2));

		// ReqMapping
		if (HSPGUI.Button ("RunReqMapping")){
			// choosed which type to map
			var typeName = RENRELIACore.RENRELIAMappingType.USERID;
			// Cases 0 and 1 set a type explicitly; any other index falls through and keeps USERID.
			switch(selectedItem)
			{
			case 0:
				typeName = RENRELIACore.RENRELIAMappingType.USERID;
				break;
			case 1:
				typeName = RENRELIACore.RENRELIAMappingType.TWITTER_USERID;
				break;
			default:
				break;
			}
			RENRELIACore.GetInstance ().RequestMappingToAccount (typeName, new CallbackReqMapping());
		}
		GUILayout.EndVertical ();
		// RequestMapping End

		//------------------Withdraw--------------
		GUILayout.BeginVertical(HSPGUI.SubMenuStyle);

		// WithdrawAccount
		if (HSPGUI.Button ("WithdrawAccount")){
			RENRELIACore.GetInstance ().WithdrawAccount (new CallbackWithdrawAccount ());
		}
		GUILayout.EndVertical ();
		// Withdraw End
		
		//------------------LoadServiceProperties--------------
		GUILayout.BeginVertical(HSPGUI.SubMenuStyle);

		// LoadServiceProperties
		if (HSPGUI.Button ("LoadServiceProperties")){
			RENRELIACore.GetInstance ().GetServiceProperties ().LoadServiceProperties (new CallbackLoadServiceProperties());
		}
		GUILayout.EndVertical ();
		// LoadServiceProperties End

		#endregion
		// Scroll View end
		GUILayout.EndScrollView ();

		// Closes the left column. The sub-menu blocks and the scroll view above must already be
		// closed, in reverse order of opening, for GUILayout's groups to balance.
		GUILayout.EndVertical ();
		GUILayout.BeginVertical ();

		// API Result.
		var rect = GUILayoutUtility.GetRect (Screen.width / 3, Screen.height);
		// Shows logStr in an area a third of the screen wide and as tall as the screen, redrawn
		// every frame from the static string.
		var tmpStr = GUI.TextArea (rect, logStr);

		GUILayout.EndVertical ();
		GUILayout.EndHorizontal();
		//============================ [ Menu ] ============================

		HSPGUI.RestoreGUI();
	}
}
