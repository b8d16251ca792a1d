/// <summary>
/// Kinds of the monsters that appear to join after a stage; APPEAR_NONE ends their list.
/// </summary>
public static class PlayerType
{
	public const byte APPEAR_NONE = 0;
}
