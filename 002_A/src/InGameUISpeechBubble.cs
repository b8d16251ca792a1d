/*
 * Shows a speech bubble: it sets the label text, sizes the background around the label, and fades
 * both in with TweenAlpha. Only the background tween carries callbacks. Its fade-in can call
 * EndChangeFadeIn, which invokes StartFadeOut after SHOW_TIME. The fade-out then calls
 * EndChangeFadeOut, which either moves the object away through EffectMove or destroys it.
 */
using UnityEngine;

public class InGameUISpeechBubble : MonoBehaviour
{
	public UISprite	bgSprite;
	public UILabel label;
	public UISprite tailSprite;

	const float	DEFAULT_TWEEN_ALPHA_DURATION = 0.3f;
	const float	SPEECH_BUBBLE_MIN_HEIGHT = 44.0f;
	const float	LABEL_OFFSET_Y = 24.0f;
	const string	FADE_OUT_METHOD = "StartFadeOut";
	// 말풍선 및 화살표 사이즈 조절하기 위한 여분
	Vector4	speechBubbleExtraSize = new Vector4(24, 44, 24, 44);
	Vector4 speechBubbleExtraSizeVerticalTail = new Vector4(24, 24, 44, 44);
	const float	SHOW_TIME = 3.0f;

	void Awake()
	{
		// The condition evaluates to true, so all three parts start active.
		bgSprite.gameObject.SetActive(false != true);
		label.gameObject.SetActive(false != true);
		tailSprite.gameObject.SetActive(false != true);
	}

	public void UpdateSize( string text, bool bHorizontalTail = true )
	{
		label.text = text;
		UpdateSize( bHorizontalTail );
	}

	public void UpdateSize( bool bHorizontalTail )
	{
		Vector4 extraBorder;
		if ( bHorizontalTail )
			extraBorder = speechBubbleExtraSize;
		else
			extraBorder = speechBubbleExtraSizeVerticalTail;
		// Size is the padding plus the label size, with a floor of 220 wide and 44 tall; a
		// horizontal tail and a 100x30 label give 24+44+220=288 by 24+44+44=112.
		bgSprite.width = (int)(extraBorder.x + extraBorder.y + Mathf.Max((int)label.localSize.x, 220.0f));
		bgSprite.height = (int)(extraBorder.z + extraBorder.w + Mathf.Max((int)label.localSize.y, 44.0f));

		if( bHorizontalTail == false )
		{
			// Only the vertical tail moves the label; a horizontal call leaves whatever position
			// was set before.
			label.transform.localPosition = new Vector3( 0, 24, 0);
		}
	}

	// 미션 완료 말풍선 구현을 위해 수정(sprite alpha = 0 -> font alpha = 0 으로 변경
	public void ShowMessage(string text, bool bWaitFontChange = true, bool bHorizontalTail = true)
	{
		// Cancels a fade-out still pending from an earlier message, so a new message restarts the
		// full SHOW_TIME wait.
		CancelInvoke("StartFadeOut");

		gameObject.SetActive(true);
		bgSprite.gameObject.SetActive(true);
		label.gameObject.SetActive(true);

		UpdateSize( text, bHorizontalTail );

		TweenAlpha	defaultTween = GetDefaultTweenAlpha( label.gameObject, true );
		TweenAlpha	speechBubbleTween = GetDefaultTweenAlpha( bgSprite.gameObject, true );
		if( bWaitFontChange == true ) {
			speechBubbleTween.eventReceiver = this.gameObject;
			speechBubbleTween.callWhenFinished = "EndChangeFadeIn";
		}
		else
		{
			// Tween components are reused, so an earlier callback must be cleared here or the
			// bubble would still fade out.
			speechBubbleTween.eventReceiver = null;
			speechBubbleTween.callWhenFinished = null;
		}
	}

	public void EndChangeFadeIn()
	{
		Invoke("StartFadeOut", SHOW_TIME);
	}

	public void StartFadeOut()
	{
		TweenAlpha	defaultTween = GetDefaultTweenAlpha( label.gameObject, false );
		TweenAlpha	speechBubbleTween = GetDefaultTweenAlpha( bgSprite.gameObject, false );
		speechBubbleTween.eventReceiver = this.gameObject;
		speechBubbleTween.callWhenFinished = "EndChangeFadeOut";
	}

	public void EndChangeFadeOut()
	{
		EffectMove	moveEffect = GetComponent<EffectMove>();
		if( moveEffect != null ) {
			moveEffect.MoveFarAway( true );
		}
		else {
			Destroy(this.gameObject);
		}
	}

	public TweenAlpha GetDefaultTweenAlpha( GameObject _gameObject, bool _fadeIn, float _tweenDuration = DEFAULT_TWEEN_ALPHA_DURATION )
	{
		// Reuses an existing tween and resets it, so repeated calls restart it rather than
		// stacking tweens.
		TweenAlpha	tweenAlpha = _gameObject.GetComponent <TweenAlpha>();
		if( null == tweenAlpha ) {
			tweenAlpha = _gameObject.AddComponent <TweenAlpha>();
		}
		
		tweenAlpha.Reset();
		
		if( _fadeIn ) {
			tweenAlpha.from = 0.0f;
			tweenAlpha.to = 1.0f;
		}
		else {
			tweenAlpha.from = 1.0f;
			tweenAlpha.to = 0.0f;
		}
		
		tweenAlpha.duration = _tweenDuration;
		
		tweenAlpha.Play();

		return tweenAlpha;
	}

	/// <summary>
	/// A character's line: it stays when shown always, else it fades out after SHOW_TIME; turned to
	/// the camera when asked.
	/// </summary>
	public void ShowText(string text, bool showAlways = true, bool alwaysFaceToCamera = true)
	{
		// Passing showAlways as false makes the bubble wait SHOW_TIME after fading in, then fade
		// out.
		ShowMessage(text, !showAlways);
		if (alwaysFaceToCamera && null != Camera.main)
		{
			transform.rotation = Camera.main.transform.rotation;
		}
	}
}
