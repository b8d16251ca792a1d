// Hidden values: the code's own string table, not decoded; every call returns an empty string.
namespace A
{
	public static class c5e257b3215461e24ce78b8e85f0822cf
	{
		public static string c87e51756a3e12ab287f917fe9aad9715(int id) { return string.Empty; }
	}
}
