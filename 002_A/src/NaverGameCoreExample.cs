/*
 * Builds an on-screen test panel for the RENRELIACore login service: buttons start login, logout,
 * account remapping, account withdrawal and service-property loading, each passing a nested
 * callback object. Every callback overwrites the shared static _LastLogText with the formatted
 * result and, on success, appends account details; OnGUI draws that text in the right half of the
 * screen each frame. The panel and the RENRELIAExample menu enable and disable each other, so only
 * one of them draws at a time.
 */
using System;

using UnityEngine;

public class NaverGameCoreExample : MonoBehaviour
{	
	/// <summary>
	/// Scroll offset of the button list; OnGUI changes it both through touch drags and through the
	/// value BeginScrollView returns.
	/// </summary>
	Vector2	_srcListScrollViewScrollPos = Vector2.zero;
	
	/// <summary>
	/// Typed by the user; only "TICKET" or "AUTHCODE" in any letter case start a remapping request.
	/// </summary>
	string _issueCodeType = "AUTHCODE";

	/// <summary>
	/// Index into _oauthType as returned by the selection grid; Login compares it with the NAVER
	/// enum value cast to int.
	/// </summary>
	int _oauthTypeSelected;
	string[] _oauthType = new string[]
	{
		RENRELIACore.HSPOAuthProviderType.NAVER.ToString(),
		RENRELIACore.HSPOAuthProviderType.FACEBOOK.ToString(),
	};
	
	/// <summary>
	/// Static so the nested callback classes, which hold no reference to this component, can write
	/// the text that OnGUI displays.
	/// </summary>
	static string _LastLogText = string.Empty;
	
	void Awake()
	{
		// The component starts enabled or disabled according to the shared example flag.
		enabled = RENRELIAExampleUtil.GameCoreExampleEnabled;
	}
	
	void Update()
	{
		// Space hands control from the RENRELIAExample menu on the same GameObject to this panel.
		if( Input.GetKeyDown( KeyCode.Space ) )
		{
			GetComponent<RENRELIAExample>().enabled = false;
			enabled = true;
		}
	}

	void OnApplicationPause( bool isPaused )
	{
		if( null != RENRELIACore.GetInstance() )
		{
			// Runs only on resume (isPaused false) while already logged in, logging in again with
			// the configured resume value and no callback.
			if( true == RENRELIACore.IsLoggedIn && ( false == isPaused ) )
			{
				RENRELIACore.GetInstance().Login( RENRELIAExampleUtil.GameCoreExampleAutoLoginForResume, null );
			}
		}
	}

	void OnGUI()
	{
		HSPGUI.SetGUI();
		
		GUILayout.Space( HSPGUI.GUIPixelGap );
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();

		// A vertical drag of the first touch moves the list directly, adding the frame's delta to
		// the scroll offset.
		if( 0 < Input.touchCount )
		{
			Touch touch = Input.GetTouch(0);
			if( TouchPhase.Moved == touch.phase )
			{
				_srcListScrollViewScrollPos.y += Input.GetTouch(0).deltaPosition.y;
			}
		}
		
		// Assigning the returned offset back keeps scrolling done by the scrollbar or mouse.
		_srcListScrollViewScrollPos = GUILayout.BeginScrollView( _srcListScrollViewScrollPos, GUILayout.MinWidth( HSPGUI.MenuWidth ) );
		{			
			if( HSPGUI.Button( "Return to Menu" ) )
			{
				// Reverses the Space-key switch, giving drawing back to the menu.
				GetComponent<RENRELIAExample>().enabled = true;
				enabled = false;
			}
		
			GUILayout.Space( HSPGUI.GUIPixelGap );
			GUILayout.BeginVertical( "box" );
			{
				_oauthTypeSelected = HSPGUI.SelectionGrid( _oauthTypeSelected, _oauthType, 1, GUILayout.Width( Screen.width / 2 ) );
				if( HSPGUI.Button( "Login" ) )
				{
					RENRELIACore.HSPOAuthProviderType oauthProviderType = RENRELIACore.HSPOAuthProviderType.FACEBOOK;
					// Only an index equal to the NAVER value picks NAVER; any other index keeps
					// the FACEBOOK default.
					switch( _oauthTypeSelected )
					{
						case (int)RENRELIACore.HSPOAuthProviderType.NAVER: oauthProviderType = RENRELIACore.HSPOAuthProviderType.NAVER; break;
					}
					
					RENRELIACore.GetInstance().Login( oauthProviderType, new CallbackLogin() );
				}				
			}
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical( "box" );
			{
				if( HSPGUI.Button( "Logout" ) )
				{
					RENRELIACore.GetInstance().Logout( new CallbackLogout() );
				}
			}
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical( "box" );
			{
				HSPGUI.TextField( "Type : ", ref _issueCodeType );
				if( HSPGUI.Button( "ReqRemapping" ) )
				{
					// ToUpper makes the match case-insensitive, so "ticket" also selects the
					// ticket type; any other text sends no request.
					if( "TICKET" == _issueCodeType.ToUpper() )
					{
						RENRELIACore.GetInstance().RequestMappingToAccount( RENRELIACore.RENRELIAMappingType.RENRELIA_MAPPING_CODE_TYPE_TICKET, true, new CallbackReqRemapping() );
					}
					else if( "AUTHCODE" == _issueCodeType.ToUpper() )
					{
						RENRELIACore.GetInstance().RequestMappingToAccount( RENRELIACore.RENRELIAMappingType.RENRELIA_MAPPING_CODE_TYPE_AUTH_CODE, true, new CallbackReqRemapping() );
					}
				}
			}
			GUILayout.EndVertical();

			GUILayout.BeginVertical( "box" );
			{
				if( HSPGUI.Button( "Leave Game" ) )
				{
					RENRELIACore.GetInstance().WithdrawAccount( new CallbackWithdrawAccount() );
				}
			}
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical( "box" );
			{
				if( HSPGUI.Button( "LoadServiceProperties" ) )
				{
					RENRELIACore.GetInstance().GetServiceProperties().LoadServiceProperties( new CallbackLoadServiceProperties() );
				}				
			}
			GUILayout.EndVertical();		
		}
		GUILayout.EndScrollView();
		
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical();
		// Reserves half the screen width and the full height for the log area beside the scroll
		// list.
		Rect r = GUILayoutUtility.GetRect( Screen.width / 2, Screen.height );			
		GUI.TextArea( r, _LastLogText );
		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();
		
		// Pairs with SetGUI at the top of OnGUI, so both run every frame.
		HSPGUI.RestoreGUI();
	}

	public class CallbackLogin : RENRELIACore.RENRELIALoginCB
	{
		public void OnLogin( RENRELIAResult result, bool isPlayable )
		{
			// Each result first replaces the previous log text; details are appended below it.
			_LastLogText = RENRELIAExampleUtil.GetDisplayRENRELIAResult( result );
			if( result.IsSuccess() )
			{
				Debug.Log( "Login OK" );
				
				// Assumes an RENRELIAExample exists in the scene; FindObjectOfType returns null
				// otherwise.
				FindObjectOfType<RENRELIAExample>().UpdateRENRELIAViewObject();
				
				_LastLogText += RENRELIAExampleUtil.GetDisplayCallbackResult( "MemberNo", RENRELIACore.GetInstance().GetMemberNo(), true );
				_LastLogText += RENRELIAExampleUtil.GetDisplayCallbackResult( "UniqueID", RENRELIACore.GetInstance().GetTicket(), true );
				_LastLogText += RENRELIAExampleUtil.GetDisplayCallbackResult( "IsLoggedIn", RENRELIACore.IsLoggedIn, true );
				_LastLogText += RENRELIAExampleUtil.GetDisplayCallbackResult( "LoginType", RENRELIACore.GetInstance().GetLoginType(), true );
			}
			else if( RENRELIAResult.CODE_NAVER_ERROR == result.GetCode() )
			{
				// A NAVER error with the platform detail code only logs a warning; other failures
				// show just the result text.
				if( RENRELIAResult.DETAIL_CODE_PLATFORM_ERROR == result.GetDetailCode() )
				{
					Debug.LogWarning( "Need NaverLogin (ID/Password)." );
				}
			}
		}		
	}
	
	public class CallbackLogout : RENRELIACore.RENRELIALogoutCB
	{
		public void OnLogout( RENRELIAResult result )
		{
			_LastLogText = RENRELIAExampleUtil.GetDisplayRENRELIAResult( result );
			if( result.IsSuccess() )
			{
				Debug.Log( "Logout OK" );
				
				_LastLogText += RENRELIAExampleUtil.GetDisplayCallbackResult( "IsLoggedIn", RENRELIACore.IsLoggedIn, true );
			}
		}
	}
		
	public class CallbackReqRemapping : RENRELIACore.RENRELIAReMappingAndMemberNoCB
	{
		public void OnIdpIDMap( RENRELIAResult result, long prevMemberNo )
		{
			_LastLogText = RENRELIAExampleUtil.GetDisplayRENRELIAResult( result );
			if( result.IsSuccess() )
			{
				Debug.Log( "OnIdpIDMap OK" );
				
				_LastLogText += RENRELIAExampleUtil.GetDisplayCallbackResult( "MemberNo", RENRELIACore.GetInstance().GetMemberNo(), true );
				_LastLogText += RENRELIAExampleUtil.GetDisplayCallbackResult( "UniqueID", RENRELIACore.GetInstance().GetTicket(), true );
				_LastLogText += RENRELIAExampleUtil.GetDisplayCallbackResult( "LoginType", RENRELIACore.GetInstance().GetLoginType(), true );
			}
			else if( RENRELIAResult.CODE_CANCEL_IDMAP == result.GetCode() )
			{
				Debug.LogWarning( "User cancelled." );
				
				// On cancellation the member number from before the mapping attempt is appended.
				_LastLogText += RENRELIAExampleUtil.GetDisplayCallbackResult( "PrevMemberNo", prevMemberNo, true );
			}
		}
	}
	
	public class CallbackWithdrawAccount : RENRELIACore.RENRELIAWithdrawAccountCB
	{
		public void OnAccountWithdraw( RENRELIAResult result )
		{
			// Only the result is shown; no account state is read afterwards.
			_LastLogText = RENRELIAExampleUtil.GetDisplayRENRELIAResult( result );	
		}
	}

	public class CallbackLoadServiceProperties : RENRELIAServiceProperties.RENRELIALoadServicePropertiesCB
	{
		public void OnServicePropertiesLoad( RENRELIAResult result )
		{
			_LastLogText = RENRELIAExampleUtil.GetDisplayRENRELIAResult( result );
			
			// The web URLs are read from the service properties after loading, whether or not the
			// result was a success.
			_LastLogText += RENRELIAExampleUtil.GetDisplayCallbackResult( 
							"WebMain", RENRELIACore.GetInstance().GetServiceProperties().GetWebURL( RENRELIAServiceProperties.RENRELIAWebName.MAIN ), true );
			_LastLogText += RENRELIAExampleUtil.GetDisplayCallbackResult( 
							"WebLogout", RENRELIACore.GetInstance().GetServiceProperties().GetWebURL( RENRELIAServiceProperties.RENRELIAWebName.LOGOUT ), true );					
		}
	}	
}
