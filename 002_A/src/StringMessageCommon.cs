/// <summary>
/// The kinds of job a partner claims, so that two partners do not take on the same target.
/// </summary>
public static class StringMessageCommon
{
	public static class Key
	{
		public const string MONSTER = "MONSTER";
		public const string JAIL = "JAIL";
	}
}
