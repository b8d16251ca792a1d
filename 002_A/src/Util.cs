/// <summary>
/// The game's small shared values: the platform kinds that Preference.GetPlatform answers.
/// </summary>
public static class Util
{
	public static class PLATFORMTYPE
	{
		public const int ANDROID = 0;
		public const int IOS = 1;
	}
}
