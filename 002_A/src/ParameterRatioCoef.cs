/// <summary>
/// How an attacker's skill power is weighed against a target: of the same kind or the opposite.
/// </summary>
public static class ParameterRatioCoef
{
	public enum HitType
	{
		SAME,
		OPPOSITE,
	}
}
