/*
 * Keeps the game's player settings and one-time flags in Unity PlayerPrefs, mostly under keys that
 * start with the "z21." prefix. Awake loads the sound, push, vibration, camera, record, joypad,
 * quality, auto-play, language and shop-popup times into fields; the instance members then answer
 * from those fields and write each change back to PlayerPrefs. The static members skip that cache
 * and read or write PlayerPrefs on every call, mostly as pairs where a read checks a 1/0 flag and
 * a matching complete or save call sets it. Some writes call PlayerPrefs.Save at once, while the
 * others are left for Unity to write out later.
 */
using UnityEngine;
using System;

/// <summary>
/// The instance members assume Awake has run; until then the cached fields hold their initializers,
/// not the stored values.
/// </summary>
public class Preference : AbstractSingleton<Preference>
{
	#region preference get/set

	/// <summary>
	/// Prepended to most keys, so a key built from _KEY_LANGUAGE is stored as "z21.languageType".
	/// The event popup, unlock skill effect and new user keys are written without it.
	/// </summary>
	const string _PREFERENCE_PREFIX = "z21.";
	const string _KEY_SOUND = "soundOn";
	const string _KEY_LANGUAGE = "languageType";
	const string _KEY_BGM_SOUND = "BGMOn";
	const string _KEY_EFFECT_SOUND = "effectSoundOn";
	const string _KEY_CAMERA_FOV = "cameraFov";
	const string _KEY_PUSH_ALARM = "pushOn";
	const string _KEY_VIBRATION = "vibrationOn";
	const string _KEY_RECORD_MOVIE = "recordOn";
	const string _KEY_JOYPAD_TYPE = "joypadMode";
	const string _KEY_QUALITY = "quality";
	const string _KEY_PARTNER_GUIDE = "partnerGuide";
	const string _KEY_PC_GUIDE = "partnerCommandCenterGuide";
	const string _KEY_STAGE_GUIDE = "stageGuide";
	const string _KEY_NORMAL_GUIDE = "normalGuide";
	const string _KEY_STAGE_FINISH_LOBBY = "stageFinishLobby";
	const string _KEY_LIMIT_PRODUCT_SHOW_TIME = "limitProductShowTime";
	const string _KEY_PACKAGE_PRODUCT_SHOW_TIME = "packageProductShowTime";
	const string _KEY_NEW_LEVEL_AREA_OPEN = "newLevelAreaOpen";
	const string _KEY_NEW_AREA_OPEN = "newAreaOpen";
	const string _KEY_SPECIAL_DUNGEON_OPEN = "specialDungeonOpen";
	const string _KEY_DUNGEON_UNLIMITED_END_TIME = "dungeonUnlimitedEndTime";
	const string _KEY_ARENA_END_TIME = "arenaEndTime";
	const string _KEY_APPREVIEW = "appReview";
	const string _KEY_EQUIP_GUIDE = "equipGuide";
	const string _KEY_LAB_GUIDE = "labGuide";
	const string _KEY_NEW_STAGE_GUIDE_POINT = "stageGuidePoint";
	const string _KEY_GENERAL_GUIDE = "generalGuide";
	const string _KEY_UNLOCK_SKILL_EFFECT = "unlockSkillEffect";
	const string _KEY_FULL_DOWNLOAD = "FULL_DOWNLOAD_FLAG";

	/// <summary>
	/// These keys are public so callers can pass them in. AUTO_PLAY_ON gets the prefix in Awake and
	/// AutoPlayOn, while EVENT_POPUP_SHOW is used bare with the event number appended.
	/// </summary>
	public const string DUNGEON_UNLIMITED_GUIDE = "DungeonUnlimitedGuide";
	public const string ARENA_GUIDE = "ArenaGuide";
	public const string EVENT_POPUP_SHOW = "eventPoupShow";
	public const string SHOP_NEW_ITEM_SHOW = "shopNewItemShow";
	public const string STAGE_2_5_GUARD_GUIDE = "STAGE_2_5_GUARD_GUIDE";
	public const string AUTO_PLAY_ON = "autoPlayOn";
	private const long DAY_INTERVAL = 10000000;
	public const Int32 JOYPAD_NORMAL = 0;
	public const Int32 JOYPAD_BLADE = 1;
	/// <summary>
	/// The QUALITY values are also passed as Unity quality-level indices to
	/// QualitySettings.SetQualityLevel, so indices 0 and 1 must exist in the project's quality
	/// list.
	/// </summary>
	public const Int32 QUALITY_NORMAL = 1;
	public const Int32 QUALITY_LOW = 0;
	/// <summary>
	/// The values GetDataSaveMode returns and SetDataSaveMode stores.
	/// </summary>
	public const Int32 NONE_DOWNLOAD = 0;
	public const Int32 FULL_DOWNLOAD = 1;
	public const Int32 MINIMUM_DOWNLOAD = 2;

	/// <summary>
	/// Static, so GetLanguageType works without the instance. It holds default(Language) until
	/// Awake loads the saved value or SetLanguageType is called.
	/// </summary>
	static Language _language;
	/// <summary>
	/// The cached on/off fields hold Boolean.True (1) or False (0). Their initializers last only
	/// until Awake overwrites them with the stored values or with Awake's own defaults.
	/// </summary>
	private Int32 _BGMSound = (int)Boolean.True;
	private Int32 _EffectSound = (int)Boolean.True;

	private Int32 _Push = (int)Boolean.False;
	private Int32 _Vibration = (int)Boolean.True;
	/// <summary>
	/// Awake replaces this with the stored value, and falls back to the first CAMERA_FOV entry when
	/// none is stored.
	/// </summary>
	Int32 _cameraFov = CONSTANTS.CAMERA_FOV[1];
	Int32 _isRecordOn = (int)Boolean.False;
	Int32 _isAutoPlayOn = (int)Boolean.False;
	/// <summary>
	/// These hold DateTime ticks as a decimal string, or the empty string while no popup delay is
	/// set.
	/// </summary>
	String _limitProductShowTime = CommonString.Empty;
	String _specialPackageShowTime = CommonString.Empty;
	Int32 _joypadMode;

	void Awake()
	{
		_language = (Language)PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_LANGUAGE, 0);
		_BGMSound = PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_BGM_SOUND, 1);
		_EffectSound = PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_EFFECT_SOUND, 1);
		// On first run, Awake defaults push and vibration to on (1) and record and auto-play to
		// off (0).
		_Push = PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_PUSH_ALARM, 1);
		_Vibration = PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_VIBRATION, 1);
		_cameraFov = PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_CAMERA_FOV, CONSTANTS.CAMERA_FOV[0]);
		_isRecordOn = PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_RECORD_MOVIE, 0);
		_joypadMode = PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_JOYPAD_TYPE, JOYPAD_NORMAL);
		_quality = PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_QUALITY, 0);
		_isAutoPlayOn = PlayerPrefs.GetInt(_PREFERENCE_PREFIX + AUTO_PLAY_ON, 0);
		// Must follow the _quality load above, so that Unity's quality level matches the saved
		// setting from startup.
		UpdateQualityState();
		_limitProductShowTime = PlayerPrefs.GetString(_PREFERENCE_PREFIX + _KEY_LIMIT_PRODUCT_SHOW_TIME, CommonString.Empty);
		_specialPackageShowTime = PlayerPrefs.GetString(_PREFERENCE_PREFIX + _KEY_PACKAGE_PRODUCT_SHOW_TIME, CommonString.Empty);
	}

	/// <summary>
	/// Returns true while the flag is unset (0), that is, until completeReadGuideComand writes 1.
	/// The normal argument picks the key, for example "z21.normalGuidepartnerGuide" when it is
	/// true.
	/// </summary>
	public static bool readGuideComand(bool normal = true)
	{
		var keyName = _PREFERENCE_PREFIX + (normal ? _KEY_NORMAL_GUIDE : _KEY_PC_GUIDE) + _KEY_PARTNER_GUIDE;
		return PlayerPrefs.GetInt(keyName, 0) == 0;
	}

	/// <summary>
	/// Unlike most complete methods here, this one leaves out PlayerPrefs.Save.
	/// </summary>
	public static void completeReadGuideComand(bool normal = true)
	{
		var keyName = _PREFERENCE_PREFIX + (normal ? _KEY_NORMAL_GUIDE : _KEY_PC_GUIDE) + _KEY_PARTNER_GUIDE;
		PlayerPrefs.SetInt(keyName, 1);
	}

	public bool IsAutoPlayOn
	{
		get { return _isAutoPlayOn == (Int32)Boolean.True; }
	}


	/// <summary>
	/// Updates the cached field first, then the stored value, so IsAutoPlayOn reflects the change
	/// at once.
	/// </summary>
	public void AutoPlayOn(bool on)
	{
		_isAutoPlayOn = on ? (int)Boolean.True : (int)Boolean.False;
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + AUTO_PLAY_ON, _isAutoPlayOn);
	}

	/// <summary>
	/// For stage 3, step 2, sub stage 1 the key is
	/// "z21.stageGuidepartnerGuide3stageGuide2stageGuide1". Returns true while that guide is still
	/// unread.
	/// </summary>
	public static bool readStageGuide(Int32 stage_id, Int32 step, Int32 sub_stage_id)
	{
		var keyName = _PREFERENCE_PREFIX + _KEY_STAGE_GUIDE + _KEY_PARTNER_GUIDE +
			stage_id + _KEY_STAGE_GUIDE + step + _KEY_STAGE_GUIDE + sub_stage_id;
		return PlayerPrefs.GetInt(keyName, 0) == 0;
	}

	public static void completeReadStageGuide(Int32 stage_id, Int32 step, Int32 sub_stage_id)
	{
		var keyName = _PREFERENCE_PREFIX + _KEY_STAGE_GUIDE + _KEY_PARTNER_GUIDE +
			stage_id + _KEY_STAGE_GUIDE + step + _KEY_STAGE_GUIDE + sub_stage_id;
		PlayerPrefs.SetInt(keyName, 1);
	}

	/// <summary>
	/// The key has no prefix, so event 5 reads "eventPoupShow5". Returns false until
	/// SetShowEventPopup stores 1 for that event.
	/// </summary>
	public static bool CanShowEventPopup(int eventNo)
	{
		return PlayerPrefs.GetInt(EVENT_POPUP_SHOW + eventNo, 0) == 1;
	}

	public static void SetShowEventPopup(int eventNo, bool showAgain)
	{
		PlayerPrefs.SetInt(EVENT_POPUP_SHOW + eventNo, showAgain ? 1 : 0);
	}

	/// <summary>
	/// The key has no prefix: class 2, skill level 3 reads "unlockSkillEffect2_3". Returns false
	/// until SetShowUnlockSkillEffect runs.
	/// </summary>
	public static bool CanShowUnlockSkillEffect(int classType, int skillLevel)
	{
		return PlayerPrefs.GetInt(_KEY_UNLOCK_SKILL_EFFECT + classType + "_" + skillLevel, 0) == 1;
	}

	public static void SetShowUnlockSkillEffect(int classType, int skillLevel)
	{
		PlayerPrefs.SetInt(_KEY_UNLOCK_SKILL_EFFECT + classType + "_" + skillLevel, 1);
	}

	/// <summary>
	/// Returns false while a coupon is active, or once the stored value is AppreviewState.success
	/// (100). Otherwise it returns true only for a step above the last one stored. Example: with 2
	/// stored, step 3 gives true and step 2 gives false.
	/// </summary>
	public static bool CanShowAppReviewPopup(int step)
	{
		if (AbstractSingleton<MainManager>.Instance.couponActive)
			return false;
		
		var review = PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_APPREVIEW, 0);
		return (review == (int)AppreviewState.success) ? false : (review < step);
	}

	/// <summary>
	/// Stores the latest step shown, which CanShowAppReviewPopup compares later steps against, and
	/// saves at once.
	/// </summary>
	public static void SetShowAppReviewPopup(int step)
	{
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_APPREVIEW, step);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Starts with the same text as the readStageGuide keys, but separates the ids with
	/// CommonString.UnderBar. It also has the opposite sense: true once completeReadStageComplete
	/// has run.
	/// </summary>
	public static bool readStageComplete(Int32 chapterId, Int32 stage, Int32 minor_clear_type = 0)
	{
		var keyName = _PREFERENCE_PREFIX + _KEY_STAGE_GUIDE + _KEY_PARTNER_GUIDE +
			chapterId + CommonString.UnderBar + stage + CommonString.UnderBar + minor_clear_type;
		return PlayerPrefs.GetInt(keyName, 0) == (Int32)Boolean.True;
	}

	public static void completeReadStageComplete(Int32 chapterId, Int32 stage, Int32 minor_clear_type = 0)
	{
		var keyName = _PREFERENCE_PREFIX + _KEY_STAGE_GUIDE + _KEY_PARTNER_GUIDE +
			chapterId + CommonString.UnderBar + stage + CommonString.UnderBar + minor_clear_type;
		PlayerPrefs.SetInt(keyName, 1);
		PlayerPrefs.Save();
	}

	public static bool readPartnerCommandCenter(Int32 id)
	{
		return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + "readPartnerCommandCenter" + id, 0) == (Int32)Boolean.True;
	}

	public static void completePartnerCommandCenter(Int32 id)
	{
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + "readPartnerCommandCenter" + id, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The uid is appended directly, so uid 7 reads "z21.stageFinishLobby7".
	/// </summary>
	public static bool readStageFinish(Int32 uid)
	{
		var keyName = _PREFERENCE_PREFIX + _KEY_STAGE_FINISH_LOBBY + uid;
		return PlayerPrefs.GetInt(keyName, 0) == (Int32)Boolean.True;
	}

	public static void completeStageFinish(Int32 uid)
	{
		var keyName = _PREFERENCE_PREFIX + _KEY_STAGE_FINISH_LOBBY + uid;
		PlayerPrefs.SetInt(keyName, 1);
		PlayerPrefs.Save();
	}

	public static bool readEndingFlag()
	{
		return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + "ENDING", 0) == (Int32)Boolean.True;
	}

	public static void completeEndingFlag()
	{
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + "ENDING", 1);
		PlayerPrefs.Save();
	}

	public static bool readStarEquip(Int32 type, Int32 id)
	{
		var keyName = _PREFERENCE_PREFIX + _KEY_EQUIP_GUIDE + type + id;
		return PlayerPrefs.GetInt(keyName, 0) == (Int32)Boolean.True;
	}

	public static void completeStarEquip(Int32 type, Int32 id)
	{
		var keyName = _PREFERENCE_PREFIX + _KEY_EQUIP_GUIDE + type + id;
		PlayerPrefs.SetInt(keyName, 1);
		PlayerPrefs.Save();
	}

	public static bool readLabComplete(Int32 labSubjectId)
	{
		var keyName = _PREFERENCE_PREFIX + _KEY_LAB_GUIDE + labSubjectId;
		return PlayerPrefs.GetInt(keyName, 0) == (Int32)Boolean.True;
	}

	public static void completeLabGuide(Int32 labSubjectId)
	{
		var keyName = _PREFERENCE_PREFIX + _KEY_LAB_GUIDE + labSubjectId;
		PlayerPrefs.SetInt(keyName, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Works for any caller-supplied key; ARENA_GUIDE, for example, becomes "z21.ArenaGuide".
	/// Returns true once completeOnetime has stored 1 for it.
	/// </summary>
	public static bool readOnetime(String key)
	{
		var keyName = _PREFERENCE_PREFIX + key;
		return PlayerPrefs.GetInt(keyName, 0) == (Int32)Boolean.True;
	}

	public static void completeOnetime(String key)
	{
		var keyName = _PREFERENCE_PREFIX + key;
		PlayerPrefs.SetInt(keyName, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// FULL버전 다운로드 설치 유저 플래그
	/// </summary>
	/// <returns>The full download flag.</returns>
	public static bool readFullDownloadFlag()
	{
		return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_FULL_DOWNLOAD, 0) == (Int32)Boolean.True;
	}

	public static void completeFullDownloadFlag()
	{
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_FULL_DOWNLOAD, 1);
		PlayerPrefs.Save();
	}

	public static bool readSpecialDungeon(Int32 special_dungeon_id)
	{
		return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_SPECIAL_DUNGEON_OPEN + special_dungeon_id, 0) ==
			(Int32)Boolean.True;
	}

	public static void completeSpecialDungeon(Int32 special_dungeon_id)
	{
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_SPECIAL_DUNGEON_OPEN + special_dungeon_id, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The area id and level are appended with no separator: area 2, level 3 reads
	/// "z21.newLevelAreaOpen23".
	/// </summary>
	public static bool readNewAreaOpen(Int32 areaId, Int32 level)
	{
		return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_NEW_LEVEL_AREA_OPEN +
			areaId + level, 0) == (Int32)Boolean.True;
	}

	public static void completeNewAreaOpen(Int32 areaId, Int32 level)
	{
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_NEW_LEVEL_AREA_OPEN +
			areaId + level, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Levels 0 and 1 always count as read, without any lookup.
	/// </summary>
	public static bool readStageNewAreaOpen(Int32 areaId, Int32 level)
	{
		if (level == 0 || level == 1)
			return true;
		return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + _KEY_NEW_AREA_OPEN +
			level + "_" + areaId, 0) == (Int32)Boolean.True;
	}

	/// <summary>
	/// Returns before writing for levels 0 and 1, so no key is stored for them.
	/// </summary>
	public static void completeStageNewAreaOpen(Int32 areaId, Int32 level)
	{
		if (level == 0 || level == 1)
			return;
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_NEW_AREA_OPEN +
			level + "_" + areaId, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Writes the given end time as a decimal string and saves at once. getDungeonUnlimitedTime
	/// reads it back.
	/// </summary>
	public static void readDungeonUnlimitedTime(long time)
	{
		PlayerPrefs.SetString(_PREFERENCE_PREFIX + _KEY_DUNGEON_UNLIMITED_END_TIME, time.ToString());
		PlayerPrefs.Save();
	}

	public static long getDungeonUnlimitedTime()
	{
		var time = PlayerPrefs.GetString(_PREFERENCE_PREFIX + _KEY_DUNGEON_UNLIMITED_END_TIME, string.Empty);
		// Gives 0 when nothing is stored. long.Parse throws FormatException if the stored text is
		// not a number.
		return string.IsNullOrEmpty(time) ? 0 : long.Parse(time);
	}

	/// <summary>
	/// Same scheme as the dungeon end time, under its own key; getArenaEndTime reads it back.
	/// </summary>
	public static void readArenaEndTime(long time)
	{
		PlayerPrefs.SetString(_PREFERENCE_PREFIX + _KEY_ARENA_END_TIME, time.ToString());
		PlayerPrefs.Save();
	}

	public static long getArenaEndTime()
	{
		var time = PlayerPrefs.GetString(_PREFERENCE_PREFIX + _KEY_ARENA_END_TIME, string.Empty);
		return string.IsNullOrEmpty(time) ? 0 : long.Parse(time);
	}

	#region AreaMap
	public static bool readAreaMap(Int32 areaMapId)
	{
		return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + "AREA_MAP_" + areaMapId, 0) == (Int32)Boolean.True;
	}

	public static void completeAreaMap(Int32 areaMapId)
	{
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + "AREA_MAP_" + areaMapId, 1);
		PlayerPrefs.Save();
	}

	#endregion

	#region Method

	/// <summary>
	/// These getters answer from the fields loaded in Awake and do not read PlayerPrefs again.
	/// </summary>
	public bool IsBGMOn
	{
		get { return _BGMSound == (int)Boolean.True; }
	}
	public bool IsEffectSoundOn
	{
		get { return _EffectSound == (int)Boolean.True; }
	}

	public bool IsPushOn
	{
		get { return _Push == (Int32)Boolean.True; }
	}

	public bool IsVibrationOn
	{
		get { return _Vibration == (Int32)Boolean.True; }
	}

	/// <summary>
	/// Changes only through AreaCamFov, which accepts CAMERA_FOV entries alone.
	/// </summary>
	public Int32 camFov
	{
		get { return _cameraFov; }
	}

	public bool IsRecordOn
	{
		get { return _isRecordOn == (Int32)Boolean.True; }
	}

	/// <summary>
	/// Sets the cached and stored values before asking Sound to refresh the BGM.
	/// </summary>
	public void BGMSoundOn(bool on)
	{
		_BGMSound = on ? (Int32)Boolean.True : (Int32)Boolean.False;
		AbstractSingleton<Logger>.Instance.DE_LOG("BGM 사운드 설정 on:" + _BGMSound + "  on1/off0:" + on);
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_BGM_SOUND, _BGMSound);
		AbstractSingleton<Sound>.Instance.RefreshBGM();
	}

	public void EffectSoundOn(bool on)
	{
		_EffectSound = on ? (Int32)Boolean.True : (Int32)Boolean.False;
		AbstractSingleton<Logger>.Instance.DE_LOG("EFFECT 사운드 설정 on:" + _EffectSound + "  on1/off0:" + on);
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_EFFECT_SOUND, _EffectSound);
		AbstractSingleton<Sound>.Instance.RefreshEffectSound();
	}

	/// <summary>
	/// Stores the flag, passes it to UpsightControl, and clears the local push alarms only when
	/// turning push off.
	/// </summary>
	public void PushOn(bool on)
	{
		_Push = on ? (Int32)Boolean.True : (Int32)Boolean.False;
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_PUSH_ALARM, _Push);
		UpsightControl.NotifyPushEnabled(on);
		if (!on)
			AbstractSingleton<MainManager>.Instance.ClearLocalPushAlram();
	}

	public void VibrationOn(bool on)
	{
		_Vibration = on ? (Int32)Boolean.True : (Int32)Boolean.False;
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_VIBRATION, _Vibration);
	}

	/// <summary>
	/// Awake replaces this with the stored value, and with 0 (QUALITY_LOW) on first run.
	/// </summary>
	Int32 _quality = QUALITY_NORMAL;

	public void RecordOn(bool on)
	{
		_isRecordOn = on ? (Int32)Boolean.True : (Int32)Boolean.False;
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_RECORD_MOVIE, _isRecordOn);
	}

	/// <summary>
	/// Stores the mode as given, without checking it against JOYPAD_NORMAL or JOYPAD_BLADE.
	/// </summary>
	public void SetJoypadMode(Int32 mode)
	{
		_joypadMode = mode;
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_JOYPAD_TYPE, _joypadMode);
	}

	public Int32 GetJoypadMode()
	{
		return _joypadMode;
	}

	/// <summary>
	/// Also stores the change time in ticks under "z21.qualityTime", the value GetCoolTime measures
	/// from.
	/// </summary>
	public void SetQuality(bool on)
	{
		_quality = on ? QUALITY_NORMAL : QUALITY_LOW;
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_QUALITY, _quality);
		PlayerPrefs.SetString(_PREFERENCE_PREFIX + _KEY_QUALITY + "Time", DateTime.Now.Ticks.ToString());

		// control quality immediately
		UpdateQualityState();
	}

	/**
	 * 上位端末でわない(0) -> 最低品質(0)
	 * 上位端末でわない(1) -> 高品質(1)
	 */
	private void UpdateQualityState()
	{
		// Picks QUALITY_NORMAL (level 1) only when the device allows it and the saved setting is high.
		var newQuality = (CanUseHighQuality() && IsHighQuality()) ? QUALITY_NORMAL : QUALITY_LOW;

		// avoid spam
		if (QualitySettings.GetQualityLevel() != newQuality) {
			// The true argument lets Unity apply the expensive parts of the quality change as
			// well.
			QualitySettings.SetQualityLevel(newQuality, /* applyExpensiveChanges */true);
			AbstractSingleton<Logger>.Instance.DE_LOG("Quality state: " + newQuality);
		}
	}

	public bool IsHighQuality()
	{
		return _quality == QUALITY_NORMAL;
	}

	/// <summary>
	/// Returns true unconditionally, so UpdateQualityState's choice rests on IsHighQuality alone.
	/// </summary>
	public static bool CanUseHighQuality()
	{
		return true;
	}

	/// <summary>
	/// Applies areaFov only if it equals a CAMERA_FOV entry; any other value leaves the camera and
	/// the stored value unchanged. On a match it saves the value and, when a StageObject instance
	/// exists, has it change the camera angle. The loop stops at the first match.
	/// </summary>
	public void AreaCamFov(Int32 areaFov)
	{
		foreach (Int32 fov in CONSTANTS.CAMERA_FOV) {
			if (fov == areaFov) {
				_cameraFov = areaFov;
				PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_CAMERA_FOV, _cameraFov);
				var stageObjectManager = StageObject.GetGlobalInstance();
				if (stageObjectManager != null) {
					stageObjectManager.ChangeCameraAngleToFOV();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Returns true when no time is stored or the stored time has passed. Example: set at time T,
	/// the stored value is T+24h, so at T+1h the result is false, and from T+24h on it is true.
	/// </summary>
	public bool isTimeLimited_i()
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("[TUTORIAL] switch enable:" + _limitProductShowTime + ", value:" +
			System.DateTime.Now.Ticks);
		var showTime = String.IsNullOrEmpty(_limitProductShowTime) ? 0 : Int64.Parse(_limitProductShowTime);
		return (showTime > System.DateTime.Now.Ticks ? (Int32)Boolean.True : (Int32)Boolean.False)
			== (Int32)Boolean.False;
	}

	/// <summary>
	/// Same rule as isTimeLimited_i, applied to the package popup time.
	/// </summary>
	public bool isSpecialPackage_i()
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("[TUTORIAL] switch enable:" + _specialPackageShowTime + ", value:" +
			System.DateTime.Now.Ticks);
		var showTime = String.IsNullOrEmpty(_specialPackageShowTime) ? 0 : Int64.Parse(_specialPackageShowTime);
		return (showTime > System.DateTime.Now.Ticks ? (Int32)Boolean.True : (Int32)Boolean.False)
			== (Int32)Boolean.False;
	}

	/// <summary>
	/// true stores now plus 24 hours in ticks; false stores the empty string, so isTimeLimited_i
	/// returns true at once.
	/// </summary>
	public void SetLimitedProductPopupShowTime(bool set)
	{
		_limitProductShowTime = set ?
			DateTime.Now.AddHours(24).Ticks.ToString() : CommonString.Empty;
		PlayerPrefs.SetString(_PREFERENCE_PREFIX + _KEY_LIMIT_PRODUCT_SHOW_TIME, _limitProductShowTime);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The package counterpart of SetLimitedProductPopupShowTime, read by isSpecialPackage_i.
	/// </summary>
	public void SetPackageProductPopupShowTime(bool set)
	{
		_specialPackageShowTime = set ?
			DateTime.Now.AddHours(24).Ticks.ToString() : CommonString.Empty;
		PlayerPrefs.SetString(_PREFERENCE_PREFIX + _KEY_PACKAGE_PRODUCT_SHOW_TIME, _specialPackageShowTime);
		PlayerPrefs.Save();
	}

	//신규 유저 분기/UI
	public static Int32 NewUserFlag()
	{
		// Read without the prefix. Returns 0 until CompleteNewUserFlag stores a value.
		return PlayerPrefs.GetInt("new_user_flag", 0);
	}
	//신규 유저 분기/UI 완료
	public static void CompleteNewUserFlag(bool flag)
	{
		var keyName = "new_user_flag";
		PlayerPrefs.SetInt(keyName, flag == true ? (Int32)Boolean.True : (Int32)Boolean.False);
		PlayerPrefs.Save();
	}

	#endregion
	#endregion

	#region Language Setting

	public static Language GetLanguageType()
	{
		return _language;
	}

	/// <summary>
	/// Updates the shared static field and the stored value, without PlayerPrefs.Save.
	/// </summary>
	public static void SetLanguageType(Language language)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("SetLanguageType" + language);
		Preference._language = language;
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_LANGUAGE, (Int32)Preference._language);
	}

	#endregion

	private void Start()
	{

	}

	private void Update()
	{

	}

	/// <summary>
	/// Whether the products of a shop category at this required level are still new to the class:
	/// they are until the level is marked as seen.
	/// </summary>
	public static bool IsItemLevelNew(int category, int classType, int level)
	{
		// Defaults to 1, so a level counts as new until SetCurrentShopNewAvailableItemShown writes
		// 0. Example: category 2, class 1, level 10 reads "z21.itemLevelNew2_1_10".
		return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + "itemLevelNew" + category + "_" + classType + "_" + level, 1) == 1;
	}

	/// <summary>
	/// The 1/0 values the flags are stored as; inside Preference, Boolean names this and not
	/// System.Boolean.
	/// </summary>
	enum Boolean { False = 0, True = 1 }

	/// <summary>The app-review steps end here once the player went to write the review.</summary>
	enum AppreviewState { success = 100 }

	/// <summary>The player went to write the review (true): the review popup stops for good.</summary>
	public static void SetShowAppReviewPopup(bool success)
	{
		// false does nothing; only true ends the review popup by storing 100.
		if (success)
			SetShowAppReviewPopup((int)AppreviewState.success);
	}

	// Flags kept by key: true while the thing is new (not yet seen, entered, played).
	public enum Index { AUTO_MASTERY }
	/// <summary>
	/// Gives callers outside the class the same 0/1 values that the private Boolean enum uses.
	/// </summary>
	public enum State { OFF = 0, ON = 1 }

	/// <summary>
	/// The enum name forms the key, so AUTO_MASTERY is stored as "z21.AUTO_MASTERY". This does not
	/// call Save.
	/// </summary>
	public static void SaveData(Index index, bool on) { PlayerPrefs.SetInt(_PREFERENCE_PREFIX + index, on ? (Int32)Boolean.True : (Int32)Boolean.False); }
	/// <summary>
	/// Deletes the prefixed key, so the next read falls back to that read's default.
	/// </summary>
	public static void ClearPref(string key) { PlayerPrefs.DeleteKey(_PREFERENCE_PREFIX + key); }

	/// <summary>
	/// An unset key or 0 counts as new. SaveSeen writes 1 and saves at once. The pairs below are
	/// all built on these two helpers.
	/// </summary>
	static bool IsNew(string key) { return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + key, 0) == (Int32)Boolean.False; }
	static void SaveSeen(string key) { PlayerPrefs.SetInt(_PREFERENCE_PREFIX + key, (Int32)Boolean.True); PlayerPrefs.Save(); }

	public static bool IsFirstEnterLab() { return IsNew("firstEnterLab"); }
	public static void SaveFirstEnterLab() { SaveSeen("firstEnterLab"); }
	/// <summary>
	/// For area 2, map 5 the key is "z21.firstEnterStage2_5".
	/// </summary>
	public static bool IsFirstEnterStageByMap(int area, int mapID) { return IsNew("firstEnterStage" + area + "_" + mapID); }
	public static void SaveFirstEnterStageByMap(int area, int mapID) { SaveSeen("firstEnterStage" + area + "_" + mapID); }
	public static bool IsFirstPlayStageByMap(int area, int mapID) { return IsNew("firstPlayStage" + area + "_" + mapID); }
	public static void SaveFirstPlayStageByMap(int area, int mapID) { SaveSeen("firstPlayStage" + area + "_" + mapID); }
	public static bool IsFirstStageFinishLobbyGuide(int area, int mapID) { return IsNew(_KEY_STAGE_FINISH_LOBBY + area + "_" + mapID); }
	public static void SaveFirstStageFinishLobbyGuide(int area, int mapID) { SaveSeen(_KEY_STAGE_FINISH_LOBBY + area + "_" + mapID); }
	public static bool IsFirstOpenByClass(int classID) { return IsNew("firstOpenClass" + classID); }
	public static void SaveFirstOpenByClass(int classID) { SaveSeen("firstOpenClass" + classID); }
	public static bool IsNewHardLevel(int hardLevel) { return IsNew(_KEY_NEW_LEVEL_AREA_OPEN + hardLevel); }
	public static void SaveHardLevelOpened(int hardLevel) { SaveSeen(_KEY_NEW_LEVEL_AREA_OPEN + hardLevel); }
	public static bool GettingNearClearReward(int mapID) { return IsNew("nearClearReward" + mapID); }
	public static void SetRewardGettingNearClear(int mapID) { SaveSeen("nearClearReward" + mapID); }
	/// <summary>
	/// GetIsFristClear and SetItemListItemInfoGuide share the "firstClear" key, so the setter ends
	/// the first-clear state.
	/// </summary>
	public static bool GetIsFristClear(int mapID) { return IsNew("firstClear" + mapID); }
	public static void SetItemListItemInfoGuide(int mapID) { SaveSeen("firstClear" + mapID); }
	public static bool GetIsFirstEnterItemList() { return IsNew(_KEY_EQUIP_GUIDE); }
	/// <summary>
	/// Stores the inverse of first: true writes 0, so GetIsFirstEnterItemList returns true again.
	/// This does not call Save.
	/// </summary>
	public static void SetIsFirstEnterItemList(bool first) { PlayerPrefs.SetInt(_PREFERENCE_PREFIX + _KEY_EQUIP_GUIDE, first ? (Int32)Boolean.False : (Int32)Boolean.True); }
	/// <summary>A partner class the player has not unlocked yet.</summary>
	public static bool Lock_PC(int classID) { return IsNew("unlockPC" + classID); }
	/// <summary>
	/// A byte classType concatenates as the same decimal text as an int, so this key matches the
	/// one IsItemLevelNew reads.
	/// </summary>
	public static void SetCurrentShopNewAvailableItemShown(int category, byte classType, int level)
	{
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + "itemLevelNew" + category + "_" + classType + "_" + level, 0);
	}

	// The world map: the stages a class has visited, and the area and level to show first.
	public const int STAGE_ID_MAX = 100;
	/// <summary>
	/// A plain static field, not stored in PlayerPrefs, so it starts as false each time the app
	/// runs.
	/// </summary>
	public static bool IsWorldOffPlayAll = false;
	public static bool IsNeverVisitedStage(int classType, int area, int hardLevel) { return IsNew("visitedStage" + classType + "_" + area + "_" + hardLevel); }
	/// <summary>
	/// Tests only whether the key exists; any stored string counts.
	/// </summary>
	public static bool HasWorldFirstView() { return PlayerPrefs.HasKey(_PREFERENCE_PREFIX + "worldFirstView"); }
	/// <summary>
	/// Marks the stage visited through SaveSeen, then records "class_area_level" as the view to
	/// show first. The string is written after SaveSeen's Save call, so it waits for the next save.
	/// </summary>
	public static void ActiveWorldFirstView(int classType, int area, int hardLevel)
	{
		SaveSeen("visitedStage" + classType + "_" + area + "_" + hardLevel);
		PlayerPrefs.SetString(_PREFERENCE_PREFIX + "worldFirstView", classType + "_" + area + "_" + hardLevel);
	}
	public static void ClearWorldFirstView() { PlayerPrefs.DeleteKey(_PREFERENCE_PREFIX + "worldFirstView"); }

	/// <summary>The quality switch rests this long (seconds) after a change.</summary>
	const long QUALITY_COOL_TIME = 10;
	/// <summary>
	/// Returns true within 10 seconds (100,000,000 ticks) of the last SetQuality. With no stored
	/// time, the fallback "0" makes the difference huge, so the result is false.
	/// </summary>
	public static bool GetCoolTime()
	{
		long changed = long.Parse(PlayerPrefs.GetString(_PREFERENCE_PREFIX + _KEY_QUALITY + "Time", "0"));
		return DateTime.Now.Ticks - changed < QUALITY_COOL_TIME * TimeSpan.TicksPerSecond;
	}

	/// <summary>The store the build is for: 0 Google Play, 1 the App Store.</summary>
	public static int GetPlatform() { return Application.platform == RuntimePlatform.IPhonePlayer ? 1 : 0; }

	// In-game controls: the joypad on the left hand, and a touch that attacks (1) or moves.
	public const int OPTION_LEFT_HAND = 1;
	/// <summary>
	/// Both reads return the stored int, 0 when unset. Compare the left-hand value with
	/// OPTION_LEFT_HAND.
	/// </summary>
	public int GetOptionLeftHand() { return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + "leftHand", 0); }
	public int getTouchAction() { return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + "touchAction", 0); }

	/// <summary>The download the player chose: none yet (NONE_DOWNLOAD), all (FULL_DOWNLOAD) or the core images only.</summary>
	public static int GetDataSaveMode() { return PlayerPrefs.GetInt(_PREFERENCE_PREFIX + "dataSaveMode", NONE_DOWNLOAD); }
	/// <summary>
	/// true stores FULL_DOWNLOAD (1) and false stores MINIMUM_DOWNLOAD (2). NONE_DOWNLOAD is only
	/// ever the read's default before any choice.
	/// </summary>
	public static void SetDataSaveMode(bool full)
	{
		PlayerPrefs.SetInt(_PREFERENCE_PREFIX + "dataSaveMode", full ? FULL_DOWNLOAD : MINIMUM_DOWNLOAD);
		PlayerPrefs.Save();
	}
}
