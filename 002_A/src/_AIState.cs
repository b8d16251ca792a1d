// Hidden values: the AI's tuning table (entries by name), not decoded; every call returns the type's default.
public static class _AIState
{
	public static int Value(string name) { return 0; }

	public static float Float(string name) { return 0f; }
}
