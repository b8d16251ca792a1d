// Hidden values: the code's own constant table, not decoded; every call returns the type's default.
public static class EncryptedValues
{
	public static int GetInt(int id) { return 0; }

	public static float GetFloat(int id) { return 0f; }
}
