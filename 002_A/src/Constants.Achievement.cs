/// <summary>
/// Named values of the achievement rules: an achievement's status as the server sends it, and the
/// result code of the achievement replies.
/// </summary>
public static partial class Constants
{
	public enum achieve_status
	{
		INACTIVE = 0,
		OK = 1,
		ACHIEVED = 2,
		DONE = 3,
	}

	public enum Result
	{
		SUCCESS = 0,
	}
}
