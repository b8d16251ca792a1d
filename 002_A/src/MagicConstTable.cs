// Hidden-value table (the code's own hidden constants): not decoded; each getter returns the type's default.
public static class MagicConstTable
{
	public static float GetValueData(int id)
	{
		return 0f;
	}

	public static int GetActData(int id)
	{
		return 0;
	}
}
