/// <summary>
/// Server reply checks and the props of the pet foods that a stage preloads.
/// </summary>
public static class GlobalDefine
{
	public static class ServerErrorCheck
	{
		// The reply that still carries a short result block ("the value 100").
		public const int PROTOCOL_ERROR = 100;
	}

	// Prop ids of the pet foods, one per temper, numbered in the order the stage lists them.
	public const int ITEM_ID_PET_FOOD_FRIENDLY = 1101;
	public const int ITEM_ID_PET_FOOD_AGGRESSIVE = 1102;
	public const int ITEM_ID_PET_FOOD_NEUTRAL = 1103;
	public const int ITEM_ID_PET_FOOD_FEARENESS = 1104;
	public const int ITEM_ID_PET_FOOD_RAZA = 1105;
	public const int ITEM_ID_PET_FOOD_FOUL = 1106;
	public const int ITEM_ID_PET_FOOD_UNDEAD = 1107;
	public const int ITEM_ID_PET_FOOD_MAGIC = 1108;
}
