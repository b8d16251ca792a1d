/// <summary>
/// Localized texts by key: a key names the text id of the game's text table (GameDB.GetText).
/// </summary>
public class LocalizeData : AbstractSingleton<LocalizeData>
{
	public string GetText(LocalizeKey key)
	{
		return AbstractSingleton<GameDB>.Instance.GetText((int)key);
	}
}

public enum LocalizeKey
{
	KEY_11325 = 11325,
}
