/// <summary>
/// The game's global ids that the stage's resources use: the pet foods, whose drop models the
/// unlimited dungeon preloads. The shipped props table holds none of them, so nothing is preloaded
/// for them until it does.
/// </summary>
public static partial class GlobalDefine
{
	public const int ITEM_ID_PET_FOOD_FRIENDLY = 9001;
	public const int ITEM_ID_PET_FOOD_AGGRESSIVE = 9002;
	public const int ITEM_ID_PET_FOOD_NEUTRAL = 9003;
	public const int ITEM_ID_PET_FOOD_FEARENESS = 9004;
	public const int ITEM_ID_PET_FOOD_RAZA = 9005;
	public const int ITEM_ID_PET_FOOD_FOUL = 9006;
	public const int ITEM_ID_PET_FOOD_UNDEAD = 9007;
	public const int ITEM_ID_PET_FOOD_MAGIC = 9008;
}
