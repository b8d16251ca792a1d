/// <summary>
/// A wait of the AI's timers, in seconds.
/// </summary>
public struct UpdateInterval
{
	public float seconds;

	public static explicit operator UpdateInterval(float seconds)
	{
		UpdateInterval interval;
		interval.seconds = seconds;
		return interval;
	}

	public static implicit operator float(UpdateInterval interval)
	{
		return interval.seconds;
	}
}
