// Hidden values: the code's own table of numbers, not decoded; every call returns the type's default (0).
namespace A
{
	public static class c2e417e73ceb3dc6ba10a3bd8fb6fe12a
	{
		public static int cd4f8b8a8332871b702d4ccd8f9065116(int id) { return 0; }

		public static float cee9d4844b66436dd307b6dd05eb01b82(int id) { return 0f; }
	}
}
