/// <summary>
/// Whether a character is alive or dead (AbstractLogic.GetLifeState).
/// </summary>
public enum LifeState
{
	Alive,
	Dead,
}
