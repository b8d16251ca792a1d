/*
 * Three NGUI tween helpers. UI_ScalingAfterImage scales its object while a clone held at the end
 * scale grows and fades out; it then destroys the clone and reports through a callback.
 * UI_SkillCoolTime gates a press behind a cooldown that a slider shows, and forwards the press as
 * a message. UI_TweenAlpha drives TweenAlpha on its object, and optionally on child sprites and
 * labels. It can chain a delayed fade-out, then hide, deactivate or destroy the object. Each step
 * hands control to the next through NGUI callWhenFinished messages that name methods on this
 * object.
 */
using System;
using UnityEngine;


public class UI_ScalingAfterImage : MonoBehaviour
{
	private GameObject afterImage = null;
	private CallbackHandler finishedCallback = null;
	private Vector3 afterImageRatio = Vector3.one;
	
	/// <summary>
	/// Instantiate copies the whole object, components and children included. The clone is parented
	/// here and held at `to` while this object tweens from `from` to `to`. The ratio is uniform, so
	/// 2.0 grows the clone to (2,2,2) in EndScaling.
	/// </summary>
	public void SetScaling(Vector3 from, Vector3 to, float duration, float delay = 0.0f, float afterImageRatio = 2.0f, CallbackHandler finishedCallback = null)
	{
		this.finishedCallback = finishedCallback;
		
		this.afterImageRatio = new Vector3(afterImageRatio, afterImageRatio, afterImageRatio);
		afterImage = Instantiate(gameObject, Vector3.zero, Quaternion.identity) as GameObject;
		afterImage.transform.parent = transform;
		afterImage.transform.localPosition = Vector3.zero;
		afterImage.transform.localScale = to;
		afterImage.SetActive(true);
		
		TweenScale ts = gameObject.AddComponent<TweenScale>();
		ts.from = from;
		ts.to = to;
		ts.duration = duration;
		ts.delay = delay;
		// When this tween finishes, it sends EndScaling here, which starts the after-image phase.
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "EndScaling";
		
		ts.Play();
	}
	
	public void EndScaling()
	{
		float afterImageScalingDuration = 0.5f;
		
		if (null != afterImage)
		{
			afterImage.SetActive(true);
			
			// The clone has a TweenScale only if this object had one when it was copied, so an
			// existing one is reused.
			TweenScale tsAfterImage = afterImage.GetComponent<TweenScale>();
			if (null == tsAfterImage)
			{
				tsAfterImage = afterImage.AddComponent<TweenScale>();
			}
			
			tsAfterImage.from = afterImage.transform.localScale;
			tsAfterImage.to = afterImageRatio;
			tsAfterImage.duration = afterImageScalingDuration;
			tsAfterImage.Play();
			tsAfterImage.eventReceiver = null;
			// With no receiver, the clone's scale tween reports nothing, and the alpha tween alone
			// drives the next step.
			tsAfterImage.callWhenFinished = string.Empty;
			
			TweenAlpha ta = afterImage.GetComponent<TweenAlpha>();
			if (null == ta)
			{
				ta = afterImage.AddComponent<TweenAlpha>();
			}
			
			ta.alpha = 0.0f; ta.from = 1.0f; ta.to = 0.0f;
			ta.duration = afterImageScalingDuration;
			// The fade reports to this object, not to the clone's copy of this component, so
			// EndAfterImageScaling runs here.
			ta.eventReceiver = gameObject;
			ta.callWhenFinished = "EndAfterImageScaling";
			ta.Play();
		}
	}
	
	public void EndAfterImageScaling()
	{
		if (afterImage != null)
		{
			Destroy(afterImage);
		}
		afterImage = null;
		
		if (finishedCallback != null)
		{
			finishedCallback.Callback(true);
		}
	}
}

public class UI_SkillCoolTime : MonoBehaviour {

	public float coolTimeMax = 10.0f;
	private float coolTime = 0.0f;
	
	public string functionName;

	private UISlider silder;
	
	//이벤트 받을 타겟(없으면 자기자신
	private GameObject target = null;

	// Use this for initialization
	void Start () {
		silder = GetComponent<UISlider>();
		coolTime = 0.0f;
		
		if (silder==null) Debug.Log(this.name+ "is'nt silder compont");
		
		silder.value = 0;
		
		target = GameObject.Find("UIRoot/Camera");

	}
	
	public bool IsUseSkill()
	{
		// Each successful check starts the cooldown, even when Fire then returns because
		// functionName is empty.
		if (coolTime <= 0.0f)
		{
			coolTime = coolTimeMax;
			return true;
		}
		
		return false;
	} 


	public void Fire()
	{
		if (IsUseSkill())
		{
			if(string.IsNullOrEmpty(functionName))
				return;
		
			if (target == null) 
			{
				target = this.gameObject;
			}
			
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);	
			
		}
	}
	
	void OnPress()
	{
		Fire();
	}

	// Update is called once per frame
	void Update () {
		if (coolTime > 0) 
		{
			coolTime = coolTime - Time.deltaTime;
			// Rate is the fraction of the cooldown that has passed. With coolTimeMax 10 and 7.5
			// left, it is 0.25, so the slider fills toward 1 as the cooldown runs out.
			float rate = 1 - (coolTime / coolTimeMax);
			
			silder.value = rate;
		
		}
	}
}

public class UI_TweenAlpha : MonoBehaviour
{
	[Range(0f, 1f)]
	public float from = 0.0f;
	[Range(0f, 1f)]
	public float to = 0.0f;
	public float duration = 0.0f;
	public float startDelay = 0.0f;
	
	public bool isApplyToChild = false;
	public bool ignoreTimeScale = true;
	
	
	public float initFadeOutDelay = 0.0f;
	private float autoFadeOutDelay = 0.0f;
	public bool finishFadeOutThenDestroy = false;
	
	public UITweener.Style playStyle = UITweener.Style.Once;
	
	public bool autoStart = false;
	
	private float originalFrom = 0.0f;
	private float originalTo = 0.0f;
	
	private bool fadeOutThenHidePos = false;
	
	private bool alreadyFinishedProcess = false;
	
	private bool isFadingOut = false;
	
	private void Awake()
	{

	}
	
	void Start()
	{
		if (autoStart)
		{
			Restart(true, true);
		}
	}
	
	public void Restart(bool isFadeOut = false, bool fadeOutThenHidePos = false)
	{
		this.fadeOutThenHidePos = fadeOutThenHidePos;
		// Passing true turns off the chained fade-out. Otherwise, a positive initFadeOutDelay
		// makes each finished tween call FadeOutForInvoke, which waits that long and then calls
		// FadeOut. Start passes true, so autoStart never schedules a fade-out by itself.
		this.autoFadeOutDelay = isFadeOut ? 0.0f : initFadeOutDelay;
		
		ResetHandler();
		
		AddAlphaComponent(gameObject);
		
		if (isApplyToChild)
		{
			UISprite[] sprites = transform.GetComponentsInChildren<UISprite>();
			UILabel[] labels = transform.GetComponentsInChildren<UILabel>();
			
			foreach (UISprite sprite in sprites)
			{
				AddAlphaComponent(sprite.gameObject);
			}
			
			foreach (UILabel label in labels)
			{
				AddAlphaComponent(label.gameObject);
			}
		}
	}
	
	private void AddAlphaComponent(GameObject target)
	{
		TweenAlpha ta = target.GetComponent<TweenAlpha>();
		if (null == ta)
		{
			ta = target.AddComponent<TweenAlpha>();
		}
		ta.from = from;
		ta.to = to;
		ta.duration = duration;
		ta.delay = startDelay;
		ta.style = playStyle;
		
		ta.alpha = from;
		
		ta.ignoreTimeScale = ignoreTimeScale;
		
		ta.callWhenFinished = autoFadeOutDelay >= float.Epsilon ? "FadeOutForInvoke" : string.Empty;
		
		ta.eventReceiver = gameObject;
		ta.Reset();
		ta.Play();
	}
	public void FadeOutForInvoke()
	{
		Invoke("FadeOut", autoFadeOutDelay);
	}
	
	public void FadeOut()
	{
		autoFadeOutDelay = 0.0f;
		
		if (!isFadingOut)
		{
			// The values are saved only on the first FadeOut of a cycle, so repeated calls keep
			// the values that FinishedFadeOut restores.
			originalFrom = from;
			originalTo = to;
			isFadingOut = true;
		}
		
		TweenAlpha tween = GetComponent<TweenAlpha>();
		if (tween != null)
		{
			// Starting from the current alpha avoids a jump when the fade-out begins mid-tween.
			from = tween.alpha;
			to = 0.0f;
		}
		else
		{
			from = 1.0f;
			to = 0.0f;
		}
		
		Restart(true, fadeOutThenHidePos);
		tween = GetComponent<TweenAlpha>();
		
		tween.eventReceiver = gameObject;
		// This is set after Restart, which rewrote every callback to empty because
		// autoFadeOutDelay is 0. As a result, only this object's own tween reports
		// FinishedFadeOut.
		tween.callWhenFinished = "FinishedFadeOut";

	}
	
	private void ResetHandler()
	{
		// Cancels a pending delayed FadeOut and detaches this object's tween, so an earlier finish
		// cannot fire into the new cycle.
		CancelInvoke("FadeOut");
		
		TweenAlpha ta = GetComponent<TweenAlpha>();
		if (ta == null)
		{
			return;
		}
		ta.alpha = from;
		ta.eventReceiver = null;
		ta.callWhenFinished = null;
	}
	
	public void FinishedFadeOut()
	{
		if (finishFadeOutThenDestroy)
		{
			Destroy(gameObject);
		}
		
		ResetHandler();
		
		from = originalFrom;
		to = originalTo;
		isFadingOut = false;
		
		// With fadeOutThenHidePos set, the object stays active but moves to
		// InGameUIControl.UI_HIDE_POS.
		if (fadeOutThenHidePos)
		{
			transform.localPosition = InGameUIControl.UI_HIDE_POS;
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
