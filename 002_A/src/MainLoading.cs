/// <summary>
/// The main loading step: isCreate stays false until it has built the game's data, so a table
/// look-up made before then does not report a missing row.
/// </summary>
public class MainLoading : AbstractSingleton<MainLoading>
{
	public bool isCreate = false;
}
