/// <summary>
/// The in-game attack's element kinds (the element an effect is shown with).
/// </summary>
public static class AttackInGameData
{
	public enum ATTACK_ELEMENT
	{
		NONE,
		FIRE,
		ICE,
		ELECTRIC,
		POISON,
	}
}
