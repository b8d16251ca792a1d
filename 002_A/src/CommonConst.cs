/// <summary>
/// INVENTORY_MAX_NUM: the slots an inventory list shows past the filled ones while more can be
/// bought (one line of six).
/// </summary>
public static class CommonConst
{
	public const int INVENTORY_MAX_NUM = 6;

	/// <summary>The taming chance of something that cannot be tamed (a parameter's default).</summary>
	public const float TAMING_PROB_DUMMY = 0f;
}
