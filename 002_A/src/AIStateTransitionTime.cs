/*
 * Fires once per checkInterval. OnStart stamps the current time, and each CanTransition that finds
 * more than checkInterval elapsed answers true and restarts the wait from now.
 */
using UnityEngine;

public class AIStateTransitionTime : AIStateTransition {

	public AIStateTransitionTime(float checkInterval)
	{
		this.checkInterval = checkInterval;
		this.time = 0f;
	}

	/// <summary>
	/// Takes effect on the next check, measured from the last stamp.
	/// </summary>
	public void ChangeCheckInterval(float checkInterval)
	{
		this.checkInterval = checkInterval;
	}

	public override void OnStart()
	{
		base.OnStart();
		this.time = MainManager.Instance.GetTime();
	}

	protected override bool CanTransition()
	{
		float curUTCTimer = MainManager.Instance.GetTime();
		if (curUTCTimer - this.time > this.checkInterval)
		{
			this.time = curUTCTimer;
			return true;
		}
		return false;
	}

	private float checkInterval;

	private float time;

	// The interval under the names its callers use.
	public void ChangeValue(float checkInterval) { ChangeCheckInterval(checkInterval); }
	public void SetCommonPassTimeRate(float checkInterval) { ChangeCheckInterval(checkInterval); }
}
