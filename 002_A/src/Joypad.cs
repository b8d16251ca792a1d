/// <summary>
/// The on-screen joypad's settings, as the option screen keeps them in Preference.
/// </summary>
public static class Joypad
{
	/// <summary>
	/// A fixed pad stays where the layout puts it (the default); a floating one follows the touch.
	/// </summary>
	public static class Mode
	{
		public const int FIXED = Preference.JOYPAD_NORMAL;
		public const int FLOAT = Preference.JOYPAD_BLADE;
	}
}
