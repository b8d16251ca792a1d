using UnityEngine;
using System;
using System.Text;
using Facebook;

public class Definitions : MonoBehaviour {
	public static void Destroy (UnityEngine.Object sprite) {UnityEngine.Object.Destroy(sprite);	}
	
	public static string PartToString(ItemPart p) {return p.ToString(); }
	public static bool IsWeapon(ItemPart p) { return (p == ItemPart.sword || p == ItemPart.warhammer || p == ItemPart.staff); }

	public static string GetClassString(int c) {
		switch (c) {
		case Classes.warrior: return GameDB.GetLocalizedString("CLASSDESC1");
		case Classes.longbow: return GameDB.GetLocalizedString("CLASSDESC2");
		case Classes.cleric: return GameDB.GetLocalizedString("CLASSDESC3");
		case Classes.thief: return GameDB.GetLocalizedString("CLASSDESC4");
		default: return "ERROR";
		}
	}
	public static string CalToString(int cal) { return cal.ToString(GameDB.GetLocalizedString("NUMBER_FORMAT")); }
	public static string CurrencyToString (Currency c, int v) {
		string text = String.Empty;
		switch (c) {
		case Currency.CURRENCY_GEM0 : text = GameDB.GetLocalizedString("GEM0PRICE"); break;
		case Currency.CURRENCY_GEM1 : text = GameDB.GetLocalizedString("GEM1PRICE"); break;
		case Currency.CURRENCY_GEM2 : text = GameDB.GetLocalizedString("GEM2PRICE"); break;
		case Currency.CURRENCY_GEM3 : text = GameDB.GetLocalizedString("GEM3PRICE"); break;
		}
		// An unlisted currency leaves text empty, so v is not shown.
		return string.Format(text, v);
	}
	/// <summary>
	/// Only result codes above 2 count as a win.
	/// </summary>
	public static bool Won (int b) { return b > 2; }
	public static long GetGlobalFileTime () { return System.DateTime.UtcNow.ToFileTimeUtc(); }
	public static bool IsPartial (HitType h) { return (h == HitType.PARTIAL || h == HitType.DEFLECTION || h == HitType.NO_PENETRATION || h == HitType.BORED || h == HitType.BLOCKED); }
	public static bool IsFail (HitType h) { return (h == HitType.DEFLECTION || h == HitType.NO_PENETRATION || h == HitType.BORED || h == HitType.BLOCKED); }
	public static bool IsDeflected (HitType h) { return (h == HitType.DEFLECTION || h == HitType.BLOCKED); }
	public static bool IsFull (HitType h) { return h == HitType.FULL_HIT; }
	public static bool IsDone (HitType h) { return (h == HitType.DEFLECTION || h == HitType.NO_PENETRATION || h == HitType.BORED || h == HitType.BLOCKED || h == HitType.FULL_HIT); }
	public static bool IsPerfect (HitType h) { return (h == HitType.FULL_HIT); }
	public static bool IsPenetrate (HitType h) { return h == HitType.NO_PENETRATION; }
	
	/// <summary>
	/// Bearing clockwise from +z toward +x, in [0, 360) when z &gt; 0. When z &lt; 0 the result is
	/// in (90, 270), but with z == 0 and x &lt; 0 it returns -90, not 270.
	/// </summary>
	public static float AngleInDegreesFromVectorToPosition (ref Vector3 v) {
		if (v.z > 0) {
			if (v.x >= 0)
				return Mathf.Atan(v.x / v.z) * Mathf.Rad2Deg;
			return 360 + Mathf.Atan(v.x / v.z) * Mathf.Rad2Deg;
		}
		if (v.z == 0) {
			if (v.x > 0)
				return 90;
			// The zero vector has no direction, so 0 is returned.
			if (v.x == 0)
				return 0; // undefined, 
			return -90;
		}
		return 180 + Mathf.Atan(v.x / v.z) * Mathf.Rad2Deg;
	}
	public static float GetScreenCenter () { return Screen.width *0.5f; }
	public static float AdjustRotationDegrees (float f) {
		float big = 180;
		float small = -180;
		
		// Shifts by whole turns into [-180, 180]. Example: -540 becomes -180 and 400 becomes 40;
		// values already in range are left alone.
		if (f < small)
			f += Mathf.Ceil((small-f)/360f) *360;
		else if (f > big)
			f -= Mathf.Ceil((f-big)/360f) *360;
		return f;
	}
	public static string MakeUpSize (string s) {
		int len = s.Length;
		// Appends the digits 1, 2, 3... until the name reaches the minimum length; longer names
		// are unchanged.
		if (len < Rules.MIN_USERNAME_CHARACTERS) {
			for (int i = 0; i < Rules.MIN_USERNAME_CHARACTERS-len; i++)
				s+= ((i%Rules.MAX_USERNAME_CHARACTERS)+1).ToString();
		}
		return s;
	}

	public static byte[] FixPaddingTo16 (string s) {
		// Encodes the characters of s as ASCII. An input of 16 or
		// more characters comes back as is, unpadded.
		byte[] result = System.Text.Encoding.ASCII.GetBytes(s);
		if (result.Length >= 16)
			return result;
		byte[] padded = new Byte[16];
		System.Array.Copy(result, padded, result.Length);
		// Writes the same bytes right-aligned at the end of the 16-byte array; the copy above
		// left-aligns them at the start. Example: "42" gives "42" at bytes 0-1 and 14-15,
		// zeros between.
		System.Array.Copy(result, 0, padded, padded.Length - result.Length, result.Length);
		return padded;
	}

	public static string EncodeEntry (string key, int value) {
		return key + "" + value + "";
	}

	public static string FormatNumber (int value) {
		return string.Format("", value);
	}

	public static string PadStart (string s, int length = 0) {
		int len = s.Length;
		if (len < length) {
			for (int i = 0; i < length - len; i++)
				s = "" + s;
		}
		return s;
	}

	public static string GetStaticText1 () { return ""; }
	public static string GetStaticText2 () { return ""; }

	public static string TruncateSongTime(int t) {
		int min = (int)(t/60);
		int sec = t - min*60;
		// Pads seconds to two digits. Example: 125 gives "2:05".
		return min+":"+(sec<10?("0"+sec):(""+sec));
	}
	
	public static string EncodeStringArray (string[] array, char separator) {
		StringBuilder builder = new StringBuilder();
		foreach (string s in array) 
			builder.Append(s + separator);
		return builder.ToString();
	}
	
	/// <summary>
	/// Frees assets the old level no longer references before a collection.
	/// </summary>
	void OnLevelWasLoaded () {
		Resources.UnloadUnusedAssets(); 
		GC.Collect();
	}

	// ------------------------------------------------------------------------------------------
	// Time: milliseconds or seconds since 1970 (UTC); callers add the server's offset.

	public static long ElapsedMillisecondsFromEpochToNow () { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
	public static long GetCurrentTimeInSecondUTC () { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	public static long GetServerCurrentTimeTick () { return DateTime.UtcNow.Ticks; }
	public const int DAY_MINUTE = 60 * 24;
	public const int WEEK_DAY_COUNT = 7;
	/// <summary>How long a mail is kept, in seconds.</summary>
	public const long MAIL_EXPIRE_TIME = 30L * 24 * 3600;
	public const long HEART_SEND_REMAIN_INITIALIZE = 0;

	// ------------------------------------------------------------------------------------------
	// Prices and currencies.

	public static string GetCurrencyName (int currency) { return ((Currency)currency).ToString(); }
	/// <summary>A price as the screens show it: the amount with thousands separators.</summary>
	public static string GetPriceText (Currency c, int price) { return price.ToString("#,##0"); }
	public static string GetNeedCurrenctyMessage (Currency c, int price) { return GetPriceText(c, price) + " " + GetCurrencyName((int)c); }
	public static string GetThousandCommaString (string number, int group) {
		int start = number.StartsWith("-") ? 1 : 0;
		for (int i = number.Length - group; i > start; i -= group)
			number = number.Insert(i, ",");
		return number;
	}

	public enum EShopType { FREE = 0, GOLD = (int)Currency.GOLD, CASH = 5, GEM = (int)Currency.CASH, PEB = (int)Currency.PEB }
	public enum EPRODUCT_TYPE { GEM = (int)Currency.CASH, PEB = (int)Currency.PEB }
	public enum EShopItemType { ITEM = 1, GEM, PARTNER_GACHA, PLASMA_MATERIAL, BAG_INVENTORY, TICKET_COIN }
	public enum EShopData { PARTNER_GACHA = 3 }
	// What a purchase adds, as the gain popup's reward kind (the shop gives FREE_CASH for its PEB rewards and products).
	public const int SIZE_ITEM_GEM = CONSTANTS.REWARD_DAIYA;
	public const int SIZE_ITEM_FREE_CASH = CONSTANTS.REWARD_CHAOS;
	public const int SIZE_ITEM_LOOTING_ITEM = CONSTANTS.REWARD_ITEM;
	public const int SIZE_ITEM_PARTNER_BOX = 4;
	public const int SIZE_ITEM_BAG = 5;
	public const int ITEM_VALUE_EQUIPMENT = 1;

	// ------------------------------------------------------------------------------------------
	// Classes and item parts.

	public enum Class { Knight = 1, Hacker = 2 }
	public enum PC_CLASS { ALL = 0 }
	public const int CLASS_KNIGHT = (int)Class.Knight;
	public const int CLASS_SPEED = 2;
	public const int CLASS_ATK = 3;
	public const byte PC_CLASS_ID_NOVICE = 1;
	public const byte CHARACTER_INDEX_DOCTOR = 100;
	public const int CAN_NOT_RESELECT = -1;
	/// <summary>Index of the model resource in an item's resource list.</summary>
	public const int MODEL_TYPE = 0;

	/// <summary>A class of the players' table (PC_Status): the player classes and partners; others are monsters.</summary>
	public static bool IsPlayerClass (byte c) { GameDB.PC_Status status; return AbstractSingleton<GameDB>.Instance.GetData(c, out status); }
	public static bool IsMonsterClass (byte c) { return !IsPlayerClass(c); }
	public static bool IsAvatar (byte c) { return IsPlayerClass(c); }
	public static bool IsWarrior (byte c) { return c == CONSTANTS.PC_CLASS_INDEX_FIGHTER; }
	public static bool IsArcherClass (byte c) { return c == CONSTANTS.PC_CLASS_INDEX_GUNNER; }
	public static int ItemPartToInt (ItemPart p) { return (int)p; }
	/// <summary>The part whose slot is always the same: the equipment from the weapon to the suit.</summary>
	public static bool IsPartWithFixedSlot (ItemPart p) { return (int)p >= (int)ItemPart.WEAPON && (int)p <= (int)ItemPart.SUIT; }
	/// <summary>The item the local player has in that part's slot, or 0.</summary>
	public static int GetItemID (ItemPart p) {
		Player me = Network.Instance.GetMyInfo();
		if (me != null && me.items != null)
			foreach (CommonItem item in me.items)
				if (item != null && item.slot == (int)p)
					return item.itemid;
		return 0;
	}

	// ------------------------------------------------------------------------------------------
	// Hits.

	public static bool IsCritical (HitType h) { return h == HitType.CRITICAL || h == HitType.CRITICAL_NO_MOVE; }
	public static bool IsDefended (HitType h) { return h == HitType.EVADE; }
	public static bool IsNormalHit (HitType h) { return h == HitType.HIT || h == HitType.HIT_NO_MOVE; }
	public static bool IsKnockBack (HitType h) { return h == HitType.HIT_KNOCK_BACK || h == HitType.HIT_STUN_KNOCK_BACK; }
	public static bool IsStrongHit (HitType h) { return IsCritical(h) || h == HitType.HIT_KNOCK_DOWN || IsKnockBack(h) || h == HitType.HIT_STUN || h == HitType.HIT_STUN_KNOCK_DOWN; }
	/// <summary>Hits that move their target (the no-move hits and an evade do not).</summary>
	public static bool IsKnockbackableHit (HitType h) { return h != HitType.EVADE && h != HitType.HIT_NO_MOVE && h != HitType.CRITICAL_NO_MOVE; }
	/// <summary>Hits the target takes standing, in its guard.</summary>
	public static bool IsHitTypeForceGuard (HitType h) { return h == HitType.HIT_NO_MOVE || h == HitType.CRITICAL_NO_MOVE; }
	public const float DifferenceToRevice = 0.01f;

	// ------------------------------------------------------------------------------------------
	// Angles, touches and drags.

	/// <summary>The bearing of a vector in the XZ plane, in degrees (as AngleInDegreesFromVectorToPosition).</summary>
	public static float getAngleXZ (ref Vector3 v) { return AngleInDegreesFromVectorToPosition(ref v); }
	public static float simplifyAngle (float f) { return AdjustRotationDegrees(f); }
	public static float GetDegreeDifferenceY (float f) { return AdjustRotationDegrees(f); }
	/// <summary>Degrees as the fraction of a full circle, in [0, 1).</summary>
	public static float DegreeToCircleXPercent (float degree) { return Mathf.Repeat(degree, 360f) / 360f; }
	public const float CONSIDERABLE_ANGLE_RATIO = 0.5f;
	/// <summary>Drag distances in pixels, a fraction of the screen so every resolution feels the same.</summary>
	public static float GetScreenSensitivity () { return Screen.width / CONSTANTS.VIEW_X_SIZE; }
	public static float getPixelDragDistance () { return 10f * GetScreenSensitivity(); }
	public static float CheckAccumulateTouchThreshold () { return getPixelDragDistance(); }
	public static float GetDefaultClickBlockDiff () { return getPixelDragDistance(); }
	/// <summary>Whether a point is far enough from the camera that its object loads when it comes near.</summary>
	public static bool CheckNeedLoading (GameObject target, Vector3 position) {
		Camera camera = Camera.main;
		return camera != null && (camera.transform.position - position).sqrMagnitude > 50f * 50f;
	}

	// ------------------------------------------------------------------------------------------
	// Build and patch.

	public static bool IsRealDevice () { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
	public static bool IsMarketVersion () { return CONSTANTS.IS_REAL; }
	public static bool IsFSNBuild () { return false; }
	public static bool IsFTBuild () { return false; }
	public static bool IsFastPatch () { return !AbstractSingleton<MainManager>.Instance.usePatch; }
	public static byte[] GetBytes (string s) { return Encoding.UTF8.GetBytes(s); }
	public static string GetPatchKey (string key) { return key; }
	/// <summary>The folder of a patch version under the patch server's address.</summary>
	public static string GetPath (string baseUrl, int patchVersion) { return baseUrl.TrimEnd('/') + "/" + patchVersion + "/"; }

	// ------------------------------------------------------------------------------------------
	// Names, kinds and paths the screens use.

	public static class LanguageCode { public const Language ENGLISH = Language.EN; }
	public const int LANGUAGE_TYPE_KOREAN = (int)Language.KO;
	public const int LANGUAGE_TYPE_JAPANESE = (int)Language.JA;
	public const int LANGUAGE_TYPE_CHINESE = (int)Language.SC;
	public enum LAYER { DEFAULT = 0, PLAYER = 8 }
	public enum INVENTORY_TYPE { SLOT = 0, ENHANCE_R = 1 }
	public static class PlayerInfomation {
		public const string USER_NO = "USER_NO";
		public const string SLOT_INDEX = "SLOT_INDEX";
		public const string ITEM_ID = "ITEM_ID";
		public const string COUNT = "COUNT";
	}
	public static class SPRITE_NAME {
		public const string PARTNER_LIST_TRANSMISSION_TEXT_01 = "partner_list_transmission_text_01";
		public const string PARTNER_LIST_RECHARGE_TEXT_01 = "partner_list_recharge_text_01";
	}
	public const byte CHAT_TYPE_NORMAL = 0;
	public const byte CHAT_TYPE_WHISPER = 1;
	public const byte CHAT_TYPE_NOTICE = 2;
	public const int ACQUIRE_TYPE_FROM_MONSTER = 1;
	public const int ACQUIRE_TYPE_FROM_STAGE = 2;
	public const int ACQUIRE_TYPE_FROM_SKILL = 3;
	public const int ACQUIRE_TYPE_FROM_ENCHANT = 4;
	public const int WHISPER_TYPE_FROM_BATTLE = 1;
	public const int WHISPER_TYPE_FROM_PARTY = 2;
	public const int WHISPER_TYPE_FROM_SKILL = 3;
	public const int WHISPER_TYPE_FROM_ENCHANT = 4;
	public const int ARENA_RANKING_DAY = 0;
	public const int ARENA_RANKING_CREW = 1;
	public const int STAGE_TYPE_ARENA = 1;
	public const string STAGE_MARKET = "Arena";
	public const int TALK_REWARD = 1;
	public const string PREF_ARENA_REWARD_TAP = "ArenaRewardTap";
	public const string OBJ_NAME_BATTLE_BUTTON = "BattleButton";
	public const string OBJ_NAME_LEFT_MONOTOR = "LeftMonitor";
	public const string OBJ_NAME_RIGHT_MONITOR = "RightMonitor";
	public const string OBJ_NAME_PLAYER = CONSTANTS.PLAYER_NAME;
	public const string OBJ_NAME_NPC = "NPC";
	public const string OBJ_NAME_POPUP_CREATECHARACTER = "TouchCreateCharacter";
	public const string OBJ_NAME_POPUP_MAKENEWCHARACTER = "TouchMakeNewCharacter";
	public const string LABEL = "Label";
	public const string PANNEL = "Panel";
	public const string RESOURCE_BODY_NAME_PREFIX = "Body";
	public const string PATH_EVENT_BANNER = "Textures/EventBanner/";
	public const string EMPTY_DOT_SYMBOL = ".";
	public const string SYMBOL_HOR_LINE_FULLWIDTH = "\n\u2015\u2015\u2015\u2015\u2015\u2015\n";
	// Fade shader properties of the world map.
	public const string NEW_COLOR_INT_NAME = "_ColorInt";
	public const string NEW_MIX_DIFUSE = "_MixDiffuse";
	public const float COLOR = 0.5f;
	public const float COLOR2 = 0.8f;
	// A building of the player's town, as a mail names it by its item id.
	public enum BUILDING_ID { NONE = 0 }
}
