/// <summary>
/// Which player of the device a logic belongs to: the stage's alarms follow only the first.
/// </summary>
public enum PlayerIndex
{
	PLAYER1 = 0,
	PLAYER2 = 1,
}
