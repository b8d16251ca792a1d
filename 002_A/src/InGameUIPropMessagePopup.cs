/*
 * Shows a timed popup of a message on a background, with an optional item icon and an optional
 * Jack icon, using NGUI tweens to fade it in and out. Awake caches the tweens and builds the icon
 * table. ShowPropPopup places the popup, calls InitPropPopup to reset the label and icon, starts
 * the fade-in tweens and schedules HidePropPopup. When the background fade-out finishes,
 * HidePropPopupCallback runs the caller's callback. InitPropPopup sets _isUseMessage and
 * _isIconShowed, which the show and hide steps then read.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameUIPropMessagePopup : MonoBehaviour
{
	/// <summary>
	/// Seconds from ShowPropPopup until HidePropPopup runs through Invoke.
	/// </summary>
	const float _fDURATION = 2;

	public UISprite propIconSprite;
	public UILabel messageLabel;
	public GameObject messageBG;
	public Transform jackIcon;

	/// <summary>
	/// Used when the caller passes no message, so the default key is shown; _rewardColor is used
	/// for caller-supplied text.
	/// </summary>
	Color _normalColor = new Color(0.4039f, 0.2353f, 0.1412f);
	Color _rewardColor = new Color(0.4549f, 0.0431f, 0.0157f);

	/// <summary>
	/// Sprite names for prop types, used only when the caller gives no itemIconName; all entries
	/// except the watch-ad one are added only if propIconSprite is assigned.
	/// </summary>
	Dictionary<InGameUIControl.PROP_TYPE, string> _iconDicts = new Dictionary<InGameUIControl.PROP_TYPE, string>();

	TweenAlpha _mainTween;
	TweenAlpha _messageTween;
	TweenAlpha _propIconTween;
	TweenAlpha _jackIconTween;
	TweenPosition _propIconPositionTween;
	AnimationCurve _animationCurve;
	/// <summary>
	/// True when the message was empty; the label then shows the "L_PROP_USE_MESSAGE" key in the
	/// normal colour and pulses with a ping-pong tween.
	/// </summary>
	bool _isUseMessage;

	CallbackHandler _hiddenCallback;

	TweenScale _sacleTween;
	/// <summary>
	/// Set by InitPropPopup; HidePropPopup fades the icon tween only when this is true.
	/// </summary>
	bool _isIconShowed;

	void Awake()
	{
		// Initialize the buff name dict
		_iconDicts.Add(InGameUIControl.PROP_TYPE.PROP_FREE_WATCH_AD, "3006_2");                   // IAP_pet_sockBuy_Icon

		// Initialize TweenAlphas
		_mainTween = this.messageBG.GetComponent<TweenAlpha>();
		_messageTween = this.messageLabel.gameObject.GetComponent<TweenAlpha>();
		if(null != this.jackIcon)
		{
			_jackIconTween = this.jackIcon.GetComponent<TweenAlpha>();
		}

		if(null != this.propIconSprite)
		{
			_iconDicts.Add(InGameUIControl.PROP_TYPE.PROP_DIAMOND, "9907");                           // Diamond icon
			_iconDicts.Add(InGameUIControl.PROP_TYPE.PROP_PROGRESS, "9912");                          // Progress icon
			_iconDicts.Add(InGameUIControl.PROP_TYPE.PROP_PROGRESS_JACK, "9912");                     // Progress icon , but should show a popup with Jack
			_iconDicts.Add(InGameUIControl.PROP_TYPE.PROP_UNLIMITLIVES, "Icon_Item_UnlimitLives");    // Unlimit lives icon
			_iconDicts.Add(InGameUIControl.PROP_TYPE.BUFF_LOLLIPOP_HAMMER, "2001_blue");              // Lollipop Hammer icon
			_iconDicts.Add(InGameUIControl.PROP_TYPE.BUFF_FISH_HOOK, "2002_blue");                    // Fish hook icon
			_iconDicts.Add(InGameUIControl.PROP_TYPE.BUFF_SUGAR_HIGH_FEVER, "2003_Blue");             // Reverse sugar high fever icon
			_iconDicts.Add(InGameUIControl.PROP_TYPE.BUFF_SUGAR_HIGH_LOW_FEVER, "2004_Blue");         // Remove low fever icon
			_iconDicts.Add(InGameUIControl.PROP_TYPE.BUFF_PINWHEEL, "2005_Stir");                     // Low fever icon
			_iconDicts.Add(InGameUIControl.PROP_TYPE.BUFF_PINWHEEL_BOMB, "2007_Stir");                // Burst icon
			_iconDicts.Add(InGameUIControl.PROP_TYPE.BUFF_FEVER, "2008_Stir");                        // Sprinkle icon
			_iconDicts.Add(InGameUIControl.PROP_TYPE.BUFF_FAIRY_SPARKLES_REFILL, "2009_Sweep");       // Sweep icon

			_propIconTween = this.propIconSprite.gameObject.GetComponent<TweenAlpha>();
			_propIconPositionTween = this.propIconSprite.gameObject.GetComponent<TweenPosition>();
			// Kept so ShowPropPopup can put the same curve back on every play.
			_animationCurve = _propIconPositionTween.animationCurve;

			// Taken before the icon is ever moved, so InitPropPopup can put the icon back after it
			// was parked at UI_HIDE_POS.
			_defaultIconPos = this.propIconSprite.transform.localPosition;
		}

		messageBG.SetActive(false);
		this.messageLabel.gameObject.SetActive(false);

		// Added disabled so it does nothing until ScaleDown; InitPropPopup disables it again and
		// resets the scale to one.
		_sacleTween = this.gameObject.AddComponent<TweenScale>();
		_sacleTween.enabled = false;
	}
		
	/// <summary>
	/// Pads short text with full-width spaces on both sides so it sits near the middle. Length is
	/// measured after NGUITools.StripSymbols, but the padding is added to the unstripped string.
	/// Example: a limit of 25 and a stripped length of 15 give diff 10 and half 5; the first loop
	/// runs for i = 0, 2, 4 and prepends 3 spaces, and the second runs for 5, 7, 9 and appends 3.
	/// </summary>
	void SetLabel(string str)
	{
		string labelStr = NGUITools.StripSymbols(str);

		int standardTextLength = 25;
		if(Language.JA == GameDB.lang)
		{
			standardTextLength = 25;
		}
		else if(Language.TC == GameDB.lang)
		{
			// TC text gets a longer limit, so more padding is added; JA keeps the default 25.
			standardTextLength = 28;
		}

		int labelLength = labelStr.Length;
		if(labelLength < standardTextLength)
		{
			int diff = standardTextLength - labelLength;
			int half = diff/2;
			// Stepping by two adds one pad character for every two missing characters.
			for(int i = 0; i < half; i += 2)
			{
				str = "　" + str;
			}
				
			for(int i = half; i < diff; i += 2)
			{
				str += "　";
			}
		}
		this.messageLabel.text = str;

	}

	/// <summary>
	/// Squashes the popup to 40% height over 0.4 s; the next InitPropPopup undoes this.
	/// </summary>
	public void ScaleDown()
	{
		this._sacleTween.enabled = true;
		this._sacleTween.Reset();
		this._sacleTween.to = new Vector3(1f, 0.4f, 1f);
		this._sacleTween.duration = 0.4f;
		this._sacleTween.Play();
	}

	/// <summary>
	/// Resets the label, colour and icon, and leaves the background and label hidden with their
	/// tweens disabled. With forCreation, the icon is parked at UI_HIDE_POS even when it has a
	/// sprite.
	/// </summary>
	public void InitPropPopup(InGameUIControl.PROP_TYPE propType, string message="", string itemIconName="", bool forCreation = false, int labelHeight = 50)
	{
		_sacleTween.enabled = false;

		this.transform.localScale = Vector3.one;

		// Check label content
		_isUseMessage = message.Equals(string.Empty);
		Color color = (_isUseMessage) ? _normalColor : _rewardColor;

		// Set property message
		message = (_isUseMessage)?"L_PROP_USE_MESSAGE": message;

		SetLabel(message);
		this.messageLabel.color = color;
		this.messageLabel.height = labelHeight;
		messageBG.SetActive(false);
		this.messageLabel.gameObject.SetActive(false);

		_mainTween.enabled = false;
		_messageTween.enabled = false;

		// Initial the propIconTween
		if(null != this.propIconSprite)
		{
			string icon = itemIconName;
			// An explicit itemIconName wins over the table; if neither gives a name, the icon is
			// moved off-screen rather than deactivated.
			if(string.IsNullOrEmpty(icon)){_iconDicts.TryGetValue(propType, out icon);}
			if(string.IsNullOrEmpty(icon))
			{
				_isIconShowed = false;
				this.propIconSprite.transform.localPosition = InGameUIControl.UI_HIDE_POS;
				
			}
			else
			{
				_isIconShowed = true;
				this.propIconSprite.spriteName = icon;
				this.propIconSprite.transform.localPosition = forCreation?InGameUIControl.UI_HIDE_POS:_defaultIconPos;
			}
		
		}
		else
		{
			_isIconShowed = false;

			if(null != this.propIconSprite)
			{
				this.propIconSprite.transform.localPosition = InGameUIControl.UI_HIDE_POS;
			}
		}

		// Reset the states of tweens
		if(null != _propIconTween)
		{
			_propIconTween.enabled = false;
		}

		if(null != _propIconPositionTween)
		{
			_propIconPositionTween.enabled = false;
		}
	}

	private Vector3 _defaultIconPos = Vector3.zero;
    public void ShowPropPopup(InGameUIControl.PROP_TYPE propType, string message="", CallbackHandler hiddenCallback = null, float x = 0, float y = 370, float duration = 0.2f, string itemIconName="", bool showJack = false, int labelHeight = 50)
    {
		this.transform.localPosition = new Vector3(x, y, 0);
        InitPropPopup(propType, message, itemIconName, false, labelHeight);
		messageBG.SetActive(true);
		this.messageLabel.gameObject.SetActive(true);

		_hiddenCallback = hiddenCallback;

		// Each fade starts fully transparent, so leftover alpha from an earlier show is not seen.
		_mainTween.alpha = 0f;
		_mainTween.from = 0f;
		_mainTween.to = 1f;
		_mainTween.duration = duration;
		_mainTween.delay = 0f;
		_mainTween.eventReceiver = null;
		_mainTween.callWhenFinished = null;
		_mainTween.enabled = true;

		_messageTween.alpha = 0f;
		_messageTween.from = 0f;
		_messageTween.to = 1f;
		_messageTween.duration = duration;
		_messageTween.delay = 0f;
		// The default message pulses; a reward message fades in once.
		_messageTween.style = (_isUseMessage)?UITweener.Style.PingPong:UITweener.Style.Once;
		_messageTween.enabled = true;

		if(_isIconShowed)
		{
			if(null != this._propIconTween)
			{
				_propIconTween.enabled = true;
				_propIconTween.alpha = 0f;
				_propIconTween.from = 0f;
				_propIconTween.to = 1f;
				_propIconTween.duration = 0.3f;
				_propIconTween.enabled = true;
				_propIconTween.Reset();
				_propIconTween.Play();
			}

			if(null != this._propIconPositionTween)
			{
				_propIconPositionTween.enabled = true;	
				// The icon slides up from y -360 to 33 while it fades in.
				_propIconPositionTween.from = new Vector3(0, -360, 0);
				_propIconPositionTween.to = new Vector3(0, 33, 0);
				_propIconPositionTween.animationCurve = _animationCurve;
				_propIconPositionTween.enabled = true;	
				_propIconPositionTween.Reset();
				_propIconPositionTween.Play();
			}
		}

        _mainTween.Reset();
		_messageTween.Reset();
		_mainTween.Play();
		_messageTween.Play();

		if(null != this.jackIcon)
		{
			if(null != this._jackIconTween)
			{
				// Jack is placed at a fixed offset only when showJack is set; otherwise it is
				// parked off-screen, though its tween still runs.
				this.jackIcon.localPosition = (showJack)?new Vector3(230, -110, 0):InGameUIControl.UI_HIDE_POS;
				_jackIconTween.alpha = 0f;
				_jackIconTween.from = 0f;
				_jackIconTween.to = 1f;
				_jackIconTween.duration = duration;
				_jackIconTween.delay = 0f;
				_jackIconTween.eventReceiver = null;
				_jackIconTween.callWhenFinished = null;
				_jackIconTween.enabled = true;
				_jackIconTween.Reset();
				_jackIconTween.Play();
			}

		}

		// Cancels any pending hide, so a repeated show gets the full _fDURATION again.
		CancelInvoke("HidePropPopup");
		Invoke("HidePropPopup", _fDURATION);
    }

	public void HidePropPopup()
	{
		float duration = 0.3f;

		// Fading from the current alpha avoids a jump when hide starts before the fade-in has
		// finished.
		_mainTween.from = _mainTween.alpha;
		_mainTween.to = 0f;
		_mainTween.duration = duration;
		_mainTween.delay = 0f;
		_mainTween.eventReceiver = this.gameObject;
		// NGUI sends this message to this object when the background fade finishes, which ends the
		// hide sequence.
		_mainTween.callWhenFinished = "HidePropPopupCallback";

		_messageTween.from = _messageTween.alpha;
		_messageTween.to = 0f;
		// Switches back to Once so a pulsing message fades out and stays at zero.
		_messageTween.style = UITweener.Style.Once;
		_messageTween.duration = duration;
		_messageTween.delay = 0f;

		if(_isIconShowed)
        {
            _propIconTween.from = _propIconTween.alpha;
            _propIconTween.to = 0f;
            _propIconTween.duration = duration;
            _propIconTween.delay = 0f;
            _propIconTween.Reset();
            _propIconTween.Play();
        }
		
		_mainTween.Reset();
		_messageTween.Reset();
		_mainTween.Play();
		_messageTween.Play();
	}

	/// <summary>
	/// Clears the callback after calling it, so it fires at most once per show.
	/// </summary>
	public void HidePropPopupCallback()
	{
		if(null != this._hiddenCallback)
		{
			this._hiddenCallback.Callback(this.gameObject);
		}

		this._hiddenCallback = null;
	}
}
