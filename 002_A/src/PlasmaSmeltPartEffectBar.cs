/// <summary>
/// The smelt screen's effect bars ("TweenScale_Line_N" under its top UI), one per type.
/// </summary>
public static class PlasmaSmeltPartEffectBar
{
	public enum PLASMA_SMELT_PART_EFFECT_TYPE
	{
		CENTER_LEFT = 0,
		CENTER_RIGHT = 1,
		SIDE_LEFT = 2,
		SIDE_RIGHT = 3,
		Max = 4,
		Last = 4,
	}
}
