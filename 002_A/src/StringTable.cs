// Hidden values: the code's own string table, not decoded; every call returns an empty string.
public static class StringTable
{
	public static string Get(int id) { return string.Empty; }
	public static string Get(eLANGUAGE_TYPE type, int id) { return string.Empty; }
}
