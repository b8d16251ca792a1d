/// <summary>
/// The on-screen joypad's settings, as the option screen keeps them in Preference.
/// </summary>
public static class Joypad
{
	/// <summary>
	/// A fixed pad stays where the layout puts it (Preference.JOYPAD_NORMAL, the default); a floating one
	/// follows the touch (Preference.JOYPAD_BLADE).
	/// </summary>
	public static class Mode
	{
		public const int FIXED = 0;
		public const int FLOAT = 1;
	}
}
