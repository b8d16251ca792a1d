/// <summary>
/// Display settings of the in-game numbers: the scale of the damage and HP numbers.
/// </summary>
public static class PreferencesEtc
{
	public const float HPScaleValue = 1f;
}
