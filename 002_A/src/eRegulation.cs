/// <summary>
/// The market rules a build runs under (GamePlatform.GetRegulation).
/// </summary>
public enum eRegulation
{
	NONE = 0,
	JAPAN,
}
