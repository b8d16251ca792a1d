/// <summary>
/// Request kinds of the network calls: which achievements the list request asks for.
/// </summary>
public static class NetworkLibrary
{
	public enum AchievementListType
	{
		ALL = 0,
	}
}
