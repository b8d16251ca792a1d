using UnityEngine;

/// <summary>
/// Fits a UI object laid out for the 1280x720 view to the screen: on a screen narrower than the
/// view's aspect it is scaled down so that the whole view stays visible.
/// </summary>
public class AdjustScreenSize : MonoBehaviour
{
	public void Awake()
	{
		float viewAspect = CONSTANTS.VIEW_X_SIZE / CONSTANTS.VIEW_Y_SIZE;
		float screenAspect = (float)Screen.width / Screen.height;
		float scale = screenAspect < viewAspect ? screenAspect / viewAspect : 1f;
		transform.localScale = new Vector3(scale, scale, 1f);
	}
}
