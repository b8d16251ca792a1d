using UnityEngine;

/// <summary>
/// The asset bundle manager's wait, which the character effects yield on.
/// </summary>
public class BundleManager : AbstractSingleton<BundleManager>
{
	public WaitForSeconds WaitForSeconds(float seconds)
	{
		return new UnityEngine.WaitForSeconds(seconds);
	}
}
