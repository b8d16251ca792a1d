/// <summary>
/// What a stage finish reply asks the client to send or refresh afterwards.
/// </summary>
public static class StageFinishACK
{
	public enum SendType : byte
	{
		NONE = 0,
		REQUIRE_GUID = 1,
		ALL = 2,
	}
}
