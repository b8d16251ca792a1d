/// <summary>
/// Small helpers of the game's clock.
/// </summary>
public static partial class Util
{
	/// <summary>
	/// Seconds in the unit of the game's clock (MainManager.GetTime counts seconds).
	/// </summary>
	public static float ToTimeFactor(float seconds)
	{
		return seconds;
	}
}
