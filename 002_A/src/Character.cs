/// <summary>
/// A character's kind, as the stage guides wait for it (AbstractLogic.GetCharacterType).
/// </summary>
public static class Character
{
	public enum Type
	{
		NONE = 0,
		SPEAR,
	}
}
