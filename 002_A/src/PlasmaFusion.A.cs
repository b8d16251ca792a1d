// Hidden values: the code's own constant table that PlasmaFusion reads as A._52 and A._186 (a member of the
// class, so it is found before the namespace A), not decoded; every call returns the type's default.
public partial class PlasmaFusion
{
	private static class A
	{
		public static int _52(int id) { return 0; }

		public static float _186(int id) { return 0f; }
	}
}
