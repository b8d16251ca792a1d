/*
 * Base for tweened GUI that gathers every position, alpha and UI alpha tween under its transform
 * on Awake, and later restarts them all together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class AbstractTweenGUI<Type> : AbstractGlobalInstance<Type>
{
	protected List<TweenPosition> tweenPositionList = new List<TweenPosition>();
	protected List<TweenAlpha> tweenAlphaList = new List<TweenAlpha>();
	protected List<UI_TweenAlpha> ui_tweenAlphaList = new List<UI_TweenAlpha>();

	/// <summary>
	/// Overrides must call this base Awake, or the lists stay empty and restarting does nothing.
	/// </summary>
	protected virtual void Awake()
	{
		AssignAllTweenArrays(base.transform);
	}

	public virtual void RestartTweenEffect()
	{
		Debug.Log("[Popup Restart Tween] position count : " + tweenPositionList.Count);
		foreach (TweenPosition tweenPosition in tweenPositionList)
		{
			tweenPosition.Reset();
			tweenPosition.Play();
		}
		foreach (TweenAlpha tweenAlpha in tweenAlphaList)
		{
			tweenAlpha.Reset();
			tweenAlpha.Play();
		}
		foreach (UI_TweenAlpha uiAlpha in ui_tweenAlphaList)
			uiAlpha.Restart();
	}

	/// <summary>
	/// Collects the position, alpha and UI alpha tweens under the root (inactive ones too).
	/// </summary>
	protected void AssignAllTweenArrays(Transform root)
	{
		// AddRange appends, so a second call for the same root lists each tween twice.
		tweenPositionList.AddRange(root.GetComponentsInChildren<TweenPosition>(true));
		tweenAlphaList.AddRange(root.GetComponentsInChildren<TweenAlpha>(true));
		ui_tweenAlphaList.AddRange(root.GetComponentsInChildren<UI_TweenAlpha>(true));
	}
}
