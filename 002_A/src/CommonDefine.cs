/// <summary>
/// The AI's target search constants: the side a search looks for and how far an AI sees.
/// </summary>
public static class CommonDefine
{
	/// <summary>The target-effect code a search passes to CanGiveTargetEffect (1: an enemy, as the monsters' search asks).</summary>
	public static class TargetEffectTypeCode
	{
		public const int ENEMY = 1;
	}

	/// <summary>How far an AI sees an enemy before it widens the search: the AI's find range (AIState.FIND_RANGE).</summary>
	public const float RANGE_AI_SEE_ENEMY = 10f;
}
