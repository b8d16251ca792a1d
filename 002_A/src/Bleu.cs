// Hidden values: the code's own string table (PlasmaFusion reads it), not decoded; every call returns an empty string.
public static class Bleu
{
	public static string _10(int id) { return ""; }
}
