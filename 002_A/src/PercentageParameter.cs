/// <summary>
/// Strengths given in percent: 100 for each point of damage.
/// </summary>
public static class PercentageParameter
{
	public const int DAMAGE_PER_STRENGTH = 100;
}
