/// <summary>
/// The character classes a status icon tells apart; ARISTLA is the player class.
/// </summary>
public enum CLASS_TYPE
{
	ARISTLA = ComponentType.PLAYER,
}
