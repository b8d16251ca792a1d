/// <summary>
/// Which way the player's touch input went.
/// </summary>
public static class AbstractControl
{
	public const int INPUT_UP = 1;
	public const int INPUT_DOWN = 2;
}
