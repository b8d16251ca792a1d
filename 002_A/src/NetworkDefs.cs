/// <summary>
/// Named values of the network's answers: the login result of a player who is logged in (the intro
/// lab's checks take 1 as a login and 0 as a new player).
/// </summary>
public static class NetworkDefs
{
	public static class LoginResult
	{
		public const int NewPlayer = 0;
		public const int Logined = 1;
	}
}
