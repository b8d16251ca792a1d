/*
 * Animates a bar's vertical scale toward a result ratio by following one randomly picked
 * AnimationCurve. Awake collects the non-empty curves and starts the bar at zero scale. SetCurve
 * runs a coroutine that fades the bar in with a TweenAlpha, samples the curve every 0.05 s for the
 * given duration, and then sets the exact result and fades in again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_RandomScaleAnimCurve : MonoBehaviour {
	private const float	COROUTINE_WAIT_SEC	= 0.05f;

	private const float ALPHA_FROM	 = 0.2f;
	private const float ALPHA_DURATION = 0.2f;

	private List<AnimationCurve> curveList = new List<AnimationCurve>();
	public AnimationCurve 	curve1;
	public AnimationCurve 	curve2;
	public AnimationCurve 	curve3;
	
	private void Awake()
	{
		// Curves without keys are skipped, so only configured curves are ever picked.
		if(null != curve1 && curve1.length > 0)
		{
			curveList.Add(curve1);
		}
		if(null != curve2 && curve2.length > 0)
		{
			curveList.Add(curve2);
		}
		if(null != curve3 && curve3.length > 0)
		{
			curveList.Add(curve3);
		}
		
		// The bar starts invisible at zero scale.
		SetScale(Vector3.zero);
	}
	
	public void SetCurve(float resultRatio, float duration = 1.5f)
	{
		SetScale(Vector3.zero);
		StartCoroutine(PlayCurveAnimation(resultRatio, duration));
	}
	
	private IEnumerator PlayCurveAnimation(float resultRatio, float duration)
	{
		float elapse = 0.0f;
		// Random.Range with ints excludes the upper bound, so each collected curve is a valid
		// pick.
		AnimationCurve currentCurve = curveList[Random.Range(0, curveList.Count)];
		float animationTime = currentCurve.keys[currentCurve.length - 1].time;
		// Maps the run time onto the curve's time. If the last key is at 1.0 and the duration is
		// 1.5 s, then at 0.75 s the curve is read at 0.5.
		float animRatio = animationTime / duration;
		
		TweenAlpha alphaTween = gameObject.GetComponent<TweenAlpha>();
		if(null == alphaTween)
		{	
			alphaTween = gameObject.AddComponent<TweenAlpha>();
		}
		
		alphaTween.from = ALPHA_FROM;
		alphaTween.to = 1.0f;
		alphaTween.alpha = 0.2f;
		alphaTween.duration = ALPHA_DURATION;
		alphaTween.style = UITweener.Style.Once;
		alphaTween.Reset();
		alphaTween.Play();
		
		float rate;
		while(elapse < duration)
		{
			rate = currentCurve.Evaluate(animRatio * elapse);
			// The curve value times resultRatio is clamped to 0..1 for y, while x and z stay at 1.
			SetScale(new Vector3(1.0f, Mathf.Min(1.0f, Mathf.Max(0.0f, rate * resultRatio)), 1.0f));
			elapse += COROUTINE_WAIT_SEC;
			yield return new WaitForSeconds(COROUTINE_WAIT_SEC);
		}
		
		// After the loop the scale is set to resultRatio itself, without clamping.
		SetScale(new Vector3(1.0f, resultRatio, 1.0f));
		alphaTween.alpha = 0.2f;
		alphaTween.from = 0.2f;
		alphaTween.to = 1.0f;
		alphaTween.duration = 0.5f;
		alphaTween.style = UITweener.Style.Once;
		alphaTween.Reset();
		alphaTween.Play();
	}
	
	public void SetScale(Vector3 scale)
	{
		transform.localScale = scale;	
	}
	
	void Update () {

	}
}
