using UnityEngine;

/// <summary>
/// The active balloons (ticket boosters) of the stage ready screen: how many clones stand beside the
/// leader balloon, one for each booster option after the first.
/// </summary>
public class ActiveBalloonManager : AbstractSingleton<ActiveBalloonManager>
{
	public int ACTIVE_MAX_BOOSTER = 3;
}
