/*
 * Raises a sprite's fill amount from a start ratio to a stop ratio in fixed steps over a given
 * time, using InvokeRepeating. SetProgressValue stores the settings and starts the repeat.
 * Progress adds one step each call until the stop ratio is reached, and Finished cancels the
 * repeat and hides the sprite when a TweenAlpha is present. OnEnable replays the stored settings
 * after the object is reactivated.
 */
using UnityEngine;

/// <summary>
/// 원하는 기간 동안, 고정된 수치만큼 Fill Amount 을 올리는 Componet. TweenScale 이나 TweenAlpah 를 함께 쓰는 GameObject 에 붙여서 사용
/// </summary>
public class UI_ProgressFixedValue : MonoBehaviour {
	private const string MEHTOD = "Progress";

	private UISprite sprite;
	
	private float currentRatio;
	private float invokeTime;
	private float addRatioUnit;
	
	private float startRatio;
	private float stopRatio;
	
	private float time;
	private bool hasValues;
	
	private void Awake()
	{		
	}
	
	public void SetProgressValue(float startRatio, float stopRatio, float addRatioUnit, float time, bool start = true)
	{
		// A repeat that is already running is cancelled so that two never stack.
		CancelInvoke("Progress");
		
		this.time = time;
		this.startRatio = startRatio;
		this.stopRatio = stopRatio;
		this.addRatioUnit = addRatioUnit;
		hasValues = true;
		currentRatio = startRatio;
		
		if(start)
		{
			if(stopRatio > startRatio)
			{
				// The interval is time divided by the step count. For example 0→1 in steps of 0.1
				// over 2 s gives 10 steps at 0.2 s each.
				invokeTime = time / ((stopRatio - startRatio) / addRatioUnit);
				InvokeRepeating("Progress", 0.0f, invokeTime);
			}
			else
			{
				// When the stop ratio is not above the start, the bar jumps straight to the stop
				// ratio and finishes.
				currentRatio = stopRatio;
				ApplyRatio();
				Finished();
			}
		}
	}
	
	private void ApplyRatio()
	{
		if(sprite == null)
		{
			sprite = gameObject.GetComponent<UISprite>();
		}
		
		sprite.fillAmount = currentRatio;
	}
	
	private void Finished()
	{
		CancelInvoke("Progress");
		
		TweenAlpha tween = gameObject.GetComponent<TweenAlpha>();
		if(null != tween)
		{
			tween.enabled = false;
			// The alpha tween is disabled so it cannot bring the hidden sprite back.
			sprite.alpha = 0.0f;
		}
	}
	
	private void Progress()
	{
		currentRatio += addRatioUnit;
		ApplyRatio();
		
		if(currentRatio >= stopRatio)
		{
			Finished();
		}
	}
	
	private void OnDisable()
	{
		CancelInvoke("Progress");
	}
	
	private void OnEnable()
	{
		if(hasValues)
		{
			// Each re-enable restarts from startRatio, not from where the bar stopped.
			SetProgressValue(startRatio, stopRatio, addRatioUnit, time, true);
		}
	}
}
