/// <summary>
/// The joypad modes kept in Preference (SetJoypadMode/GetJoypadMode): a pad fixed on screen or one that
/// floats to where the thumb lands.
/// </summary>
public static class Joypad
{
	public static class Mode
	{
		public const int FIXED = 0;
		public const int FLOAT = 1;
	}
}
