/// <summary>
/// Named values of the prop logic: HP 0 is a destroyed prop, a closed container keeps 1 HP.
/// </summary>
public static class RUNTIME_CONSTANTS
{
	public const int ZERO = 0;
	public const int HP_VAL_NO = 0;
	public const int HP_VAL_DEAD = 0;
	public const int CONTAINER_CLOSED_STATE = 1;
	public const int STATE_NORMAL = 0;
	public const float DEFAULT_BREAK_RATE = 1f;
}
