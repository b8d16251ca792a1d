// Hidden values: the code's own string table, not decoded; every call returns an empty string.
namespace A
{
	public static class Strings
	{
		public static string Get(int id) { return string.Empty; }
	}
}
