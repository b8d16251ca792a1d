/*
 * Runs an endless dungeon stage in which each map's mob table is spawned in waves and the total
 * score, drops and player HP carry over from map to map. StartStage restores the carried values
 * from Network and loads the map's dungeon row and mob list, which StartGame needs in order to
 * build the score mission and spawn every mob inactive, with one MobData per network ID. Update
 * checks the clock about every half second, activates each mob whose delay has passed at a gate's
 * summon point, and opens that gate, which closes itself two seconds later. NotifyDestroy adds
 * each destroyed mob's score, and once no tracked mobs remain, ClearedGame reports the clear and
 * NextDungeonResultBody moves on, either loading a new scene or calling StartGame again in the
 * same one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DungeonUnlimitedStage : ScenarioStage
{
	/// <summary>
	/// Tracks one spawned mob: its delay before appearing, the time it actually appeared, and which
	/// score it earns depending on how quickly it is killed.
	/// </summary>
	class MobData
	{
		public GameDB.DungeonMobs mobData;
		/// <summary>
		/// A delay in seconds measured from the constructor call, not an absolute clock time,
		/// because the constructor adds the per-copy offset to the table value.
		/// </summary>
		public float AppearTime;
		// 등장 시점
		public float timeAppeared;

		/// <summary>
		/// Clock time at construction, which CheckAppear measures AppearTime from.
		/// </summary>
		public float time;
		public AbstractLogic mob;
		public bool appeared;

		public MobData()
		{
			mobData = default(GameDB.DungeonMobs);
		}

		public MobData(GameDB.DungeonMobs data, AbstractLogic mob, float appearTime = 0f)
		{
			mobData = data;
			// Example: a table AppearTime of 3 and a MonsterTime of 2 give the third copy (i = 2)
			// an offset of 4, so it appears once more than 7 seconds have passed since
			// construction.
			AppearTime = data.AppearTime + appearTime;
			timeAppeared = 0f;
			time = MainManager.Instance.GetTime();
			this.mob = mob;
		}

		/// <summary>
		/// Returns true only once, on the first call after more than AppearTime seconds have
		/// passed, and records that moment in timeAppeared; every later call returns false because
		/// appeared stays set.
		/// </summary>
		public bool CheckAppear()
		{
			if(appeared)
				return false;

			float t = MainManager.Instance.GetTime();
			if(t - time > AppearTime)
			{
				timeAppeared = t;
				appeared = true;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Scores by kill speed measured from timeAppeared. Example: with ClearTime 10 and an
		/// appearance at 100, a kill at 108 gives Score_Max and a kill at 111 gives Score_Min. If
		/// CheckAppear never fired, timeAppeared is still 0, so the whole clock value counts as
		/// elapsed time.
		/// </summary>
		public int GetScore()
		{
			float t = MainManager.Instance.GetTime();
			if(t - timeAppeared > mobData.ClearTime)
			{
				return mobData.Score_Min;
			}
			else
			{
				return mobData.Score_Max;
			}
		}
	}

	/// <summary>
	/// Wraps one gate object with its animation, an optional effect child, the time it last opened
	/// and the points where mobs are placed.
	/// </summary>
	class MobGateData
	{
		public Animation gateAnim;
		public float timeOpened;
		public bool opened;
		public GameObject gateEffect;
		public List<Vector3> summonPosList = new List<Vector3>();

		public MobGateData()
		{}

		/// <summary>
		/// The gate starts closed, and the gate's own position is the first summon point, so
		/// GetSummonPos has an entry to return. Close runs before gateEffect is created, so at
		/// construction it only plays the close animation.
		/// </summary>
		public MobGateData(Animation anim, string effectName)
		{
			summonPosList = new List<Vector3>();
			gateAnim = anim;
			Close();
			summonPosList.Add(anim.transform.position);

			if(string.IsNullOrEmpty(effectName) == false)
			{
				if(anim != null)
				{
					// The effect is parented to the gate with an identity local transform, so it
					// sits exactly on the gate and moves with it.
					gateEffect = Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(effectName, typeof(GameObject))) as GameObject;
					gateEffect.transform.parent = anim.transform;
					gateEffect.transform.localPosition = Vector3.zero;
					gateEffect.transform.localRotation = Quaternion.identity;
					gateEffect.transform.localScale = Vector3.one;

					BoxEffect be = gateEffect.GetComponent<BoxEffect>();
					if(be == null)
						be = gateEffect.AddComponent<BoxEffect>();

					// The BoxEffect is set not to destroy itself, fade or expire, so Open and
					// Close can show and hide the same instance for every spawn.
					be.destroyable = false;
					be.fadeOut = false;
					be.hasDuration = false;
					be.durationTime = 1.5f;

					// The effect starts hidden; Open shows it through BoxEffect.Show(true).
					gateEffect.SetActive(false);
				}
			}
		}

		public Vector3 GetSummonPos()
		{
			// The integer overload of Random.Range excludes the upper bound, so the index falls in
			// 0..Count-1.
			int index = UnityEngine.Random.Range(0, summonPosList.Count);
			return summonPosList[index];
		}

		/// <summary>
		/// Probes eight directions around the gate. The integer division 360 / 8 gives 45 degrees,
		/// and multiplying by (i - 1) gives angles from -45 up to 270. Each end point is added as a
		/// summon point.
		/// </summary>
		void GetGoodMobPosition(float summonRadius)
		{
			int maxCount = 8;
			for(int i = 0 ; i < maxCount ; ++i)
			{
				float degree = 360 / maxCount * (i - 1);
				Vector3 startPos = gateAnim.transform.position;
				Vector3 testEndPos = startPos + Quaternion.AngleAxis(degree, Vector3.up) * Vector3.forward * summonRadius;

				NavMeshHit hit;
				// NavMesh.Raycast returns false when nothing on the NavMesh blocks the line, so
				// only points that the ray reaches without a hit are added.
				if(NavMesh.Raycast(startPos, testEndPos, out hit, NavMesh.AllAreas) == false)
				{
					summonPosList.Add(testEndPos);
				}
			}
		}

		/// <summary>
		/// Every call refreshes timeOpened, so repeated spawns keep the gate open longer; the
		/// animation and the effect only start when the gate goes from closed to open.
		/// </summary>
		public void Open()
		{
			if(gateAnim == null)
				return;

			timeOpened = MainManager.Instance.GetTime();

			if(opened == false)
			{
				opened = true;
				AnimationState state = gateAnim["mob_gate_open"];
				if(state != null)
				{
					// Rewinds the clip so the opening always plays from the start, even if it has
					// played before.
					state.time = 0;
					state.wrapMode = WrapMode.Once;
					gateAnim.Play("mob_gate_open");
				}

				// 게이트 이펙트가 있을 경우 처리
				if(gateEffect != null)
				{
					BoxEffect boxEffect = gateEffect.GetComponent<BoxEffect>();
					if(boxEffect != null)
					{
						boxEffect.Show(true);
					}
				}
			}
		}
		/// <summary>
		/// Closes an open gate once more than two seconds have passed since the last Open call.
		/// </summary>
		public void CheckClose()
		{
			if(gateAnim == null)
				return;

			if(opened == false)
				return;

			const float MOB_GATE_DURATION = 2f;

			float t = MainManager.Instance.GetTime();
			if(t - timeOpened > MOB_GATE_DURATION)
			{
				Close();
			}
		}

		/// <summary>
		/// Clears the opened flag first, so the next Open replays the opening animation and shows
		/// the effect again.
		/// </summary>
		void Close()
		{
			opened = false;
			AnimationState state = gateAnim["mob_gate_close"];
			if(state != null)
			{
				state.time = 0;
				state.wrapMode = WrapMode.Once;
				gateAnim.Play("mob_gate_close");
			}

			// 게이트 이펙트가 있을 경우 처리
			if(gateEffect != null)
			{
				BoxEffect boxEffect = gateEffect.GetComponent<BoxEffect>();
				if(boxEffect != null)
				{
					boxEffect.Show(false);
				}
			}
		}
	}

	/// <summary>
	/// The display index that marks a mission result with no UI slot; MissionValueChanged ignores
	/// such results.
	/// </summary>
	const int WRONG_MISSION_DISPLAY_INDEX = -1;

	MissionManager missionManager;
	StageObject.StageStartResult stageStartResult;
	GameDB.DungeonUnlimitedData dungeonInfo;
	/// <summary>
	/// Clock time of the last check that Update ran, used to throttle the checks to about half a
	/// second apart.
	/// </summary>
	float prevTime = 0f;
	List<GameDB.DungeonMobs> mobSpawnDataList = new List<GameDB.DungeonMobs>();
	/// <summary>
	/// One entry per spawned mob that has not yet been destroyed, keyed by network ID, so an empty
	/// dictionary means the current map's mobs are all gone.
	/// </summary>
	Dictionary<NUID, MobData> SpawnMobDataDictionary = new Dictionary<NUID, DungeonUnlimitedStage.MobData>();

	/// <summary>
	/// Holds the objects of destroyed mobs so NextDungeonResultBody can destroy them when the stage
	/// restarts in the same scene; this is a separate list from MobGateObjectList, which holds
	/// gates.
	/// </summary>
	List<GameObject> mobGateObjectList = new List<GameObject>();

	// 점수 정보
	ProtectedIntData totalDungeonScore = new ProtectedIntData();

	// 미션 완료시 이벤트
	int missionCompleteEvent = CONSTANTS.MISSION_COMPLETE_EVENT_DEFAULT;


	//---------------------------//
	// DungeonUnlimitedStage 전용 BGM
	public override string GetBGMFileName()
	{
		return CONSTANTS.BGM_DUNGEON_UNLIMITED;
	}

	//---------------------------//
	// DungeonUnlimitedStage 게이트 처리용 변수들
	List<GameObject> MobGateObjectList = new List<GameObject>();
	/// <summary>
	/// Keyed by gate object name and filled in Start; Update finds the chosen gate's data by that
	/// name.
	/// </summary>
	Dictionary<string, MobGateData> MobGateDataDictionary = new Dictionary<string, DungeonUnlimitedStage.MobGateData>();


	/// <summary>
	/// These seven overrides return true only when CONSTANTS.USE_TEST_WRITE is nonzero.
	/// </summary>
	public override bool useChargeBattery() { return CONSTANTS.USE_TEST_WRITE != 0; }	// 충전기 사용
	public override bool useStealth() { return CONSTANTS.USE_TEST_WRITE != 0; }			// 잠복 사용
	public override bool usePunctureTrap() { return CONSTANTS.USE_TEST_WRITE != 0; }		// 압정 설치
	public override bool useBomb() { return CONSTANTS.USE_TEST_WRITE != 0; }				// 폭탄 설치
	public override bool useSelfGuard() { return CONSTANTS.USE_TEST_WRITE != 0; }		// 엄호(방패모션)
	public override bool useSummonCompanion() { return CONSTANTS.USE_TEST_WRITE != 0; }	// 아군 소환
	public override bool useLetmeStun() { return CONSTANTS.USE_TEST_WRITE != 0; }


	// 드롭 된 점수 얻기
	int TotalDungeonScore
	{
		// Every read and write of the running score goes through the ProtectedIntData holder.
		set { totalDungeonScore.SetValue(value); }
		get { return totalDungeonScore.GetValue();	}
	}

	/// <summary>
	/// Loads the dungeon row and mob list for the result's map and refreshes the stage text. It
	/// runs at stage start and again for each next map, so dungeonInfo and mobSpawnDataList always
	/// describe the current map.
	/// </summary>
	void SetStageStartResult(StageObject.StageStartResult result)
	{
		stageStartResult = result;
		AbstractSingleton<GameDB>.Instance.GetData(stageStartResult.mapID, out dungeonInfo);

		AbstractSingleton<Logger>.Instance.DE_LOG
		(
			"DungeonAutoStage start mapID " + stageStartResult.mapID +
			" / " + dungeonInfo.WaveID +
			" / " + dungeonInfo.PriceAmount
		);

		mobSpawnDataList = AbstractSingleton<GameDB>.Instance.GetDungeonMobs(stageStartResult.mapID);

		StageText();
	}



	/// <summary>
	/// Restores the score, PEB and gold that Network carried over from the previous map and shows
	/// the drops before the map data is loaded.
	/// </summary>
	public override bool StartStage()
	{
		TotalDungeonScore = Network.Instance.GetDungeonScore();

		// 드롭 펩 표시
		AbstractSingleton<MainManager>.Instance.gameUI.SetGainPEBDirectly(Network.Instance.GetDungeonPEB());
		AbstractSingleton<MainManager>.Instance.stageObject.SetTotalDungeonPEB(Network.Instance.GetDungeonPEB());
		// 드롭 골드 표시
		AbstractSingleton<MainManager>.Instance.gameUI.SetGainGoldDirectly(Network.Instance.GetDungeonGold());
		AbstractSingleton<MainManager>.Instance.stageObject.SetTotalDungeonGold(Network.Instance.GetDungeonGold());


		AbstractSingleton<Logger>.Instance.DE_LOG("DungeonAutoStage start ScoreID : " + TotalDungeonScore +
													" / " + Network.Instance.GetDungeonPEB() +
													" / " + Network.Instance.GetDungeonGold());

		SetStageStartResult(AbstractSingleton<MainManager>.Instance.stageObject.GetStageStartResult());
		return true;
	}
	
	/// <summary>
	/// Writes the score mission line into its UI slot, left-padding the current score with zeros to
	/// the width of the max score.
	/// </summary>
	void MissionValueChanged(object d)
	{
		MissionManager.MissionResult result = d as MissionManager.MissionResult;

		// 미션 종류가 다르면 리턴
		int displayIndex = result.displayIndex;
		if(displayIndex == WRONG_MISSION_DISPLAY_INDEX)
			return;

		switch(result.missionData.missionType)
		{
			case CompleteType.SCORE:
				// 던전 스테이지 스코어 표시
				string score = result.GetCurrentScore().ToString();
				string maxScore = result.maxScore.ToString();

				int scoreLen = score.Length;
				// Example: a current score of 7 and a max of 120 give "007/120 PTS (" followed by
				// the running total and ")".
				if(scoreLen < maxScore.Length)
				{
					for(int i = 0 ; i < maxScore.Length - scoreLen ; ++i)
					{
						score = "0" + score;
					}
				}

				AbstractSingleton<MainManager>.Instance.gameUI.SetMissionUIMessageAndBg(displayIndex, string.Concat(score, "/", maxScore, " PTS (", TotalDungeonScore, ")"), null);
				break;
		}
	}

	/// <summary>
	/// Marks the waves already passed (WaveID - 1), restores the carried HP, builds a new score
	/// mission sized to the total mob count and spawns every mob inactive. NextDungeonResultBody
	/// can call it again in the same scene, which is why the old MissionManager is destroyed and
	/// the dictionary is cleared first.
	/// </summary>
	public override void StartGame()
	{
		// CollectCount에 웨이브 수치를 입력한다
		AbstractSingleton<MainManager>.Instance.stageObject.UpdateMission(CompleteType.COLLECT, dungeonInfo.WaveID - 1);

		// 보스맵 HP 관리
		int HP = Network.Instance.GetDungeonHP();
		// An HP of zero or less means there is no carried value, so the player keeps their current
		// HP.
		if(HP > 0)
			AbstractSingleton<MainManager>.Instance.stageObject.GetMyPlayer().SetHP(HP, false);

		// 몬스터 스폰전에 화폐정보, 골드정보 표시하기
		AbstractSingleton<MainManager>.Instance.stageObject.ShowGainGoldPep();

		Network.Instance.SetMyPlayerIn(AbstractSingleton<MainManager>.Instance.stageObject.GetMyPlayer().GetNetworkObject());

		if(missionManager != null)
			Destroy(missionManager);
		missionManager = gameObject.AddComponent<MissionManager>();

		MissionManager.MissionResult missionResult
			= new MissionManager.MissionResult(new GameDB.Maps_Mission() { missionType = CompleteType.SCORE, isMain = true });
		// The mission starts from the total number of mobs to spawn, and NotifyDestroy later
		// reports the count still remaining.
		missionResult.Init(missionManager, GetSpawnMonsterCount(), CONSTANTS.MISSION_SCORE_OBJECT_COUNT_FOR_DUNGEON_UNLIMITED);
		missionManager.AddMission(missionResult);

		// 몬스터 스폰 이벤트 번호 받아오기(몬스터 스폰 버튼 번호)
		if(missionCompleteEvent != CONSTANTS.MISSION_COMPLETE_EVENT_DEFAULT)
			missionResult.displayIndex = missionCompleteEvent;

		// 미션 슬랏 잠금 처리
		AbstractSingleton<MainManager>.Instance.gameUI.propMessagePopupManager.ShowPropPopup(InGameUIControl.PROP_TYPE.MISSION_SLOT_LOCK,
		                                                                                     GetMissionShowText(false), string.Empty,
																				             CONSTANTS.PROP_MSG_DIA_LOCK_MISSION_TITLE,
																				             CONSTANTS.PROP_MSG_DIA_LOCK_MISSION_OK,
																				             CONSTANTS.PROP_MSG_DIA_LOCK_MISSION_CANCEL,
																				             false, 0);

		// 미션 초기화
		MissionValueChanged(missionResult);

		missionManager.StartMission();

		// 몹 정보를 토대로 몬스터 생성 준비
		SpawnMobDataDictionary.Clear();

		// Each table row spawns MonsterCount copies, and copy i waits an extra MonsterTime * i
		// seconds, so the copies of one row appear one after another.
		foreach(GameDB.DungeonMobs data in mobSpawnDataList)
		{
			GameDB.Mobs mobInfo;
			if(AbstractSingleton<GameDB>.Instance.GetData(data.MobsID, out mobInfo))
			{
				for(int i = 0 ; i < data.MonsterCount ; ++i)
				{
					GameObject mobObject = MainManager.SpawnMonster(ref mobInfo, AbstractSingleton<MainManager>.Instance.
					                                                stageObject.GetNewNetworkID(), null, CONSTANTS.MONSTER_SPAWN_EFFECT_USE != 0);
					NetworkObject networkObject = mobObject.GetComponent<NetworkObject>();
					MonsterLogic monsterLogic = networkObject.GetLogic() as MonsterLogic;

					// 던전 보상 종류에 따라 드롭 설정
					if(dungeonInfo.PriceType == CONSTANTS.PRICE_TYPE_PEB)
						monsterLogic.SetDropPrice(data.PriceAmount_Each, 0);
					else if(dungeonInfo.PriceType == CONSTANTS.PRICE_TYPE_GOLD)
						monsterLogic.SetDropPrice(0, data.PriceAmount_Each);
					else
						monsterLogic.SetDropPrice(0, 0);

					monsterLogic.SetMonsterData(data.Battle_ID, data.AddDPS, data.AddMHP);

					monsterLogic.SetSpawnManager(this);		// 스포너를 연결해준다

					monsterLogic.ShowMobInfoInHPBar(CONSTANTS.USE_MOB_INFO_IN_HPBAR_FOR_DUNGEON_UNLIMITED != 0);
					// 몬스터 크기 정보 관리
					monsterLogic.transform.localScale = Vector3.one * data.MonsterScale;

					// The MobData stays keyed by the new network ID until NotifyDestroy removes
					// it, and the object stays inactive until Update sees its delay pass.
					SpawnMobDataDictionary[networkObject.networkID] = new MobData(data, (networkObject.GetLogic() as MonsterLogic), data.MonsterTime * i);
					mobObject.SetActive(false);
				}
			}
			else
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("Can't find mobID " + data.MobsID);
			}
		}



		// Auto play is switched on only when Network says the dungeon runs in auto mode and it is
		// not already on.
		if(Network.Instance.GetDungeonAuto())
		{
			if(AbstractSingleton<MainManager>.Instance.stageObject.isAutoAttack == false)
				AbstractSingleton<MainManager>.Instance.gameUI.SetAutoPlay(true);
		}

		AbstractSingleton<MainManager>.Instance.gameUI.SetGainScore(TotalDungeonScore);

		// 사용하지 않는 데이터의 메모리 정리
		System.GC.Collect();
	}

	/// <summary>
	/// Splits the stage name text on SPLIT_CHARACTER. With three or more parts, the first two parts
	/// and the third, parsed as an int, fill the format; with exactly two parts, only the second is
	/// returned; with one part, the result is empty. If the third part does not parse, TryParse
	/// leaves maxWave at 0.
	/// </summary>
	string GetMissionShowText(bool trophyMissionFail = false)
	{
		string format;
		if(trophyMissionFail)
			format = CONSTANTS.PROP_MSG_DIA_LOCK_MISSION_MESSAGE_DUNGEON_TROPHY_MISSION_FAIL;
		else
			format = CONSTANTS.PROP_MSG_DIA_LOCK_MISSION_MESSAGE_DUNGEON;

		//		현재 최대 웨이브에 도달함
		string ret = string.Empty;

		string maxWaveText = AbstractSingleton<GameDB>.Instance.GetText(dungeonInfo.StageNameID);
		string[] dataList = maxWaveText.Split(CONSTANTS.SPLIT_CHARACTER);
		if(dataList != null && dataList.Length >= 3)
		{
			int maxWave = 0;
			bool bValue = int.TryParse(dataList[2], out maxWave);
			ret = string.Format(format, dataList[0], dataList[1], maxWave);
		}
		else if(dataList != null && dataList.Length > 1)
		{
			ret = dataList[1];
		}

		return ret;
	}

	void StageText()
	{
		if(stageStartResult != null)
		{
			string messageText = GetMissionShowText(false);
			AbstractSingleton<MainManager>.Instance.gameUI.SetStageText(messageText);
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR(CommonString.ERROR_NO_STAGEOBJECT);
		}
	}

	/// <summary>
	/// Sums MonsterCount over all rows; for example, rows of 3 and 5 give 8. A null list gives 0.
	/// </summary>
	int GetSpawnMonsterCount()
	{
		if(mobSpawnDataList == null)
			return 0;
		
		int num = 0;
		foreach(GameDB.DungeonMobs data in mobSpawnDataList)
		{
			num += data.MonsterCount;
		}
		
		return num;
	}


	/// <summary>
	/// For a tracked ID, adds the mob's score once, removes its entry and keeps its object for
	/// later cleanup; a second notice for the same ID finds no entry and adds nothing. The mission
	/// and score display are updated in every case, and the clear runs once no tracked mobs remain
	/// and the mission is cleared or absent.
	/// </summary>
	public override void NotifyDestroy(NUID networkID)
	{
		if(SpawnMobDataDictionary != null)
		{
			MobData mobData;
			if(SpawnMobDataDictionary.TryGetValue(networkID, out mobData))
			{
				// 몬스터가 파괴되었을 때 몬스터가 '클리어시점'을 계속 유지한다면, 스코어를 더해준다
				int mobScore = mobData.GetScore();
				TotalDungeonScore += mobScore;
				
				AbstractSingleton<Logger>.Instance.DE_LOG("MobData found. " + mobData.mob.name +
				                                       " / " + mobScore + " TotalDungeonScore : " + TotalDungeonScore);
				
				SpawnMobDataDictionary.Remove(networkID);
				mobGateObjectList.Add(mobData.mob.gameObject);
			}
		}

		if(missionManager != null)
			missionManager.UpdateMission(CompleteType.SCORE, SpawnMobDataDictionary.Count);
		
		AbstractSingleton<MainManager>.Instance.gameUI.SetGainScore(TotalDungeonScore);

		if(SpawnMobDataDictionary == null || SpawnMobDataDictionary.Count == 0)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("Spawner Clear : " + this.name);
			if(missionManager == null || missionManager.isCleared)
			{
				ClearedGame();
			}
		}
	}

	/// <summary>
	/// Marks every wave as collected and, unless the stage is already finished, reports the clear.
	/// In client-only mode TestNextDungeonResult runs after a delay; otherwise the server check
	/// reply arrives at NextDungeonResult through CallbackHandler, so both paths end in
	/// NextDungeonResult.
	/// </summary>
	void ClearedGame()
	{
		// 모든 몹은 클리어한 미션 조건 완수
		AbstractSingleton<MainManager>.Instance.stageObject.UpdateMission(CompleteType.COLLECT, dungeonInfo.WaveID);

		// 액션 종료
		if(AbstractSingleton<MainManager>.Instance.stageObject.isFinished == false)
		{
			// 스테이지 클리어를 명시적으로 네트워크에 넘김

			if(AbstractSingleton<MainManager>.Instance.clientOnly)
			{
				Invoke("TestNextDungeonResult", CONSTANTS.CLIENT_ONLY_DELAY_RESULT_GUI);
			}
			else
			{
				Network.Instance.SendDungeonUnlimitedCheck((short)stageStartResult.mapID, TotalDungeonScore,
				                      AbstractSingleton<MainManager>.Instance.stageObject.GetGainPEB(), AbstractSingleton<MainManager>.Instance.stageObject.GetGainGold(),
				                                  new CallbackHandler(gameObject, "NextDungeonResult", true));
			}
			
			AbstractSingleton<MainManager>.Instance.gameUI.propMessagePopupManager.ShowPropPopup(InGameUIControl.PROP_TYPE.MESSAGE_OK,
			                                                                                     AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.STAGE_TEXT_DUNGEON_CLEAR), string.Empty);
			AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_RESULT_WIN);
			
			ChangeResultPlayerAction(true);
		}
	}

	/// <summary>
	/// On victory, zooms the camera, disables input, cancels the player's current actions and plays
	/// the victory action. Otherwise it re-enables input, plays the defend action and calls OnDead;
	/// NextDungeonResultBody uses this false branch to reset the player before restarting.
	/// </summary>
	void ChangeResultPlayerAction(bool victory)
	{
		// 카메라에서 플레이어 액션 결과를 보여준다
		CameraSmoothRotate camSmootRotateComponent = Camera.main.GetComponent<CameraSmoothRotate>();
		if(camSmootRotateComponent != null)
		{
			camSmootRotateComponent.CloseUpToTarget(victory);
		}
		
		ControllableObject control = AbstractSingleton<MainManager>.Instance.
													stageObject.GetMyPlayer().GetComponent<ControllableObject>();
		if(control != null)
		{
			control.SetEnableInput(victory == false, ControllableObject.DisableInputReason.FINISH_STAGE);
		}
		
		if(victory)
		{
			AbstractSingleton<MainManager>.Instance.stageObject.GetMyPlayer().CancelByInput(true);
		}
		
		ActionObject targetActioninObject = AbstractSingleton<MainManager>.Instance.
													stageObject.GetMyPlayer().GetResultActionObject();
		ActionObject.SetActionResult result = targetActioninObject.SetAction(victory ? ActionIndex.VICTORY : ActionIndex.DEFEND,
		                                                                     false,
		                                                                     false,
		                                                                     0f,
		                                                                     true,
		                                                                     4f,
		                                                                     null);
		
		if(victory == false)
		{
			AbstractSingleton<MainManager>.Instance.stageObject.GetMyPlayer().OnDead();
		}
	}

	/// <summary>
	/// Works out the next map locally for client-only mode: normally mapID + 1, except for the six
	/// listed IDs, which jump to fixed targets. Example: 3230000 gives 3240000, while 3230001 gives
	/// 3230002.
	/// </summary>
	void TestNextDungeonResult()
	{
		int result = stageStartResult.mapID + 1;

		if(stageStartResult.mapID == 2210000)			// 웰팬스 채취 스테이지(3)
		{
			result = 2120000;
		}
		else if(stageStartResult.mapID == 3230000)		// 데스게이지 YAP 채집 스테이지(3)
		{
			result = 3240000;
		}
		else if(stageStartResult.mapID == 3210010)		// 띠까따까용 역식물 자동전투스테이지(3)
		{
			result = 3220010;
		}
		else if(stageStartResult.mapID == 3330000)		// 미라레 베릴륨 채굴(3)
		{
			result = 3340000;
		}
		else if(stageStartResult.mapID == 3250000)		// 미라레 떡갈나무 채굴(3)
		{
			result = 3260000;
		}
		else if(stageStartResult.mapID == 3330010)		// 에이코니아 이오늄 채굴(3)
		{
			result = 3340010;
		}


		// Only mapID is meaningful in this result; the other arguments are zero or null.
		StageObject.StageStartResult result2 = new StageObject.StageStartResult(result, 0, null, null, 0, 0, 0, null, null);

		Network.Instance.DungeonNext(result2.mapID);
		NextDungeonResult(result2);
	}

	/// <summary>
	/// The callback target for both the server reply and the client-only path; the data is cast to
	/// StageStartResult, and the work runs in a coroutine.
	/// </summary>
	void NextDungeonResult(object data)
	{
		StageObject.StageStartResult result = data as StageObject.StageStartResult;
		StartCoroutine(NextDungeonResultBody(result));
	}
	
	/// <summary>
	/// After SetStageStartResult, dungeonInfo describes the next map, and that map's resource name
	/// decides between loading a new scene and restarting in place. The values are stored in
	/// Network before either branch, so both can pick them up.
	/// </summary>
	IEnumerator NextDungeonResultBody(StageObject.StageStartResult result)
	{
		yield return new WaitForSeconds(1f);
		
		AbstractSingleton<Logger>.Instance.DE_LOG("NEXT DESTINATION ! : " + result.mapID);
		
		// 던전 관련 스테이지 설정 (다음 스테이지에서)
		SetStageStartResult(result);
		
		GameDB.Maps mapData;
		if(AbstractSingleton<GameDB>.Instance.GetData(dungeonInfo.mapID, out mapData))
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("NEXT DESTINATION ! : " + Application.loadedLevelName + " / " + mapData.Resource_Name);
			
			// Score, drops, the player's HP and auto mode are handed to Network before loading, and
			// StartStage and StartGame read the carried values back from it.
			Network.Instance.SetDungeonTempData(TotalDungeonScore,
			                                    AbstractSingleton<MainManager>.Instance.stageObject.GetGainPEB(),
			                                    AbstractSingleton<MainManager>.Instance.stageObject.GetGainGold(),
			                                    AbstractSingleton<MainManager>.Instance.stageObject.GetMyPlayer().GetParameter().GetHP(),
			                                    AbstractSingleton<MainManager>.Instance.stageObject.isAutoAttack);
			
			// 레벨이 다르면 로딩, 같으면 게임을 재시작한다
			if(Application.loadedLevelName != mapData.Resource_Name)
			{
				// 필요한 스테이지로 로드
				AbstractSingleton<MainManager>.Instance.LoadStage(stageStartResult.mapID);
			}
			// 스테이지 재로드 처리
			else
			{
				// 로딩이 필요없기 때문에 마지막으로 씬을 정리해준다
				AbstractSingleton<MainManager>.Instance.sceneResources.CleanUpPrevStage();
				
				// 효과 제거 및 타이머 재시작
				ChangeResultPlayerAction(false);
				
				// Destroys the objects of mobs collected by NotifyDestroy; the null check skips
				// objects that Unity has already destroyed.
				foreach(GameObject obj in mobGateObjectList)
				{
					if(obj != null)
						GameObject.Destroy(obj);
				}
				
				mobGateObjectList.Clear();
				
				// 이 부분에서는 몬스터 소환을 시작하도록 한다
				StartGame();
			}
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("NextDungeon Map Data not found : " + dungeonInfo.mapID + " / " + stageStartResult.mapID);
		}
	}

	/// <summary>
	/// Shows the clear or fail popup, sends the matching analytics event, and sends the finish
	/// request, whose reply goes to DungeonUnlimitedFinishResult; it returns false in both
	/// branches.
	/// </summary>
	public override bool EndGame(bool enoughGuildPoint)
	{
		if(enoughGuildPoint)
		{
			AbstractSingleton<MainManager>.Instance.gameUI.propMessagePopupManager.ShowPropPopup(InGameUIControl.PROP_TYPE.MESSAGE_OK,
			                                                                                     AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.STAGE_TEXT_DUNGEON_CLEAR), string.Empty);
			UpsightControl.UpsightDungeonStageClear(stageStartResult.mapID);
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.gameUI.propMessagePopupManager.ShowPropPopup(InGameUIControl.PROP_TYPE.MESSAGE_OK,
			                                                                                     AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.STAGE_TEXT_DUNGEON_FAIL), string.Empty);
			UpsightControl.UpsightDungeonStageDefeat(stageStartResult.mapID);
		}
		
		Network.Instance.SendDungeonUnlimitedFinish((short)stageStartResult.mapID, TotalDungeonScore,
		                    AbstractSingleton<MainManager>.Instance.stageObject.GetGainPEB(), AbstractSingleton<MainManager>.Instance.stageObject.GetGainGold(),
		                           (byte)(enoughGuildPoint ? 1 : 0), new CallbackHandler(gameObject, "DungeonUnlimitedFinishResult", true));
		
		return false;
	}

	/// <summary>
	/// A result of 1 shows the result screen; any other value returns to the lobby after 1.5
	/// seconds through _GoToLobby.
	/// </summary>
	void DungeonUnlimitedFinishResult(object data)
	{
		DungeonUnlimitedFinishCommand.DungeonUnlimitedFinishCommandResult result = data as DungeonUnlimitedFinishCommand.DungeonUnlimitedFinishCommandResult;
		if(result.result == 1)
		{
			AbstractSingleton<MainManager>.Instance.gameUI.ShowDungeonUnlimitedResultGUI(result);
		}
		else
		{
			Invoke("_GoToLobby", 1.5f);
		}
	}

	void _GoToLobby()
	{
		AbstractSingleton<MainManager>.Instance.GoToLobby(false, 2121000);
	}


	/// <summary>
	/// Looks up Boss_Gate_1 through Boss_Gate_10 and then Mob_gate by name, appending each one
	/// found. Missing gates shift later ones down, which changes which gate a Portal number
	/// selects: if Boss_Gate_3 is absent, Portal 4 picks index 3, which is Boss_Gate_5.
	/// </summary>
	protected override void Start ()
	{
		// 게이트를 관리하기 위한 리스트 구성
		List<string> nameList = new List<string>();
		for(int i = 1 ; i <= 10 ; ++i)
		{
			string name = string.Format("Boss_Gate_{0}", i);
			nameList.Add(name);
		}

		nameList.Add("Mob_gate");
		foreach(string oName in nameList)
		{
			GameObject obj = GameObject.Find(oName);
			if(obj != null)
			{
				MobGateObjectList.Add(obj);
				MobGateDataDictionary[oName] = new MobGateData(obj.animation,
				                                               oName == "Mob_gate" ? CONSTANTS.PREFAB_BOSS_GATE_EFFECT : CONSTANTS.PREFAB_MOB_GATE_EFFECT);
			}
			else
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("mob gate not found : " + oName);
			}
		}
	}
	
	/// <summary>
	/// The work runs only when more than 0.5 seconds have passed since the last check, so
	/// appearances and gate closing are checked at that rate at most.
	/// </summary>
	protected override void Update ()
	{
		float time = MainManager.Instance.GetTime();
		
		// 0.5초에 한번씩만 체크한다
		if(time - prevTime > 0.5f)
		{
			prevTime = time;
			if(SpawnMobDataDictionary != null)
			{
				if(SpawnMobDataDictionary.Count > 0)
				{
					AbstractLogic player = AbstractSingleton<MainManager>.Instance.stageObject.GetMyPlayer();
					if(player != null)
					{
						foreach(var pair in SpawnMobDataDictionary)
						{
							// CheckAppear is true only on the tick a mob first appears, so each
							// mob is placed at a gate once.
							if(pair.Value.CheckAppear())
							{
								GameObject gateObject = null;

								// Portal is 1-based. A value of zero or less, or one past the end
								// of the list, falls back to the first gate; for example, Portal 0
								// gives index -1, which selects gate 0.
								int portalIndex = pair.Value.mobData.Portal - 1;
								if(0 <= portalIndex)
								{
									if(portalIndex < MobGateObjectList.Count)
									{
										gateObject = MobGateObjectList[portalIndex];
									}
								}

								if(gateObject == null)
									gateObject = MobGateObjectList[0];

								MobGateData gateData = MobGateDataDictionary[gateObject.name];

								// The object is activated first, then moved to a random summon
								// point of the gate and turned to face the player.
								pair.Value.mob.gameObject.SetActive(true);
								// 몹 위치 리셋
								pair.Value.mob.transform.position = gateData.GetSummonPos();
								// 플레이어를 바라보도록 함
								pair.Value.mob.transform.LookAt(player.transform.position);

								// 네트워크 객체로 초기화함
								pair.Value.mob.InitForNetworkAtRunTime(CONSTANTS.MONSTER_CREATE_RANGE, false);
								pair.Value.mob.SetTypeInfo(CONSTANTS.MONSTER_USE_HP_BAR, AbstractLogic.ApperaType.FallAndFadeIn, ActionIndex.NONE);

								pair.Value.mob.SelectTargetObject(player);

								// 몬스터가 스폰된 효과를 준다
								gateData.Open();
							}
						}
					}
				}
			}

			// Gates are checked on every throttled tick, even after all mobs are gone, so the last
			// gate opened still closes.
			foreach(MobGateData gateData in MobGateDataDictionary.Values)
			{
				gateData.CheckClose();
			}
		}
	}
}
