/// <summary>
/// The named values of the intro fusion scenario (IntroFusionStageObject): the value each use implies
/// (a flag named for false is 0, a stage finish of the intro is a win, the popup's place, time and
/// label height are the popup's own defaults, the talk and mob indexes are the first entry, no
/// doctor for the finish); the values no use implies are 0.
/// </summary>
public static class SCENARIO
{
	public const float INTRO_FUSION_ACTION_SET_ACTION_FORCED_HIDE = 0f;
	public const int INTRO_FUSION_ACTION_SET_ACTION_INDEX = 0;
	public const int INTRO_FUSION_ACTION_SET_ACTION_OPTION = 0;
	public const int INTRO_FUSION_ACTION_SET_ACTION_SHOW_DIALOG = 0;
	public const float INTRO_FUSION_ACTION_SET_ACTION_SHOW_DIALOG_HELP = 0f;
	public const int INTRO_FUSION_ACTION_SET_ACTION_SHOW_PICK_UI = 0;
	public const float INTRO_FUSION_ACTION_SET_ACTION_SHOW_TUTORIAL = 0f;
	public const int INTRO_FUSION_ACTION_SET_ACTION_STATE = 0;
	public const float INTRO_FUSION_ACTION_SET_ACTION_SYNC_WITH_SLICE = 0f;
	public const float INTRO_FUSION_ACTION_SET_ACTION_USING_SERVER = 0f;
	public const int INTRO_FUSION_ACTION_SET_CLOSED_ITEM_RESOURCE = 0;
	public const int INTRO_FUSION_ACTION_SET_REACT = 0;
	public const int INTRO_FUSION_ACTION_SET_UPDATE_TARGET = 0;
	public const int INTRO_FUSION_BLOCKED_MY_ACTION = 0;
	public const int INTRO_FUSION_COROUTINE_ENABLE = 0;
	public const int INTRO_FUSION_COROUTINE_ENABLE2 = 0;
	public const int INTRO_FUSION_COROUTINE_ENABLE3 = 0;
	public const int INTRO_FUSION_COROUTINE_ENABLE4 = 0;
	public const int INTRO_FUSION_COROUTINE_ENABLE5 = 0;
	public const int INTRO_FUSION_COROUTINE_ENABLE6 = 0;
	public const int INTRO_FUSION_COROUTINE_ENABLE7 = 0;
	public const int INTRO_FUSION_COROUTINE_UI_STATE = 0;
	public const int INTRO_FUSION_CURRENT_MOB_AI_ID = 0;
	public const int INTRO_FUSION_CURRENT_TALK_ID = 0;
	public const float INTRO_FUSION_DISAPPEAR_INITIAL_DELAY_TIME = 0f;
	public const int INTRO_FUSION_DISAPPEAR_NPC_ACTION_INDEX = 0;
	public const int INTRO_FUSION_DISAPPEAR_NPC_APPEAR_TYPE = 0;
	public const bool INTRO_FUSION_DISAPPEAR_NPC_ISREVERSE = false;
	public const int INTRO_FUSION_DISAPPEAR_SET_ACTIVE_FALSE = 0;
	public const int INTRO_FUSION_DISAPPEAR_SET_MOB_ACTIVE_FALSE = 0;
	public const float INTRO_FUSION_DISTANCE_FROM_JACKIE = 0f;
	public const int INTRO_FUSION_FINISH_RESULT_SUCCESS = 0;
	public const int INTRO_FUSION_FINISH_STAGE_IS_DIRECT = 0;
	public const int INTRO_FUSION_FINISH_STAGE_IS_VICTORY = 1;
	public const int INTRO_FUSION_FINISH_STAGE_NEXT_TITLE = 0;
	public const int INTRO_FUSION_FINISH_STAGE_PLAY_TYPE = 0;
	public const int INTRO_FUSION_FINISH_STAGE_SLOT_INDEX = -1;
	public const int INTRO_FUSION_FINISH_STAGE_USE_CALLBACK = 1;
	public const int INTRO_FUSION_FINISH_STAGE_USE_DIALOG = 0;
	public const int INTRO_FUSION_FINISH_STAGE_USE_RESULT_POPUP = 0;
	public const float INTRO_FUSION_FINISH_WAIT_TIME = 0f;
	public const int INTRO_FUSION_FIRST_TALK_ID = 0;
	public const float INTRO_FUSION_HILL_POS_X = 0f;
	public const float INTRO_FUSION_HILL_POS_X_2 = 0f;
	public const float INTRO_FUSION_HILL_POS_Y = 0f;
	public const float INTRO_FUSION_HILL_POS_Y_2 = 0f;
	public const float INTRO_FUSION_HILL_POS_Z = 0f;
	public const float INTRO_FUSION_HILL_POS_Z_2 = 0f;
	public const float INTRO_FUSION_HILL_RANGE = 0f;
	public const float INTRO_FUSION_HILL_RANGE2 = 0f;
	public const int INTRO_FUSION_INIT_UI_STATE = 0;
	public const int INTRO_FUSION_INTRO_TALK_ID = 0;
	public const int INTRO_FUSION_LAST_TALK_ID = 0;
	public const int INTRO_FUSION_LOAD_INVENTORY_BELT_MAX_SLOT = 0;
	public const int INTRO_FUSION_LOAD_INVENTORY_INCREASE = 0;
	public const int INTRO_FUSION_LOAD_INVENTORY_INDEX = 0;
	public const int INTRO_FUSION_LOAD_INVENTORY_INSERT_ITEM_ID = 0;
	public const int INTRO_FUSION_LOAD_INVENTORY_KIND = 0;
	public const int INTRO_FUSION_LOAD_INVENTORY_MAX_SLOT = 0;
	public const int INTRO_FUSION_LOAD_INVENTORY_STATE = 0;
	public const int INTRO_FUSION_MOB_AI_ACTION_INDEX = 0;
	public const int INTRO_FUSION_MOB_AI_APPEAR_TYPE = 0;
	public const bool INTRO_FUSION_MOB_AI_ISREVERSE = false;
	public const int INTRO_FUSION_MOB_AI_TALK_ID = 0;
	public const int INTRO_FUSION_NEXT_SCENE = 0;
	public const int INTRO_FUSION_NEXT_SCENE_OPTION1 = 0;
	public const int INTRO_FUSION_NEXT_SCENE_OPTION2 = 0;
	public const int INTRO_FUSION_PLAY_FIRST_FUSION_LAB = 1;
	public const int INTRO_FUSION_PROP_POPUP_ADD_MODE = 50;
	public const float INTRO_FUSION_PROP_POPUP_COUNT = 0f;
	public const int INTRO_FUSION_PROP_POPUP_ITEM_ID = 0;
	public const float INTRO_FUSION_PROP_POPUP_MAX_COUNT = 370f;
	public const float INTRO_FUSION_PROP_POPUP_MIN_COUNT = 0.2f;
	public const int INTRO_FUSION_PROP_POPUP_SHOW_COUNT = 0;
	public const int INTRO_FUSION_PROP_POPUP_TYPE = 0;
	public const int INTRO_FUSION_SEND_PLAYER_IN = 0;
	public const int INTRO_FUSION_SET_CAMEAR_ZOOM_OUT = 0;
	public const int INTRO_FUSION_SET_MOB_ACTIVE_FALSE = 0;
	public const int INTRO_FUSION_START_MOD_AI = 1;
	public const int INTRO_FUSION_VERIFY_REQUIRED_ITEMS = 0;
	public const float INTRO_FUSION_WAIT_BEFORE_WAVE = 0f;
	public const float INTRO_FUSION_WAIT_MOB_AI_APPEAR = 0f;
	public const float INTRO_FUSION_WAIT_STORY_COMPLETE = 0f;
	public const float INTRO_FUSION_WAIT_TALK_COMPLETE = 0f;
	public const float INTRO_FUSION_WAIT_TALK_COMPLETE2 = 0f;
	public const float INTRO_FUSION_WAIT_TALK_COMPLETE3 = 0f;
	public const int INTRO_FUSION_WAVE_TALK_ID = 0;
}
