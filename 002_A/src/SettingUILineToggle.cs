/*
 * Drives one settings row made of a checked/unchecked pair of alpha toggles, a scale button and an
 * optional callback. Awake caches the button and both toggles, so it must run before createUI,
 * setState, setDimmed or isDisable are used.
 */
using UnityEngine;

public class SettingUILineToggle : MonoBehaviour 
{
	private UI_TweenScaleButton	m_UI_TweenScaleButton;
	
	private ToggleTweenAlpha	m_ToggleTweenAlpha_Check;
	private ToggleTweenAlpha	m_ToggleTweenAlpha_Unheck;
	
	private CallbackHandler 	m_callbackHandler;
	
	/// <summary>
	/// Starts false and is only compared when setState is called with tween.
	/// </summary>
	private bool				m_state;
	
	void Awake()
	{
		m_UI_TweenScaleButton		= transform.FindChild( "Toggle_FunctionOff" ).GetComponent<UI_TweenScaleButton>();
		m_ToggleTweenAlpha_Unheck 	= transform.FindChild( "SettingWindow_Button_CheckOff" ).GetComponent<ToggleTweenAlpha>();
		m_ToggleTweenAlpha_Check 	= transform.FindChild( "SettingWindow_Button_CheckOn" ).GetComponent<ToggleTweenAlpha>();
	}
	
	public void createUI( string iconName, string text, bool isChecked = false, CallbackHandler callbackHandler = null, bool enabale = true )
	{
		m_callbackHandler = callbackHandler;
		
		transform.FindChild( "Icon" ).GetComponent<UISprite>().spriteName = iconName;
		transform.FindChild( "Button_text" ).GetComponent<UILabel>().text = text;
		
		// Only touch is affected here; colors stay as they are until setDimmed or isDisable is
		// used.
		m_UI_TweenScaleButton.EnableTouch( enabale );
		
		setState(isChecked);
	}
	
	public void setDimmed( bool enabled )
	{
		if( enabled )
		{
			transform.FindChild( "Icon" ).GetComponent<UISprite>().color = Color.white;
			transform.FindChild( "Button_text" ).GetComponent<UILabel>().color = Color.white;
			m_UI_TweenScaleButton.SetDimmed( enabled );
		}
		else
		{
			// When not enabled, the icon and text are grayed to 153/255; both branches forward the
			// flag to the button.
			transform.FindChild( "Icon" ).GetComponent<UISprite>().color = new Color(153f / 255f, 153f / 255f, 153f / 255f);
			transform.FindChild( "Button_text" ).GetComponent<UILabel>().color = new Color(153f / 255f, 153f / 255f, 153f / 255f);
			m_UI_TweenScaleButton.SetDimmed( enabled );
		}
	}
	
	public void setState( bool check, bool tween = false ){
		
		if( tween )
		{
			// Without tween the state is always reapplied, which lets createUI set the initial
			// look even when isChecked equals the stored false.
			if( m_state == check ) return;
		}
		
		m_state = check;
		
		if( check )
		{
			m_ToggleTweenAlpha_Unheck.ChangeTo( false, !tween);
			m_ToggleTweenAlpha_Check.ChangeTo( true, !tween);
		}
		else
		{
			m_ToggleTweenAlpha_Unheck.ChangeTo( true, !tween);
			m_ToggleTweenAlpha_Check.ChangeTo( false, !tween);
		}
		
	}
	
	public void TouchToggleButton( GameObject sender )
	{
		if( m_callbackHandler != null )
			m_callbackHandler.Callback( sender );
	}

	/// <summary>
	/// A disabled row is dimmed and takes no touch.
	/// </summary>
	public bool isDisable
	{
		set
		{
			// Disabling grays the row and stops touches; enabling restores white and touch.
			setDimmed( !value );
			m_UI_TweenScaleButton.EnableTouch( !value );
		}
	}
}
