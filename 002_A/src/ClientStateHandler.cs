/// <summary>
/// The client states that MainManager goes to after a stage (GotoInGame, GotoTransition).
/// </summary>
public static class ClientStateHandler
{
	public enum State : byte
	{
		NONE = 0,
		NORMAL = 1,
	}
}
