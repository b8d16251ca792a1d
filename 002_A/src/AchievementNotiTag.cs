/*
 * Slides a notification tag in from the left, sized to fit its wider label, plays a sound when it
 * arrives, waits, then fades it out and parks it at the hide position. ShowMessage starts the
 * move, whose finish calls EndMovingTag. That schedules StartHide, whose fade-out reaches
 * TagHidden through FinishedCB. is_show makes TagHidden act once per showing, and myData holds the
 * stack slot until then.
 */
using UnityEngine;

public partial class AchievementNotiTag : MonoBehaviour
{
	private UILabel AchievementLabel;

	private UILabel subLabel;

	private UISprite BackgroundImage;

	private TweenPosition positionTween;

	private ToggleTweenAlpha alpaTween;

	private float MOVING_TIME_SLOW = 2f;

	private float IDLE_TIME = 5f;

	private int PADDING_X = 118;

	private float UI_START_POS = -280f;

	private float UI_END_POS = 98f;

	private CallbackHandler hiddenCallback;

	private CallbackHandler FinishedCB;

	private bool is_show;

	private int myData;

	private void Awake()
	{
		// FinishedCB is built here so StartHide can hand it to the fade-out; it routes back to
		// TagHidden on this object.
		this.FinishedCB = new CallbackHandler(base.gameObject, "TagHidden", NGUITools.GetActive(base.gameObject));
		this.BackgroundImage = base.GetComponent<UISprite>();
		this.positionTween = base.GetComponent<TweenPosition>();
		this.alpaTween = base.GetComponent<ToggleTweenAlpha>();
		this.AchievementLabel = base.transform.FindChild("AchievementLabel").GetComponent<UILabel>();
		this.AchievementLabel.text = GameDB.GetLocalizedString("S_LIST_ACHIVE");
		this.subLabel = base.transform.FindChild("SubLabel").GetComponent<UILabel>();
	}

	public void ShowMessage(string message, int NextBarY, string title = "")
	{
		// NextBarY is the stack slot; it shifts the tag down by UI_SUB per slot and stays readable
		// through GetMyData until the tag hides.
		this.myData = NextBarY;
		this.subLabel.text = message;
		if (!string.IsNullOrEmpty(title))
		{
			this.AchievementLabel.text = title;
		}
		float num;
		// The background fits the wider label, e.g. a 200-wide sub label and a 150-wide title give
		// 118 + 200 = 318.
		if (this.subLabel.printedSize.x > this.AchievementLabel.printedSize.x)
		{
			num = this.subLabel.printedSize.x;
		}
		else
		{
			num = this.AchievementLabel.printedSize.x;
		}
		float num2 = num;
		this.BackgroundImage.width = this.PADDING_X + (int)num2;
		this.alpaTween.ChangeTo(true, true, null, false);
		this.positionTween.Reset();
		// A negative x of the full width starts the tag just off the left edge; slot 2 gives y =
		// -280 - 60 * 2 = -400.
		base.transform.localPosition = new Vector3(-this.BackgroundImage.width, this.UI_START_POS - (float)this.UI_SUB * (float)NextBarY, 0f);
		this.positionTween.from = base.transform.localPosition;
		this.positionTween.to = new Vector3(this.UI_END_POS, this.UI_START_POS - (float)this.UI_SUB * (float)NextBarY, 0f);
		this.positionTween.duration = this.MOVING_TIME_SLOW;
		this.positionTween.eventReceiver = base.gameObject;
		this.positionTween.callWhenFinished = "EndMovingTag";
		this.positionTween.Play();
		this.is_show = true;
	}

	public void EndMovingTag()
	{
		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_EXP_LEVEL_UP, 1f, 1f);
		// Invoke calls StartHide by name after IDLE_TIME seconds.
		base.Invoke("StartHide", this.IDLE_TIME);
	}

	public void StartHide()
	{
		this.alpaTween.ChangeTo(false, false, this.FinishedCB, true);
	}

	public void TagHidden(object data)
	{
		// A tag that is not shown returns here, so hiddenCallback fires once per showing.
		if (!this.is_show)
		{
			return;
		}
		this.is_show = false;
		this.myData = 0;
		base.transform.localPosition = InGameUIControl.UI_HIDE_POS;
		if (this.hiddenCallback != null)
		{
			this.hiddenCallback.Callback(true);
		}
	}

	public bool IsShown()
	{
		return this.is_show;
	}

	public void SetHiddenCallback(CallbackHandler hiddenCallback)
	{
		this.hiddenCallback = hiddenCallback;
	}

	public int GetMyData()
	{
		return this.myData;
	}

	/// <summary>
	/// How far each stacked tag (NextBarY) sits below the one before it.
	/// </summary>
	private int UI_SUB = 60;
}
