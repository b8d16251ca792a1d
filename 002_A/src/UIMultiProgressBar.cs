using UnityEngine;

/// <summary>
/// A progress bar drawn by several sprite parts (the result's stage timer). Setting shows the bar
/// and fills each part from values, a part without a value full.
/// </summary>
public class UIMultiProgressBar : MonoBehaviour
{
	public float[] values;

	public void Setting()
	{
		gameObject.SetActive(true);
		UISprite[] parts = GetComponentsInChildren<UISprite>(true);
		for (int i = 0; i < parts.Length; i++)
		{
			parts[i].fillAmount = (values != null && i < values.Length) ? values[i] : 1f;
		}
	}
}
