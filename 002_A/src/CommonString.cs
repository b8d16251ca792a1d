/// <summary>
/// Strings the code shares: the empty text, the joint of key parts, the OK button's text and log
/// messages.
/// </summary>
public static class CommonString
{
	public const string Empty = "";
	public const string UnderBar = "_";
	public const string ERROR_NO_STAGEOBJECT = "No stage object in this level.";
}
