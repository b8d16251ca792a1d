using UnityEngine;

/// <summary>
/// The toggle tween of the in-game one-line chat panel: each play runs the object's tweens one way
/// (forward, or backward when reversed) and the next play runs them the other way; the callback is
/// told when the play ends.
/// </summary>
public class ToggleSpringTween : MonoBehaviour
{
	public bool IsReverseTween;
	public bool IsEnableInteraction = true;

	CallbackHandler doneCallback;

	public void PlaySpringTween(bool reverse, bool enableInteraction, CallbackHandler callback, bool play)
	{
		IsEnableInteraction = enableInteraction;
		doneCallback = callback;
		float longest = 0f;
		if (play)
		{
			foreach (UITweener tween in GetComponents<UITweener>())
			{
				tween.Play(!reverse);
				longest = Mathf.Max(longest, tween.delay + tween.duration);
			}
		}
		IsReverseTween = !reverse;
		CancelInvoke("EndSpringTween");
		Invoke("EndSpringTween", longest);
	}

	void EndSpringTween()
	{
		if (doneCallback != null)
			doneCallback.Callback(IsReverseTween);
		doneCallback = null;
	}
}
