using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage's state that the other pieces read and write, its start (EventStageStarted runs the
/// init iterator of StageObject.InitStageIterator), the start of its game and its end with the result.
/// </summary>
public partial class StageObject : AbstractGlobalInstanceWithMission<StageObject>
{
	// Kinds of the network objects that CheckObjectInBody sorts; the values of the kinds that
	// ComponentType also has are the same.
	public enum ObjectType
	{
		MONSTER = ComponentType.MONSTER,
		NPC = ComponentType.NPC,
		ITEM = ComponentType.PROP,
		BARRICADE = ComponentType.BARRICADE,
		TRAP = ComponentType.LAST + 10,
		NPCAREA,
	}

	public enum StageGlobalEffx
	{
		None,
	}

	// The end marker of the start's lists (a slot or id of 0 is a real entry).
	public const byte END = 0xFF;

	// The kinds of the enemy slots of the start, and the slot codes the server sends for them in
	// the order StageStartCommand reads them.
	public const int ENEMY = 0;
	public const int ARROW = 1;
	public const int ASSASIN = 2;
	public const byte ENEMY_SLOT_CODE_NONE = 0;
	public const byte ENEMY_SLOT_CODE_NORMAL = 1;
	public const byte ENEMY_SLOT_CODE_ARROW = 2;
	public const byte ENEMY_SLOT_CODE_NORMAL_SHIELD = 3;
	public const byte ENEMY_SLOT_CODE_ASSASIN_NORMAL = 4;
	public const byte ENEMY_SLOT_CODE_ARROW_SHIELD = 5;
	public const byte ENEMY_SLOT_CODE_ASSASIN_ARROW = 6;

	// What a revival is paid with.
	public const int REVIVAL_TYPE_CASH = 0;
	public const int REVIVAL_TYPE_GOLD = 1;
	public const int REVIVAL_TYPE_PEB = 2;

	// A marker pool of InitializePrefab: the same round-robin pool as the GUI numbers.
	private class OneGUIPrefab : GUISortIndex
	{
		public OneGUIPrefab(List<OneGUIData> list) : base(list)
		{
		}
	}

	// The start as the server (or the client-only start) gave it.
	StageStartResult enterInfo;
	public int mapID;
	public GameDB.Maps stageData;
	public StageInfo currentInfo;
	public ScenarioStage stageSettings;
	public string mainMissionTitle;

	public GameObject rootObject;
	public string rootObjectName;
	public int nextNetworkID;
	public Dictionary<GameObject, GameObject> offMeshLinkPairs = new Dictionary<GameObject, GameObject>();
	public TeleportObject boothTeleport;
	public float defaultFogDensity;
	public float cameraAngle;
	public AbstractLogic myObjectLogic;
	public List<Player> partnerInfos = new List<Player>();
	public List<GameObject> partnerObjects = new List<GameObject>();
	public bool isStageLoaded = false;
	public bool isInitializing = false;
	public bool missionPaused = false;
	bool gameStarted = false;

	// The network objects of the stage by kind, keyed by their player number.
	Dictionary<NetworkObject, bool> m_otherInOut = new Dictionary<NetworkObject, bool>();
	bool InObjectCheck = false;
	Dictionary<int, NetworkObject> m_monByNetID = new Dictionary<int, NetworkObject>();
	Dictionary<int, NetworkObject> m_waveMonByNetID = new Dictionary<int, NetworkObject>();
	Dictionary<int, NetworkObject> m_monByType = new Dictionary<int, NetworkObject>();
	Dictionary<int, NetworkObject> m_alarmMonster = new Dictionary<int, NetworkObject>();
	Dictionary<int, NetworkObject> m_itemByNetID = new Dictionary<int, NetworkObject>();
	Dictionary<int, NetworkObject> m_trapByNetID = new Dictionary<int, NetworkObject>();
	Dictionary<int, NetworkObject> m_npcAreaByNetID = new Dictionary<int, NetworkObject>();
	Dictionary<int, List<Barricade>> m_zoneBarricade = new Dictionary<int, List<Barricade>>();
	Dictionary<int, List<NetworkObject>> m_zoneMonster = new Dictionary<int, List<NetworkObject>>();
	Dictionary<GameObject, GameObject> m_dicPartnerParticleInfo = new Dictionary<GameObject, GameObject>();
	// Enemy and ally players for SearchTargetPair.
	Dictionary<int, NetworkObject> m_enemyPlayers = new Dictionary<int, NetworkObject>();
	Dictionary<int, NetworkObject> m_allyPlayers = new Dictionary<int, NetworkObject>();

	List<CommonItem> m_openMissionPointEvent = new List<CommonItem>();
	List<int> m_itemPointCandidate = new List<int>();
	int m_discardPointLow;
	int m_completeZoneCount;
	int m_escapeZombieCount;
	int m_killZombieCount;
	int m_rosaFlosCount;
	float m_playTime;
	bool m_cutSceneNow;
	bool m_autoSave;
	StageGlobalEffx m_bStageGlobalEffx = StageGlobalEffx.None;
	JailCameraScene cur_npcArea;
	TeleportObject teleportForHelpCutScene;

	// The selection markers and search buffers of StageObject.TargetSelectionGui.
	List<EffectMove> createdEffOffsets;
	List<Network._TempTargetDistanceData> m_targetCandidates = new List<Network._TempTargetDistanceData>();
	List<NetworkObject> m_targetPairList = new List<NetworkObject>();
	OneGUIPrefab[] m_markerPools = new OneGUIPrefab[7];
	// The parent of InitializePrefab's GUI pools: the stage's top effect panel.
	Transform m_markerParent { get { return GetTopEffectPanel(); } }
	// The GUI pools by GUIType are the marker pools that InitializePrefab fills.
	GUISortIndex[] sortIndex
	{
		get { return m_markerPools; }
	}
	int cameraIndex = 3;

	// The in-game UI is the mode master and the way message of the stage.
	InGameUIControl m_modeMaster
	{
		get { return AbstractSingleton<MainManager>.Instance.gameUI; }
	}

	public InGameUIControl wayMessage
	{
		get { return AbstractSingleton<MainManager>.Instance.gameUI; }
	}

	public InGameUIControl levelSync
	{
		get { return AbstractSingleton<MainManager>.Instance.gameUI; }
	}

	public GameObject navIndicator
	{
		get { return AbstractSingleton<MainManager>.Instance.navIndicator; }
	}

	public bool isAutoAttack
	{
		get { return AbstractSingleton<MainManager>.Instance.isAutoAttack; }
	}

	// The stage's row of the maps table.
	GameDB.Maps m_currStage
	{
		get { return stageData; }
	}

	public AbstractLogic GetMyPlayer()
	{
		return myObjectLogic;
	}

	public StageStartResult GetStageStartResult()
	{
		return enterInfo;
	}

	/// <summary>
	/// Whether the stage has a mission of that kind (a city stage shows no monster alarm).
	/// </summary>
	public bool IsStageComplete(CompleteType type)
	{
		foreach (var mission in m_listProceedingMission)
		{
			if (mission.missionData.missionType == type)
				return true;
		}
		return false;
	}

	void Start()
	{
		// The network hands its start result out once: the stage keeps it.
		stageSettings = AbstractGlobalInstance<ScenarioStage>.GetGlobalInstance();
		enterInfo = Network.Instance.GetStageStartResult();
		// In client-only mode no server starts the stage: it starts on the map entered, with no partner joined.
		if (enterInfo == null && AbstractSingleton<MainManager>.Instance.clientOnly)
			enterInfo = new StageStartResult(AbstractSingleton<MainManager>.Instance.mapID, 0, null, null, 0, 0, 0, new long[0], null);
		if (stageSettings != null)
			stageSettings.StartStage();

		// A stage that the server (or the client-only start) started begins here; the intro stages
		// start themselves with EventStageStarted.
		if (enterInfo != null)
			EventStageStarted(enterInfo);

		// The GUI pools that the characters' damage numbers and markers take their objects from
		// (GetGUIData), made from the scene's resources.
		InitializePrefab();
	}

	/// <summary>
	/// The stage's start: runs the stage init (StageObject.InitStageIterator) on the start result.
	/// </summary>
	public void EventStageStarted(StageStartResult result)
	{
		if (isInitializing)
			return;

		isInitializing = true;
		enterInfo = result;
		mapID = result.mapID;
		currentInfo = (StageInfo)FindObjectOfType(typeof(StageInfo));
		if (stageSettings == null)
			stageSettings = AbstractGlobalInstance<ScenarioStage>.GetGlobalInstance();
		// The map's row; the unlimited dungeon's start carries its stage id (tbl_Map_info's), whose row names the map.
		GameDB.DungeonUnlimitedData dungeon;
		AbstractSingleton<GameDB>.Instance.GetData(IsDungeon() && AbstractSingleton<GameDB>.Instance.GetData(mapID, out dungeon) ? dungeon.mapID : mapID, out stageData);
		StartCoroutine(InitStage(transform.root.name, result));
	}

	IEnumerator InitStage(string rootName, StageStartResult result)
	{
		InitStageIterator iterator = new InitStageIterator(0);
		iterator.owner = this;
		iterator.rootName = rootName;
		iterator.enterInfo = result;
		return iterator;
	}

	/// <summary>
	/// Registers the objects placed in the stage and gives each jail its prisoners from the start.
	/// </summary>
	void InitCarriedObjectByNetworkObjects(StageStartResult result, NetworkObject[] networkObjects)
	{
		List<JailLogic> jails = new List<JailLogic>();
		foreach (NetworkObject networkObject in networkObjects)
		{
			RegisterNetworkObject(networkObject, false, false);

			JailLogic jail = networkObject.GetComponent<JailLogic>();
			if (jail == null)
				continue;
			jails.Add(jail);
			if (result.jailInfos == null)
				continue;
			foreach (JailInfo jailInfo in result.jailInfos)
			{
				if (NUID.ToIndex(networkObject.networkID) == jailInfo.jailNetworkID)
					jail.SetInfoFromNetwork(jailInfo);
			}
		}

		if (stageSettings != null)
			stageSettings.AfterEntityCreateComplete(jails.ToArray());
	}

	void InitializeBlur()
	{
		Blur blur = Camera.main.GetComponent<Blur>();
		if (blur != null)
			blur.enabled = true;
	}

	void OnMyPlayerCreated()
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("StageObject: my player created in stage " + mapID);
	}

	/// <summary>
	/// The partners that go with the player: those of the start's list, when no test partner was set.
	/// </summary>
	void RefreshPartners()
	{
		if (partnerInfos.Count > 0 || enterInfo == null || enterInfo.joinPartnerIDs == null)
			return;

		Player myInfo = Network.Instance.GetMyInfo();
		if (myInfo == null || myInfo.partners == null)
			return;

		foreach (Player partner in myInfo.partners)
		{
			if (System.Array.IndexOf(enterInfo.joinPartnerIDs, partner.uuiddb) >= 0)
				partnerInfos.Add(partner);
		}
	}

	public void PlayBGM()
	{
		string bgm = stageSettings != null ? stageSettings.GetBGMFileName() : null;
		if (!string.IsNullOrEmpty(bgm))
			AbstractSingleton<Sound>.Instance.PlayBGM(bgm);
	}

	void AddPortalEffect(Transform portal)
	{
		GameObject effect = AbstractGlobalInstance<SceneResources>.GetGlobalInstance().GetResource(CONSTANTS.PREFAB_PORTAL_EFFECT);
		if (effect == null)
			return;
		GameObject instance = Object.Instantiate(effect) as GameObject;
		instance.transform.parent = portal;
		instance.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// The end of the stage init: what Preload queued is loaded (with the dungeon's pools) and its
	/// warm-up copies are put away after their first frame; the game of the stage starts.
	/// </summary>
	void OnStageReady()
	{
		AbstractGlobalInstance<SceneResources>.GetGlobalInstance().LoadModelDone();
		StartCoroutine(PutAwayPreloadedResources());
		StartGame();
	}

	IEnumerator PutAwayPreloadedResources()
	{
		yield return null;
		AbstractGlobalInstance<SceneResources>.GetGlobalInstance().RemoveAll();
	}

	/// <summary>
	/// Starts the stage's game once (the booth's teleport asks again when the player came in): the
	/// missions run and the scenario stage starts its own game.
	/// </summary>
	public void StartGame()
	{
		if (gameStarted)
			return;

		gameStarted = true;
		m_playTime = 0f;
		AddZoneAccessCount(0);
		StartMission();
		if (stageSettings != null)
			stageSettings.StartGame();
	}

	protected override void Update()
	{
		base.Update();
		if (gameStarted && !isFinished)
		{
			m_playTime += Time.deltaTime;
			UpdateRegen();
		}
	}

	/// <summary>
	/// The stage's missions ended: the scenario stage ends its own game, any other stage shows the
	/// result.
	/// </summary>
	void MissionFinished(object o)
	{
		bool win = (bool)o;
		AbstractSingleton<Logger>.Instance.DE_LOG("StageObject: mission finished win=" + win + " reason=" + reason);

		if (stageSettings != null)
			stageSettings.EndGame(win);
		else
			AbstractSingleton<MainManager>.Instance.gameUI.ChangeResultScene(win);
	}

	/// <summary>
	/// A jail's mission ended: the jail plays its end.
	/// </summary>
	public void NotifyMissionFinish(bool win, FinishReason finishReason, object sender)
	{
		JailLogic jail = sender as JailLogic;
		if (jail != null)
			jail.MissionFinishedBody(win);
	}

	public int GetGainPEB()
	{
		return m_killZombieCount;
	}

	public int GetGainGold()
	{
		return m_escapeZombieCount;
	}

	public void SetTotalDungeonPEB(int peb)
	{
		SetKillZombieCount(peb);
	}

	public void SetTotalDungeonGold(int gold)
	{
		SetEscapeZombieCount(gold);
	}

	public void ShowGainGoldPep()
	{
		m_modeMaster.SetGainGold(m_escapeZombieCount);
		m_modeMaster.SetGainPEB(m_killZombieCount);
	}

	void AddInMobList(int zoneID, NetworkObject obj)
	{
		List<NetworkObject> list;
		if (!m_zoneMonster.TryGetValue(zoneID, out list))
		{
			list = new List<NetworkObject>();
			m_zoneMonster[zoneID] = list;
		}
		list.Add(obj);
	}

	void RemoveInMobList(int zoneID, NetworkObject obj)
	{
		List<NetworkObject> list;
		if (m_zoneMonster.TryGetValue(zoneID, out list))
			list.Remove(obj);
	}

	void SetStageGlobalEffect()
	{
	}

	void ResetStageGlobalEffect()
	{
	}

	// The stage's help-me targets (NPC areas) and its monsters, that the alarm loops of
	// StageObject.JoinRoomAndMonsterGroup follow while any is left.
	public bool isTutorialDone = false;

	Dictionary<int, NetworkObject> targetGroup
	{
		get { return m_npcAreaByNetID; }
	}

	Dictionary<int, NetworkObject> monsterGroup
	{
		get { return m_monByNetID; }
	}

	/// <summary>
	/// The help-me alarm: the nearest help-me target with a route from the player; the alarm shows
	/// toward it (the loop then keeps its direction up to date).
	/// </summary>
	void CheckTargetInfoForPlayer(ref List<Network._TempTargetDistanceData> except, ref NavMeshPath path, ref NetworkObject target, ref float distance, ref bool locked, bool canChange)
	{
		CheckNearestTarget(targetGroup, ref path, ref target, ref distance, ref locked, canChange);
		if (path != null && target != null && wayMessage != null && !wayMessage.IsHelpMeAlarmShown())
			wayMessage.ShowHelpMeAlarm(target.transform.position - GetMyPlayer().transform.position);
	}

	/// <summary>
	/// The monster alarm: the nearest monster with a route from the player; the alarm shows toward
	/// it.
	/// </summary>
	void checkMonsterAlarm(ref List<Network._TempTargetDistanceData> except, ref NavMeshPath path, ref NetworkObject target, ref float distance, ref bool locked, bool canChange)
	{
		CheckNearestTarget(monsterGroup, ref path, ref target, ref distance, ref locked, canChange);
		if (path != null && target != null && wayMessage != null && !wayMessage.IsMonsterAlarmShown())
			wayMessage.ShowMonsterAlarm(target.transform.position - GetMyPlayer().transform.position);
	}

	void CheckNearestTarget(Dictionary<int, NetworkObject> group, ref NavMeshPath path, ref NetworkObject target, ref float distance, ref bool locked, bool canChange)
	{
		if (GetMyPlayer() == null || (target != null && !canChange))
			return;

		Vector3 playerPos = GetMyPlayer().transform.position;
		NetworkObject nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (var item in group)
		{
			if (item.Value == null)
				continue;
			float d = Vector3.Distance(playerPos, item.Value.transform.position);
			if (d < nearestDistance)
			{
				nearest = item.Value;
				nearestDistance = d;
			}
		}

		locked = false;
		if (nearest == null)
		{
			target = null;
			path = null;
			return;
		}

		NavMeshPath route;
		Vector3 targetPosition;
		if (GetRoutePath(nearest.GetLogic(), out route, out targetPosition))
		{
			target = nearest;
			distance = nearestDistance;
			path = route;
		}
	}

	public bool IsDungeon()
	{
		return stageSettings is DungeonUnlimitedStage;
	}

	public Camera GetGameCamera()
	{
		return Camera.main;
	}

	/// <summary>
	/// The in-game UI is hidden while a cut scene shows.
	/// </summary>
	public void CanvasEnable(bool enable)
	{
		if (m_modeMaster != null)
			m_modeMaster.gameObject.SetActive(enable);
	}

	/// <summary>
	/// The zone after zoneID that still has monsters or barricades; 0 when none is left.
	/// </summary>
	public int GetNextZoneID(int zoneID)
	{
		int next = 0;
		foreach (var item in m_zoneMonster)
		{
			if (item.Key > zoneID && item.Value.Count > 0 && (next == 0 || item.Key < next))
				next = item.Key;
		}
		foreach (var item in m_zoneBarricade)
		{
			if (item.Key > zoneID && item.Value.Count > 0 && (next == 0 || item.Key < next))
				next = item.Key;
		}
		return next;
	}

	public string GetCoinEffectPath()
	{
		return CONSTANTS.PREFAB_COIN_IN_GAME_FOR_LOADING;
	}

	/// <summary>
	/// An object comes into the stage: the network knows it and the stage counts it by kind.
	/// </summary>
	public void RegisterNetworkObject(NetworkObject obj, bool share, bool force)
	{
		Network.Instance.RegisterStageObject(obj);
		CheckObjectInBody(obj, true);
	}

	/// <summary>
	/// An object leaves the stage's counts (the missions hear what is left) but stays in the scene.
	/// </summary>
	public void RemoveObject(NetworkObject obj, bool share, bool force)
	{
		CheckObjectInBody(obj, false);
	}

	/// <summary>
	/// An object leaves the stage and the scene.
	/// </summary>
	public void DestroyClientObject(NetworkObject obj, bool share, bool force)
	{
		RemoveObject(obj, share, force);
		Destroy(obj.gameObject);
	}

	private sealed partial class InitStageIterator
	{
		int state;
		object current;
		public StageObject owner;
		public string rootName;
		public StageStartResult enterInfo;

		NetworkObject[] networkObjects;
		NetworkObject[] networkObjectArray;
		int networkObjectIndex;
		NetworkObject networkObject;
		OffMeshLink[] offMeshLinks;
		OffMeshLink[] offMeshLinkArray;
		int offMeshLinkIndex;
		OffMeshLink offMeshLink;
		StageInfo info;
		GameObject boothObject;
		GameObject boothPrefab;
		GameObject boothInstance;
		List<GameDB.Maps_Mission> mainMissions;
		IEnumerator<GameDB.Maps_Mission> mainMissionEnumerator;
		GameDB.Maps_Mission mainMission;
		List<GameDB.Maps_Mission> testMissions;
		IEnumerator<GameDB.Maps_Mission> testMissionEnumerator;
		GameDB.Maps_Mission testMission;
		GameDB.Maps_Mission subMission;
		Player testPlayer;
		List<CommonItem> testItems;
		CommonItem[] ownedItems;
		int itemIndex;
		CommonItem ownedItem;
		GameDB.PC_Status classInfo;
		List<ushort> skillIDs;
		List<int> validTestSkillIDs;
		int[] testSkillIDs;
		int skillIndex;
		int skillID;
		GameDB.Skills skillInfo;
		int potionIndex;
		CommonItem potionItem;
		GameObject myPlayerObject;
		InventoryBox inventory;
		GameDB.Items weaponInfo;
		CameraSmoothRotate cameraRotate;
		AbstractLogic myLogic;
		Player myInfo;
		int partnerIndex;
		Player partnerInfo;
		int partnerSlot;
		PlayerLogic myPlayerLogic;
		IEnumerator<Player> partnerEnumerator;
		Player partner;
		GameObject partnerObject;
		GameObject[] portals;
		int portalIndex;
		GameObject portal;

		public InitStageIterator(int state)
		{
			this.state = state;
		}

		object IEnumerator<object>.Current
		{
			get { return current; }
		}

		object IEnumerator.Current
		{
			get { return current; }
		}

		void IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}

		void System.IDisposable.Dispose()
		{
		}
	}

	// ---- What the logics, the HUD and the result screen ask of the stage ----

	// The enemy units of the stage (the boss bar shows the first one's name), set by the scene.
	public GameObject[] enemyUnit;
	// The walk effect of the stage's ground; none when empty.
	public string walkEffectPath = string.Empty;
	// Where the stage's top effects (HP bars, damage numbers) hang; the stage itself when unset.
	public Transform topEffectPanel;
	public float scaleRate = 1f;

	List<CommonItem> m_collectedItems = new List<CommonItem>();
	List<RegenData> m_regenList = new List<RegenData>();
	Dictionary<int, int> m_zoneAccessCount = new Dictionary<int, int>();
	Dictionary<string, bool> m_loopEffectMap = new Dictionary<string, bool>();
	List<int> m_unlockedNPCs = new List<int>();
	List<int> m_unlockedDoctors = new List<int>();
	int m_lunchBoxCount;
	int m_revivalCount;
	int m_regenCount;
	int m_expSpawned;
	bool m_forceFinished;
	bool m_finishSent;
	bool m_reviveCheckShown;
	AirRoomLogic m_resultBoardOwner;

	public OneGUIData GetNextGUIData(GUIType type)
	{
		return GetGUIData(type);
	}

	public string GetWalkEffectPath()
	{
		return walkEffectPath;
	}

	public Transform GetTopEffectPanel()
	{
		return topEffectPanel != null ? topEffectPanel : transform;
	}

	public Dictionary<string, bool> GetLoopEffectMap()
	{
		return m_loopEffectMap;
	}

	public List<Player> GetPartners()
	{
		RefreshPartners();
		return partnerInfos;
	}

	/// <summary>
	/// The peer of an off-mesh link's end (its other end).
	/// </summary>
	public GameObject GetDest(GameObject linkEnd)
	{
		GameObject dest;
		if (linkEnd != null && offMeshLinkPairs.TryGetValue(linkEnd, out dest))
			return dest;
		return null;
	}

	/// <summary>
	/// The objects of a kind within range of center, nearest first: monsters, props, jails, barricades.
	/// </summary>
	public List<NetworkObject> GetNearObjects(ComponentType type, ref Vector3 center, float range, bool ignoreHeight, int max, MonsterLogic.MobType targetType)
	{
		if (type == ComponentType.Monster || type == ComponentType.Barricade)
			return SearchTargetPair(type, ref center, 0f, range, max, targetType, true);

		List<NetworkObject> found = new List<NetworkObject>();
		float sqrRange = range * range;
		foreach (NetworkObject obj in FindObjectsOfType(typeof(NetworkObject)))
		{
			if (obj == null || (int)obj.classType != (int)type)
				continue;
			Vector3 diff = obj.transform.position - center;
			if (ignoreHeight)
				diff.y = 0f;
			if (diff.sqrMagnitude <= sqrRange)
				found.Add(obj);
		}
		Vector3 origin = center;
		found.Sort((a, b) => (a.transform.position - origin).sqrMagnitude.CompareTo((b.transform.position - origin).sqrMagnitude));
		if (max > 0 && found.Count > max)
			found.RemoveRange(max, found.Count - max);
		return found;
	}

	// ---- The kind of the stage ----

	public bool IsTutorialStage()
	{
		return AbstractSingleton<MainManager>.Instance.IsTutorial();
	}

	public static bool isInTutorial()
	{
		return AbstractSingleton<MainManager>.Instance.IsTutorial();
	}

	/// <summary>
	/// The tutorial's last map: a tutorial stage after which no map follows.
	/// </summary>
	public bool IsTutorialLastMap()
	{
		return IsTutorialStage() && IsFinalStage();
	}

	public bool IsFinalStage()
	{
		return stageData.NextID == 0;
	}

	public bool isArena()
	{
		return stageSettings is SinglePVPStageObject;
	}

	public bool isArenaMode()
	{
		return isArena();
	}

	public bool IsArenaBattleStage()
	{
		return isArena();
	}

	public bool getMissionPvP()
	{
		return isArena();
	}

	public bool IsLocalPVP()
	{
		return isArena() && AbstractSingleton<MainManager>.Instance.clientOnly;
	}

	/// <summary>
	/// A battle stage: the arena or the unlimited dungeon's waves.
	/// </summary>
	public bool IsBattleStage()
	{
		return isArena() || IsDungeon();
	}

	/// <summary>
	/// A battle outside the game's maps (the arena), that has no mission banner.
	/// </summary>
	public bool IsOutGameBattle()
	{
		return isArena();
	}

	public bool IsPVEStage()
	{
		return !isArena();
	}

	public bool IsBossStage()
	{
		return stageData.AreaType == AREA_TYPE_BOSS;
	}

	public bool getMissionBoss()
	{
		return IsBossStage();
	}

	public bool IsBossMonster()
	{
		return IsBossStage();
	}

	public const int AREA_TYPE_BOSS = 2;

	// Stage kinds that no map of this game has.
	public bool IsWTFGameType() { return false; }
	public bool isPuzzle() { return false; }
	public bool getArutega() { return false; }
	public bool IsStoryDungeon() { return false; }
	public bool IsCatch() { return false; }
	public bool IsIceSlideEnabled() { return false; }

	// The special dungeon's stage (SpecialDungeonStage) comes from another code base and is not
	// built, so no stage here is a special one.
	public static bool IsSpecialStage()
	{
		return false;
	}

	/// <summary>
	/// A wipe-out: a stage whose main mission is to destroy every monster, all of them destroyed.
	/// </summary>
	public bool getMissionWipeOut()
	{
		foreach (var mission in m_listProceedingMission)
		{
			if (mission.missionData.isMain && mission.missionData.missionType == CompleteType.DESTROY_ALL)
				return mission.IsCleared();
		}
		return false;
	}

	public bool c_Is_Targeting_Stage()
	{
		return IsStageComplete(CompleteType.BOSS_CLEAR);
	}

	public int GetMainMissionType()
	{
		foreach (var mission in m_listProceedingMission)
		{
			if (mission.missionData.isMain)
				return (int)mission.missionData.missionType;
		}
		return (int)CompleteType.DEFAULT;
	}

	public List<int> GetMissionsCode()
	{
		List<int> codes = new List<int>();
		foreach (var mission in m_listProceedingMission)
		{
			if (mission.IsCleared())
				codes.Add(mission.missionData.MissionID);
		}
		return codes;
	}

	public int GetStageType()
	{
		return currentInfo != null ? currentInfo.stageType : 0;
	}

	public int GetStageDifficulty()
	{
		return stageData.HardLevel;
	}

	public float GetScaleRate()
	{
		return scaleRate;
	}

	/// <summary>
	/// The reward bonus of the stage's difficulty: one more share per level above the first.
	/// </summary>
	public int GetDifficultyBonus()
	{
		return Mathf.Max(0, stageData.HardLevel);
	}

	// The stage's place: its area is the chapter's count, its index the world's.
	public int GetStageCountForWorld()
	{
		return stageData.StageIndex;
	}

	public int GetStageCountForChapter()
	{
		return stageData.AreaNumber;
	}

	public bool CanShowStarPreivew()
	{
		return !IsBattleStage() && !IsTutorialStage();
	}

	public bool IsRefreshEnemyHPBar()
	{
		return !isArena();
	}

	public bool IsUsingPotion()
	{
		return !isArena();
	}

	public bool IsPropAvailable()
	{
		return m_itemByNetID.Count > 0;
	}

	public bool IsStageActive()
	{
		return gameStarted && !isFinished;
	}

	public bool IsInitializeEnd()
	{
		return !isInitializing;
	}

	public bool isPaused
	{
		get { return AbstractSingleton<MainManager>.Instance.isPauseApp; }
	}

	public bool canWarpToNearPosWhenIsWrongPosition()
	{
		return !IsNowCutScene();
	}

	public Camera GetMainCamera()
	{
		return GetGameCamera();
	}

	// ---- Zones, regens and the field ----

	public int GetZoneAccessCount(int zoneID)
	{
		int count;
		m_zoneAccessCount.TryGetValue(zoneID, out count);
		return count;
	}

	/// <summary>
	/// The player came into a zone (the first at the game's start, the next each time one is completed).
	/// </summary>
	public void AddZoneAccessCount(int zoneID)
	{
		m_zoneAccessCount[zoneID] = GetZoneAccessCount(zoneID) + 1;
	}

	/// <summary>
	/// A dead object comes back after regenTime seconds of play.
	/// </summary>
	public void ScheduleRegen(NetworkObject obj, float regenTime)
	{
		m_regenList.Add(new RegenData(obj, m_playTime + regenTime));
	}

	void UpdateRegen()
	{
		for (int i = m_regenList.Count - 1; i >= 0; i--)
		{
			if (m_regenList[i].monster == null || m_regenList[i].UpdateTime(m_playTime))
				m_regenList.RemoveAt(i);
		}
	}

	public void UpdateRengenCount(int count)
	{
		m_regenCount = count;
	}

	/// <summary>
	/// An object is switched in or out of the stage; when asked, the stage's counts follow it.
	/// </summary>
	public void SetObjectActive(NetworkObject obj, bool active, bool checkObjectIn)
	{
		if (checkObjectIn)
			CheckObjectInBody(obj, active);
	}

	// The stage's shadow objects, that a cut scene switches off; set by the scene.
	public GameObject[] shadowObjects;

	public void SetShadowEnable(bool enable)
	{
		if (shadowObjects == null)
			return;
		foreach (GameObject shadow in shadowObjects)
		{
			if (shadow != null)
				shadow.SetActive(enable);
		}
	}

	public void AcquireLunchBox()
	{
		m_lunchBoxCount++;
	}

	public void AddItemCollection(CommonItem item)
	{
		m_collectedItems.Add(item);
	}

	/// <summary>
	/// An item was picked up: it leaves the stage's drop list, so the field does not drop it again.
	/// </summary>
	public void ClearSameField(CommonItem item)
	{
		AddItemCollection(item);
		if (enterInfo == null || enterInfo.dropInfos == null)
			return;
		List<CommonItem> drops = new List<CommonItem>(enterInfo.dropInfos);
		drops.RemoveAll(drop => drop != null && drop.itemid == item.itemid);
		enterInfo.dropInfos = drops.ToArray();
	}

	/// <summary>
	/// The items the stage gave (the boss's among them) for the result.
	/// </summary>
	public List<CommonItem> GetBossItems()
	{
		return m_collectedItems;
	}

	public void SpawnObjectExpByClass(int exp)
	{
		m_expSpawned += exp;
	}

	public void SpawnObjectGoldGroup(int gold)
	{
		AddEscapeZombieCount(gold);
	}

	public void UnlockNPC(int npcID)
	{
		if (!m_unlockedNPCs.Contains(npcID))
			m_unlockedNPCs.Add(npcID);
	}

	public void UnlockDoctor(int doctorID)
	{
		if (!m_unlockedDoctors.Contains(doctorID))
			m_unlockedDoctors.Add(doctorID);
	}

	/// <summary>
	/// The NPCs and doctors freed in this stage are kept for the next visit.
	/// </summary>
	public void SaveUnlockState()
	{
		PlayerPrefs.SetString("StageUnlockNPC_" + mapID, string.Join(",", m_unlockedNPCs.ConvertAll(id => id.ToString()).ToArray()));
		PlayerPrefs.SetString("StageUnlockDoctor_" + mapID, string.Join(",", m_unlockedDoctors.ConvertAll(id => id.ToString()).ToArray()));
		PlayerPrefs.Save();
	}

	public void RegisterShowResultBoard(bool show, AirRoomLogic owner)
	{
		if (show)
			m_resultBoardOwner = owner;
		else if (m_resultBoardOwner == owner)
			m_resultBoardOwner = null;
	}

	// ---- Revival ----

	public bool IsReviveLogic()
	{
		return !isArena();
	}

	/// <summary>
	/// A revived partner gets the revival effect on the player.
	/// </summary>
	public void ShowReviveEffect()
	{
		if (GetMyPlayer() == null)
			return;
		bool isPoolObject;
		ActionObject.ShowPrefabEffect(GetMyPlayer().gameObject, new SceneResources.Prefab[] { SceneResources.Prefab.HEAL }, null, out isPoolObject, 1f, true);
	}

	/// <summary>
	/// The revivals so far; the first one is free.
	/// </summary>
	public int PerRevival(out bool free)
	{
		free = m_revivalCount == 0;
		return m_revivalCount;
	}

	/// <summary>
	/// The in-game shop's entry of the next revival (the first, second, ... revival); targeting
	/// stages price it by their own text.
	/// </summary>
	public int CalculateRevivalPrice(out bool targeting)
	{
		targeting = c_Is_Targeting_Stage();
		return m_revivalCount + 1;
	}

	public bool check_show_revive_check_popup()
	{
		return m_reviveCheckShown;
	}

	/// <summary>
	/// The continue popup answered: going on (false: the HUD's revival and its retry) revives the
	/// player and the stage's missions go on; giving up ends the stage lost.
	/// </summary>
	public void ContinuePopupResult(bool giveUp)
	{
		m_reviveCheckShown = false;
		if (!giveUp)
		{
			m_revivalCount++;
			missionPaused = false;
			AbstractSingleton<MainManager>.Instance.IsFinishGame = false;
			GetMyPlayer().Revive();
			StartMission();
		}
		else
		{
			FinishMission(false, FinishReason.PLAYER_DEATH, null);
		}
	}

	public void CancelInvokePause()
	{
		CancelInvoke();
	}

	public void EnableCharacterControl(bool enable)
	{
		if (GetMyPlayer() == null)
			return;
		ControllableObject control = GetMyPlayer().GetComponent<ControllableObject>();
		if (control != null)
			control.enabled = enable;
	}

	// ---- The end ----

	public bool CanExitStage()
	{
		return gameStarted && !isFinished;
	}

	/// <summary>
	/// The stage is quit (or ended by force): its missions end lost with the reason.
	/// </summary>
	public void SetForceStageFinished(bool finished, FinishReason finishReason, object sender)
	{
		m_forceFinished = finished;
		if (finished)
			FinishMission(false, finishReason, sender);
	}

	/// <summary>
	/// The game ends by a rule (the leading partner died: GameOver): the missions end lost.
	/// </summary>
	public void EndGame(CompleteType type, int value)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("StageObject: EndGame " + type + " " + value);
		FinishMission(false, FinishReason.by_die_partner, null);
	}

	public bool getIsFinishNetwork()
	{
		return m_finishSent;
	}

	public bool isReachedGoal()
	{
		return isFinished && isCleared && !m_forceFinished;
	}

	/// <summary>
	/// The score of the stage: its clear experience, the time bonus and what was gained.
	/// </summary>
	public int GetScore()
	{
		if (!isReachedGoal())
			return 0;
		return GetClearPoint() + GetPointCompleteTimeBonus() + m_killZombieCount + m_escapeZombieCount;
	}

	public float GetCarrierHP()
	{
		if (GetMyPlayer() == null || GetMyPlayer().GetParameter() == null)
			return 0f;
		return GetMyPlayer().GetParameter().GetHP();
	}

	public int CalculatePEB()
	{
		return GetGainPEB() + (isReachedGoal() ? stageData.ClearPEB : 0);
	}

	/// <summary>
	/// A living being stands in the safety zone while the stage is not running (no revival then).
	/// </summary>
	public bool IsLivingBeingInSafetyZone()
	{
		return !IsStageActive();
	}

	/// <summary>
	/// A mission's item was collected: what is left of the missions of that kind for that item goes down by one.
	/// </summary>
	public void CompleteMissionByID(CompleteType type, int itemID)
	{
		foreach (var mission in m_listProceedingMission)
		{
			if (mission.missionData.missionType != type || mission.missionData.M_ItemName != itemID)
				continue;
			int left = mission.GetCurrentScore() < 0 ? mission.missionData.M_ItemCount : mission.GetCurrentScore();
			UpdateMission(type, Mathf.Max(0, left - 1));
		}
	}

	/// <summary>
	/// The group of the stage: the unlimited dungeon (no retry), the arena, or a normal stage.
	/// </summary>
	public StageGroup GetStageGroup()
	{
		if (IsDungeon())
			return StageGroup.Dungeon;
		if (isArena())
			return StageGroup.Arena;
		return StageGroup.Normal;
	}

	/// <summary>
	/// The stage's own navigation agent, that movers of NavMeshType.AGENT_BY_MAINMANAGER share.
	/// </summary>
	public NavMeshAgent GetAgent()
	{
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		if (agent == null)
			agent = gameObject.AddComponent<NavMeshAgent>();
		return agent;
	}

	/// <summary>
	/// The stage's name as the players read it (its map's name text).
	/// </summary>
	public string GetStageTypeName()
	{
		return AbstractSingleton<GameDB>.Instance.GetText(stageData.StageNameID);
	}

	/// <summary>
	/// The stars the play so far earns (the result screen's live preview).
	/// </summary>
	public int GetScoreStar()
	{
		return GetCompleteStarCount();
	}

	/// <summary>
	/// An object leaves the stage's counts by its number (the player number of its network id).
	/// </summary>
	public void RemoveStageObject(int objectIndex, bool share, bool force)
	{
		NetworkObject obj = Network.Instance.FindObject(NUID.Create(objectIndex));
		if (obj != null)
			RemoveObject(obj, share, force);
	}

}
