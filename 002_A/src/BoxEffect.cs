using UnityEngine;

/// <summary>
/// Lifetime of a shown effect object: after durationTime it calls finishedEvent with
/// finishedEventData, then destroys the object (destroyable) or hides it. An effect without
/// a duration (hasDuration false) stays until Show(false).
/// </summary>
public class BoxEffect : MonoBehaviour
{
	public struct SFinishEventResult
	{
		public GameObject effect;
		public string data;
		// the way the effect faces when it finishes (what it gives flies off along it)
		public Vector3 direction;
	}

	public float durationTime = 0f;
	public bool hasDuration = true;
	public bool fadeOut = true;
	public bool destroyable = true;
	public CallbackHandler finishedEvent = null;
	public string finishedEventData = string.Empty;

	float elapsed = 0f;
	bool running = false;

	// Also called again by a pool to restart the timer of an object shown anew.
	public void Start()
	{
		elapsed = 0f;
		running = hasDuration && durationTime > 0f;
	}

	public void Show(bool show)
	{
		gameObject.SetActive(show);
		if (show)
		{
			Start();
		}
	}

	void Update()
	{
		if (!running)
		{
			return;
		}

		elapsed += Time.deltaTime;
		if (elapsed < durationTime)
		{
			return;
		}

		running = false;
		if (null != finishedEvent)
		{
			SFinishEventResult result;
			result.effect = gameObject;
			result.data = finishedEventData;
			result.direction = transform.forward;
			finishedEvent.Callback(result);
		}

		if (destroyable)
		{
			Destroy(gameObject);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
