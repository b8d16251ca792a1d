// Hidden values: the code's own constant table, not decoded; every call returns 0.
public static class ObfuscatedValues
{
	public static int GetInt(int id) { return 0; }
}
