using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage's state that the other pieces read and write, its start (EventStageStarted runs the
/// init iterator of StageObject.4), the start of its game and its end with the result.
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
	Dictionary<int, NetworkObject> c93639e4362ab35801ad08319759fb1c1 = new Dictionary<int, NetworkObject>();
	Dictionary<int, NetworkObject> c03ce3604e5e658a585f37b827babad7a = new Dictionary<int, NetworkObject>();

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

	// The selection markers and search buffers of StageObject.2.
	List<EffectMove> c5b73e20de3603ffbee95004e9bc75ff2;
	List<Network._TempTargetDistanceData> c20f587d8c8526fb31af5df27dbc7732d = new List<Network._TempTargetDistanceData>();
	List<NetworkObject> c91c4bc0f8317f6c193a7f687e0ed14e8 = new List<NetworkObject>();
	OneGUIPrefab[] cf9f13e47790b7be06a51316d748f7433 = new OneGUIPrefab[7];
	Transform c8982cf81f0066e9ef40bb6657fab7c13;
	ScenarioStage c3db981b63b6bbab53ea9be593a32cf42;
	GUISortIndex[] sortIndex;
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

	public void SetMyPlayer(AbstractLogic logic)
	{
		myObjectLogic = logic;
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
		if (stageSettings != null)
			stageSettings.StartStage();

		// A stage that the server (or the client-only start) started begins here; the intro stages
		// start themselves with EventStageStarted.
		if (enterInfo != null)
			EventStageStarted(enterInfo);
	}

	/// <summary>
	/// The stage's start: runs the stage init (StageObject.4) on the start result.
	/// </summary>
	public void EventStageStarted(StageStartResult result)
	{
		if (isInitializing)
			return;

		isInitializing = true;
		enterInfo = result;
		mapID = result.mapID;
		AbstractSingleton<GameDB>.Instance.GetData(mapID, out stageData);
		currentInfo = (StageInfo)FindObjectOfType(typeof(StageInfo));
		if (stageSettings == null)
			stageSettings = AbstractGlobalInstance<ScenarioStage>.GetGlobalInstance();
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
	/// The end of the stage init: the game of the stage starts.
	/// </summary>
	void OnStageReady()
	{
		StartGame();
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
		StartMission();
		if (stageSettings != null)
			stageSettings.StartGame();
	}

	protected override void Update()
	{
		base.Update();
		if (gameStarted && !isFinished)
			m_playTime += Time.deltaTime;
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
	// StageObject.5 follow while any is left.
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
	/// The help-me alarm: the nearest help-me target with a route from the player.
	/// </summary>
	void CheckTargetInfoForPlayer(ref List<Network._TempTargetDistanceData> except, ref NavMeshPath path, ref NetworkObject target, ref float distance, ref bool locked, bool canChange)
	{
		CheckNearestTarget(targetGroup, ref path, ref target, ref distance, ref locked, canChange);
	}

	/// <summary>
	/// The monster alarm: the nearest monster with a route from the player.
	/// </summary>
	void checkMonsterAlarm(ref List<Network._TempTargetDistanceData> except, ref NavMeshPath path, ref NetworkObject target, ref float distance, ref bool locked, bool canChange)
	{
		CheckNearestTarget(monsterGroup, ref path, ref target, ref distance, ref locked, canChange);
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
}
