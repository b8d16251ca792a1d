using UnityEngine;

/// <summary>
/// Blinks the widget it sits on (a best score's label): it goes out and back every interval, for
/// duration seconds, times over, and ends shown.
/// </summary>
public class BlinkEffect : MonoBehaviour
{
	private UIWidget _widget;
	private float _remainTime;
	private float _interval;
	private float _nextToggle;

	public void setBlink(int times, float duration, float interval)
	{
		_widget = GetComponent<UIWidget>();
		_remainTime = times * duration;
		_interval = interval;
		_nextToggle = interval;
	}

	void Update()
	{
		if (_widget == null || _remainTime <= 0f)
			return;

		_remainTime -= Time.deltaTime;
		_nextToggle -= Time.deltaTime;
		if (_remainTime <= 0f)
		{
			_widget.enabled = true;
		}
		else if (_nextToggle <= 0f)
		{
			_widget.enabled = !_widget.enabled;
			_nextToggle = _interval;
		}
	}
}
