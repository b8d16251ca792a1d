/// <summary>
/// The login result codes that Network.loginResult holds: 0 while no login has answered, SUCCESS
/// after a successful one (the value Network.ResetAllStageInfo checks).
/// </summary>
public static class LoginResult
{
    public const int SUCCESS = 1;
}
