// Hidden values: the code's own constant table, not decoded; every call returns the type's default.
namespace A
{
	public static class Constants
	{
		public static int GetInt(int id) { return 0; }

		public static float GetFloat(int id) { return 0f; }

		// Leaves the array zeroed.
		public static void FillArray(byte[] array, int id) { }
	}
}
