/// <summary>
/// Fixed captions of the common UI. The intro dialogue's speaker caption (over the guide's
/// portrait) is left blank, as its art is.
/// </summary>
public static class CommonUIMsg
{
	public const string DIALOGUE_NAME = "";
}
