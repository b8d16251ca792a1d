/// <summary>
/// Cleaning of the texts that come from a server's property list.
/// </summary>
public static class StringLaundry
{
	/// <summary>
	/// The text without the spaces and line ends around it.
	/// </summary>
	public static string Laundry(this string text)
	{
		return text.Trim();
	}
}
