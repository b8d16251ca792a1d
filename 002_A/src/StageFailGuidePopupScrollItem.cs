/*
 * One row of the stage-fail guide popup. Awake finds the description and two button labels by
 * child name. SetData copies a guide's texts and callback, and TouchMoveUIButton calls that
 * callback with true if one was set.
 */
using UnityEngine;

public class StageFailGuidePopupScrollItem : MonoBehaviour 
{
	UILabel _description;
	UILabel _button1Text;
	UILabel _button2Text;

	CallbackHandler _callback;
	
	void Awake()
	{
		_description = transform.FindChild("TXT_Description").GetComponent<UILabel>();
		_button1Text = transform.FindChild("TXT_BTN_Text1").GetComponent<UILabel>();
		_button2Text = transform.FindChild("TXT_BTN_Text2").GetComponent<UILabel>();
	}

	public void SetData( StageFailGuidePopupUI.StageFailGuide data)
	{
		_description.text = data.description;
		_button1Text.text = data.buttonString1;
		_button2Text.text = data.buttonString2;
		_callback = data.touchCallback;
	}
	
	public void TouchMoveUIButton()
	{
		if( null != _callback) {
			_callback.Callback( true );
		}
	}
}
