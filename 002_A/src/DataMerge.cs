/// <summary>
/// The account data merge: whether its window is open.
/// </summary>
public static class DataMerge
{
	static bool open;

	public static bool IsOpen()
	{
		return open;
	}
}
