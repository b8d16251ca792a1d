/// <summary>
/// The parts of the game's string table: the common texts (time formats and the like).
/// </summary>
public enum eLANGUAGE_TYPE
{
	LANGUAGE_TYPE_COMMON = 0,
}
