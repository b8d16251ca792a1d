/// <summary>
/// Small integers the thief passes as arguments: 0 (also read as false), 1, 2 and -1.
/// </summary>
public static class Varargs
{
	public const int NULL_INT = 0;
	public const int ZERO_INT = 0;
	public const int ONE_INT = 1;
	public const int TWO_INT = 2;
	public const int POS_INT = 1;
	public const int NEG_INT = -1;
	public const int PUI_INT = 1;
}
