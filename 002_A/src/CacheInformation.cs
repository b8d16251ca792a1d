/// <summary>
/// What the client keeps at hand between screens: the resource name of the selected character.
/// </summary>
public static class CacheInformation
{
	public static string SelectedCharacTempName = string.Empty;
}
