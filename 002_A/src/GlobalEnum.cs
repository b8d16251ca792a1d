/// <summary>
/// Stage ids of the guide (tutorial) battles and the chapter from which the guide no longer starts.
/// </summary>
public static class GlobalEnum
{
	// The guide battles come one after another in the first chapter (the zodiac promotion guide is
	// fought on the same stage as the other).
	public const int SPROT_GUIDE_WALK_STAGE_ID = CONSTANTS.FIRST_MAP_ID;
	public const int SPROT_GUIDE_SKILL_STAGE_ID = CONSTANTS.FIRST_MAP_ID + 1;
	public const int SPROT_GUIDE_CLASSUP_STAGE_ID = CONSTANTS.FIRST_MAP_ID + 2;
	public const int SPROT_GUIDE_MASTERY_STAGE_ID = CONSTANTS.FIRST_MAP_ID + 3;
	public const int SPROT_GUIDE_PROMOTE_STAGE_ID = CONSTANTS.FIRST_MAP_ID + 4;
	public const int SPROT_GUIDE_PROMOTE_STAGE_ID_ZODIAC = SPROT_GUIDE_PROMOTE_STAGE_ID;
	public const int SPROT_GUIDE_REPEAT_STAGE_ID = CONSTANTS.FIRST_MAP_ID + 5;

	// The last guide stage of the first chapter, and the first stage after the guide.
	public const int STAGE_1_6 = CONSTANTS.FIRST_MAP_ID + 5;
	public const int GUIDE_TUTORIAL_LIMIT_CHAPTER = STAGE_1_6 + 1;
}
