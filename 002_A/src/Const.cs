/// <summary>
/// Result codes the Toast sample screen tells apart after a login.
/// </summary>
public static class Const
{
	public static class Code
	{
		public static class Login
		{
			public const int FAILURE = RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_LOGIN_FAIL;
		}
	}

	public static class DetailCode
	{
		public static class Login
		{
			/// <summary>The login failed because the device is on a guest account.</summary>
			public const int GUEST_LOGIN = RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_NOT_LOGIN;
		}
	}

	/// <summary>The scene's physics layers the mover's ground and wall rays tell apart.</summary>
	public enum Layer
	{
		IgnoreCollision = 8,
		IgnoreCollisionBetween,
		BottomFloor,
		Wall,
		VirtualWall,
		SafetyZone,
		NavMesh,
		Creature,
		CreatureCollider,
		StopObject,
	}

	/// <summary>The nav mesh areas a body walks on.</summary>
	public enum Area
	{
		Ground,
	}

	/// <summary>How an own nav mesh agent speeds up and turns.</summary>
	public static class Setting
	{
		public const float AGENT_ACCELERATION = 100f;
		public const float AGENT_ANGULAR_SPEED = 720f;
	}

	// The player's inventory, partner and lab names (Player).
	/// <summary>Slots below this are worn equipment; the bag starts here.</summary>
	public const int INVENTORY_SLOT_COUNT = CONSTANTS.INVENTORY_EQUIPMENT_ITEM_END;
	/// <summary>How many of one potion a potion slot takes into a stage.</summary>
	public const int SMALLEST_MULTIPLICATOR = SERVERCONSTANTS.AVAILABLE_POTION_COUNT;
	public const byte SELECT_PARTNER = CONSTANTS.PARTNER_STATUS_BATTLE_JOIN;
	public const byte NOT_SELECT_PARTNER = CONSTANTS.PARTNER_STATUS_FREE;
	public const byte BATTLE_SLOT_NONE = CONSTANTS.PARTNER_BATTLE_SLOT_NONE;
	public const byte MIN_BATTLE_SLOT = CONSTANTS.PARTNER_BATTLE_SLOT_NO_01;
	public const byte MAX_BATTLE_SLOT = CONSTANTS.PARTNER_BATTLE_SLOT_NO_02;
	/// <summary>No skill in the slot: what the server is sent, and the index a skill not found has.</summary>
	public const int NONE_SKILL_SEND_SERVER = -1;
	// The lab doctors' stations (GameDB.Plasma_Doctor.Position).
	public const int RIGHT_HAND = (int)DoctorPosition.PRODUCE;
	public const int LEFT_HAND = (int)DoctorPosition.PROMOTION;
	public const int SMELT = (int)DoctorPosition.SMELT;
	public const int STAR = (int)DoctorPosition.EXALT;
	public const int MIN_SMELT_RANK = CONSTANTS.ITEM_INIT_RANK;
	// The item kinds (GameDB.Items.I_Type1) the weapon doctor takes as ingredients, and the armour
	// kinds (I_Type1, and I_Type2 for the armour pieces) of the armour doctor.
	public const int RIGHT_HAND_WEAPON_KNIFE = (int)GameDB.ITEM.WEAPON;
	public const int RIGHT_HAND_WEAPON_ARMOR = (int)GameDB.ITEM.OUTER;
	public const int RIGHT_HAND_WEAPON_GUN = (int)GameDB.ITEM.WEAPON;
	public const int RIGHT_HAND_WEAPON_STAFF = (int)GameDB.ITEM.WEAPON;
	public const int RIGHT_HAND_WEAPON_XBOW = (int)GameDB.ITEM.WEAPON;
	public const int RIGHT_HAND_PIELD = (int)GameDB.ITEM.GLOVES;
	public const int LEFT_HAND_ARMO = (int)GameDB.ITEM.OUTER;
	public const int LEFT_HAND_ARMO_SHIRTS = (int)GameDB.ITEM.OUTER;
	public const int LEFT_HAND_ARMO_SHOSE = (int)GameDB.ITEM.SHOES;
	public const int LEFT_HAND_ARMO_PANTS = (int)GameDB.ITEM.HAT;
}
