/// <summary>
/// The ticket booster options of the stage ready screen's balloons, by their order (the formula
/// prices them in this order).
/// </summary>
public enum BoosterKey
{
	BOOSTER_0 = 0,
	BOOSTER_1,
	BOOSTER_2,
	BOOSTER_3,
}
