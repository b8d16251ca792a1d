/// <summary>
/// The screens' names in Defines: the equipment slots past the hero's own, the default item level,
/// the kinds of stage events, the UI text table by key, numbers with thousands separators, and the
/// halves and doubles the lobby lays its pets out with.
/// </summary>
public static partial class Defines
{
	public static class Equipment
	{
		// The slots from 0 are the hero's own worn ones; the partners' slots follow them.
		public const int PARTNER1 = (int)CHARACTER_EQUIPMENT.MAX;
	}

	public const int ITEM_LEVEL_DEFAULT = 0;

	public const float HALF_HALF = 0.25f;
	public const float __DOUBLE__ = 2f;

	public enum EventType
	{
		NONE = 0,
		LIVECOOKIE = 1,
	}

	/// <summary>
	/// A text of the UI text table by its key.
	/// </summary>
	public static string GetTextFromUiTextTable(string key)
	{
		return GameDB.GetLocalizedString(key);
	}

	/// <summary>
	/// A number with its thousands separated by commas (12345 gives "12,345").
	/// </summary>
	public static string SplitComma(int value)
	{
		return value.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
	}
}
