// Hidden values: the code's own string table, not decoded; every call returns an empty string.
public static class EncryptedStrings
{
	public static string Get(int id) { return ""; }
}
