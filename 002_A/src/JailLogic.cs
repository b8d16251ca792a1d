/*
 * Runs a breakable jail prop on a field map. The jail holds prisoner objects, takes hits, drops
 * rewards and summons group mobs at fixed HP marks, and runs a timed mission when its prop carries
 * one. Awake sets HP through PrepareProp and prunes null prisoners; for a doctor jail it either
 * sets up the doctor prisoner or deactivates the whole object. Start builds the model or hides the
 * prisoners of a closed jail. Hits arrive through BeAttacked, ReceiveDamage or network state and
 * all end in SetHP, which toggles canAttack at the lastBarricadeHP and lastHP marks and runs the
 * destruction visuals at zero. SetInfoFromNetwork can later swap prisoners and the reward prop,
 * and SummonCompleted, RemovePlayerLogic and MissionFinishedBody carry the mission from start to
 * teardown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class JailLogic : AbstractLogic {
	// NPC 포함하는가
	const int FOR_PARTNER = 1;
	const int NORMAL = 0;
	public enum JailType {
		NORMAL = 0,
		FOR_PARTNER = 1,
		FOR_DOCTOR = 2
	}

	// prisoner는 필드 맵 위에만 있는 오브젝트
	// prisoner (abstract character class 를 상속한 객체와 유사)
	public GameObject[] prisonerList;
	// 복원시 자기 자신을 hide 하기 위함
	GameObject[] prisonerListForHide;

	// 감옥의 성벽
	GameObject barricade;

	/// <summary>
	/// Optional attached object set through ResetHandle; SetHP destroys it and clears the reference
	/// when HP reaches zero.
	/// </summary>
	GameObject handle;

	public string resourceName;

	/// <summary>
	/// Selects the reward row. PrepareProp loads it into prop through PropLogic.GetData, and
	/// SetInfoFromNetwork swaps it and reruns PrepareProp.
	/// </summary>
	public int propID;
	GameDB.Props prop;

	public JailType jailType = JailType.NORMAL;

	/// <summary>
	/// These four values are passed unchanged to PropLogic.GetData in PrepareProp.
	/// </summary>
	public int currency;
	public int rareCurrency;

	public int currency2;
	public int rareCurrency2;

	/// <summary>
	/// Resolved on every call to GetBarricade; a null ID, or one whose net ID is zero, means the
	/// jail has no barricade.
	/// </summary>
	public NUID barricadeNetworkID;


	/// <summary>
	/// SetHP sets this to false while HP sits on the summon mark and back to true once HP sits on
	/// the all-mobs-destroyed mark.
	/// </summary>
	public bool canAttack;

	/// <summary>
	/// HP marks relative to MAX_HP, computed only in group mode. Reaching lastBarricadeHP triggers
	/// the summon, and RemovePlayerLogic restores HP to lastHP once every group mob is gone.
	/// </summary>
	int lastHP;
	int lastBarricadeHP;

	/// <summary>
	/// 그룹 몬스터 소환 유무설정
	/// </summary>
	bool isGroupMonster;

	/// <summary>
	/// 소환할 위치
	/// </summary>
	public GameObject summonPosition;

	/// <summary>
	/// Fetched on first need in SummonCompleted and destroyed and nulled in MissionFinishedBody.
	/// RemovePlayerLogic only reports kills while it is non-null.
	/// </summary>
	MissionManager missionManager;
	/// <summary>
	/// Set at the end of Awake from resourceName. IsClosedJail returns this flag, so it stays false
	/// until Awake finishes.
	/// </summary>
	bool isClosedJailMeshMade = false;

	/// <summary>
	/// 사라지는 이펙트. (풀리는 이펙트가 아님. 헷갈리지 말것!)
	/// </summary>
	public string effectMoveNodeName;
	/// <summary>
	/// Unity applies serialized inspector values after the constructor, so these are only defaults
	/// for fields the scene leaves unset.
	/// </summary>
	public JailLogic () {
		resourceName = CONSTANTS.PREFAB_JAILNAME;
		canAttack = CONSTANTS.STAGE_JAIL_CAN_ATTACK != 0;
	}

	public bool isForDoctor {
		get {
			return this.jailType == JailType.FOR_DOCTOR;
		}
	}

	/// <summary>
	/// MAX_HP starts at the default and can only be raised by the prop: with a default of 100 and
	/// prop.HP 80, the max stays 100. In group mode the bonus is added, giving 150 for a bonus of
	/// 50, and both HP marks are measured down from that final max.
	/// </summary>
	private void PrepareProp () {
		health.SetMaxHP (CONSTANTS.STAGE_JAIL_DEFAULT_HP);

		if (PropLogic.GetData (propID, out prop, currency, rareCurrency, currency2, rareCurrency2)) {
			health.SetMaxHP (Mathf.Max(prop.HP, CONSTANTS.STAGE_JAIL_DEFAULT_HP));
		}
			
		// Must run before the group branch, because it derives isGroupMonster from the prop just
		// loaded.
		isCountMade ();

		if (isGroupMonster) {
			// 체력
			health.SetMaxHP (health.GetMaxHP () + CONSTANTS.STAGE_JAIL_BASIC_PLUS_HP);
			// Outside group mode these marks keep their old values, but IsMobSummonHP and
			// IsAllMobsDestroyed also check isGroupMonster, so stale marks never fire.
			lastBarricadeHP = health.MAX_HP - CONSTANTS.STAGE_BARRICADE_DAMANGE_TO_GET_MONSTER;
			lastHP = health.MAX_HP - CONSTANTS.STAGE_JAIL_DAMAGE_TO_GET_MONSTER;
		} 

		// Current HP is refilled to the new max, so each rerun from SetInfoFromNetwork also heals
		// the jail.
		health.SetCurrentHP (health.MAX_HP);
	}

	/// <summary>
	/// Only forwards to PropLogic with this object's name; HP and the group flag are not recomputed
	/// here.
	/// </summary>
	public void SetProp (int propID, int currency, int rareCurrency, int currency2) {
		PropLogic.SetProp (this.name, ref this.prop, propID, currency, rareCurrency, currency2, true);
	}

	protected override void Awake () {
		base.Awake ();

		AppearanceObject appearanceObject = GetComponentOrFail<AppearanceObject> (CONSTANTS.USE_ASSERT);
		appearance.Initialize (resourceName, true);

		// Mesh를 고치기 위해 caching
		appearance.CacheResourceData ();


		// Parameter를 가져옴
		Parameter parameter = GetComponentOrFail<Parameter> (CONSTANTS.USE_ASSERT);

		// Runs before prisoner pruning and before the doctor check, so HP is set even on a jail
		// that the doctor check later deactivates.
		PrepareProp ();

		// 만약 가지고 있지만 현재 없는 몹은 Listから抜く
		if (prisonerList != null) {
			// Rebuilds the array without null or destroyed entries, so later code can index
			// prisonerList[0] without null checks per element.
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject gameObject in prisonerList) {
				if (gameObject != null) {
					list.Add (gameObject);
				}
			}
			prisonerList = list.ToArray ();
		}

		// A doctor is installed only if three checks pass: the map row names a doctor, that doctor
		// row exists, and none of the player's equipped doctors shares its Position.
		if (isForDoctor) {
			Logger.Instance.DE_LOG ("IS FOR PLASMA DOCTOR");
			GameDB.Plasma_Doctor plasmaDoctor = new GameDB.Plasma_Doctor ();
			bool canInstall = true;
			// 현재 맵
			int mapID = stageObject.mapID;
			// 이 맵에 있는 감옥
			// 그 감옥이 담당하는 부활의사
			GameDB.Maps map;
			if (GameDB.Instance.GetData(mapID, out map) && map.Plasma_Doctor_ID != 0) {
				if (GameDB.Instance.GetData(map.Plasma_Doctor_ID, out plasmaDoctor)) {
					// 장착하고 있는 살아 있는 의사
					int[] doctor_ids = Network.Instance.GetMyInfo ().doctor_ids;
					if (doctor_ids != null) {
						foreach (int doctor_id in doctor_ids) {
							GameDB.Plasma_Doctor info;
							// 장착하고 있는 같은 위치의 부활의사가 있으면 이 감옥에 부활의사를 장비하지 않는다
							if (GameDB.Instance.GetData(doctor_id, out info) && info.Position == plasmaDoctor.Position) {
								Logger.Instance.DE_LOG ("DON'T INSTALL - THIS JAIL HAS ALREADY HAVE DOCTOR." + doctor_id);
								canInstall = false;
								break;
							}
						}
					}
				} else {
					canInstall = false;
				}
			} else {
				canInstall = false;
			}

			Logger.Instance.DE_LOG ("CAN INSTALL DOCTOR = " + canInstall);
			if (canInstall == false) {
				// A doctor jail that cannot install is switched off entirely rather than shown
				// empty.
				gameObject.SetActive (false);
			} else if (prisonerList != null && prisonerList.Length > 0 && plasmaDoctor.DoctorDescID != 0) {
				// Only the first prisoner becomes the doctor, and only when the doctor row has a
				// nonzero DoctorDescID.
				GameObject plasmaDoctorGameObject = prisonerList[0];
				NPCLogic logic = plasmaDoctorGameObject.GetComponent<NPCLogic> ();
				logic.SetAsPlasmaDoctor (ref plasmaDoctor);
				if (string.IsNullOrEmpty (effectMoveNodeName) == false) {
					// 있으면 이펙트 무브를 건다
					EffectMove effectMove = plasmaDoctorGameObject.GetComponent<EffectMove>();
					if (effectMove) {
						effectMove.SetTarget (appearance.FindNode (effectMoveNodeName), false, false);
					}
				}
			}
		}

		// The flag is derived by comparing the resource name with the closed-jail prefab name.
		isClosedJailMeshMade = resourceName == CONSTANTS.PREFAB_CLOSED_JAILNAME;
	}

	/// <summary>
	/// 갇혀있는 감옥인가
	/// </summary>
	/// <returns><c>true</c>, if closed jail was ised, <c>false</c> otherwise.</returns>
	public bool IsClosedJail () {
		return isClosedJailMeshMade;
	}

	// 갇혀 있는 감옥이면 Mesh를 만들어야 하므로 미리 감춤
	private void PrepareForClosedJail () {
		if (IsClosedJail ()) {
			if (prisonerList != null) {
				foreach (GameObject gameObject in prisonerList) {
					NPCLogic logic = gameObject.GetComponent<NPCLogic> ();
					if (logic != null) {
						logic.HideInteractorCollider ();
					}
					gameObject.SetActive(false);
				}	
			}
		}
	}

	void Start () {
		// A model is built only for an open jail with a positive MAX_HP; a closed jail goes
		// straight to hiding its prisoners.
		if (health.MAX_HP > 0) {
			if (!IsClosedJail ()) {
				GameObject model = MakeModelWithResource (SceneResources.GetGlobalInstance ().resources [CONSTANTS.STAGE_JAIL_MODEL_RESOURCE_INDEX]);
			}
		}
			
		PrepareForClosedJail ();
	}

	/// <summary>
	/// Stores the first prisoner's EffectMove target node name in effectMoveNodeName, which Awake
	/// and SetupModel use when attaching or retargeting prisoners by name.
	/// </summary>
	public override void MakeCollisionForMesh () {
		if (prisonerList != null) {
			if (prisonerList.Length > 0) {
				GameObject gameObject = prisonerList [0];
				if (gameObject != null) {
					EffectMove effectMove = gameObject.GetComponent<EffectMove> ();
					if (effectMove && effectMove.target != null) {
						effectMoveNodeName = effectMove.target.name;
					}
				}
			}
		}

		base.MakeCollisionForMesh ();
	}

	/// <summary>
	/// Prisoner node names are recorded before appearance.Initialize, so each prisoner can be
	/// retargeted afterwards by name through appearance.FindNode on the rebuilt body.
	/// </summary>
	public override void SetupModel () {
		// 새롭게 바꾸어줄 targetNodeName info
		Dictionary<GameObject, string> newPrisoners = new Dictionary<GameObject, string> ();

		if (prisonerList != null) {
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject prisoner in prisonerList) {
				// Unity's bool conversion drops destroyed prisoners as well as null slots.
				if (prisoner) {
					list.Add (prisoner);
				}
			}
			prisonerList = list.ToArray ();

			foreach (GameObject prisoner in prisonerList) {
				EffectMove effectMove = prisoner.GetComponent<EffectMove> ();
				if (effectMove) {
					// 현재 위치 정보를 기록 할
					if (effectMove.target != null) {
						newPrisoners [prisoner] = effectMove.target.name; 
					} else if (string.IsNullOrEmpty (effectMoveNodeName) == false) {
						newPrisoners[prisoner] = effectMoveNodeName;
					}
				}
			}
		}

		AppearanceObject appearanceObject = GetComponentOrFail<AppearanceObject> (CONSTANTS.USE_ASSERT);
		appearance.Initialize (resourceName, true);

		// 카메라를 감옥에 설치
		JailCameraScene jailCameraScene = GetComponent<JailCameraScene>();
		if (jailCameraScene) {
			// The camera instance is parented to the camera bone with an identity local transform
			// and starts inactive. Default animation names are filled in only where the scene left
			// them empty.
			Transform cameraBone = AppearanceObject.GetNode (ModelManager.BONE_CAMERA, appearance.GetResourceBody().transform);
			if (cameraBone) {
				GameObject cameraPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_JAIL_SCENE_CAMERA, typeof (GameObject), false, null) as GameObject;
				GameObject cameraInstance = Instantiate(cameraPrefab) as GameObject;
				cameraInstance.transform.parent = cameraBone;
				cameraInstance.transform.localPosition = Vector3.zero;
				cameraInstance.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
				cameraInstance.transform.localScale = Vector3.one;
				cameraInstance.SetActive (false);

				jailCameraScene.sceneCamera = cameraInstance;

				if (string.IsNullOrEmpty (jailCameraScene.jailAnimation)) {
					jailCameraScene.jailAnimation = "TOY_8_Jang_seogboelago";
				}

				if (string.IsNullOrEmpty (jailCameraScene.npcAnimation)) {
					jailCameraScene.npcAnimation = "01_lay";
				}

				jailCameraScene.jailAnim = appearance.GetResourceBody ().GetComponentInChildren<Animation> ();
			}
		}

		MovableObject.SetActive (gameObject, true, false);

		// 콜라이더 조정
		// 감옥 콜라이더 위치 조정해줍니다.
		CapsuleCollider capsuleCollider = GetComponent<CapsuleCollider>();
		// The collider is centered on the jail horizontally and its radius halved. The obstacle
		// added below copies the halved radius and is added only if none exists yet.
		capsuleCollider.center = new Vector3(0,capsuleCollider.center.y, 0);
		capsuleCollider.radius *= 0.5f;

		// 갈 수 없게 표시
		if (GetComponent<NavMeshObstacle>() == null) {
			NavMeshObstacle nvmesho = gameObject.AddComponent<NavMeshObstacle>();
			nvmesho.carving = true;
			nvmesho.radius = capsuleCollider.radius;
			nvmesho.height = capsuleCollider.height;
		}

		// Prisoners are reparented under the jail before retargeting; prisoners with no recorded
		// node name keep their current target.
		if (prisonerList != null) {
			foreach (GameObject prisoner in prisonerList) {
				prisoner.transform.parent = this.transform;
				EffectMove prisonerEffectMove = prisoner.GetComponent<EffectMove> ();
				string targetNodeName;
				if (prisonerEffectMove && newPrisoners.TryGetValue (prisoner, out targetNodeName)) {
					prisonerEffectMove.SetTarget (appearance.FindNode(targetNodeName), false, false);
				}
			}
		}
	}

	/// <summary>
	/// Resets the flag, then sets it if any skill ID on the prop resolves to a skill with
	/// summonMobCount above zero. The reset lets a prop swap turn group mode back off.
	/// </summary>
	void isCountMade() {
		isGroupMonster = false;
		if (prop.SkillIDs != null && prop.SkillIDs.Length > 0) {
			foreach (int skillID in prop.SkillIDs) {
				GameDB.Skills skillData;
				if (GameDB.Instance.GetData(skillID, out skillData) && skillData.summonMobCount > 0) {
					isGroupMonster = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Info from network
	/// </summary>
	/// <param name="jailInfo">Jail info.</param>
	public void SetInfoFromNetwork (StageObject.JailInfo jailInfo) {
		// Doctor jails ignore network overrides. The integer type selects one of five cases: 0
		// normal, 1 partner, 2 doctor, 3 explicit prop ID, 4 real player. Any other value only
		// reapplies closed-jail hiding at the end.
		if (isForDoctor) {
			Logger.Instance.LOG_WARNING("THIS JAIL IS FOR DOCTOR. DON'T APPLY >>> NAME : " + name + " " + jailInfo.jailType + " " + jailInfo.jailValue);
			return;
		}

		Logger.Instance.DE_LOG("JAIL TYPE CHANGED >>> NAME : " + name + " " + jailInfo.jailType + " " + jailInfo.jailValue);

		// 죄수가 있는 감옥
		if (jailInfo.jailType == (int)JailType.FOR_PARTNER) {
			if (prisonerList == null || prisonerList.Length == 0) {
				// prisoner를 만들기 위해
				NPCLogic newNPC = MainManager.CreateClientOtherPlayer (null, stageObject.GetNewNetworkID (), this, CONSTANTS.STAGE_JAIL_USE_AI);
			}

			// The created NPC is not kept here; index 0 is read from prisonerList after the
			// creation call.
			NPCLogic logic = prisonerList [0].GetComponent<NPCLogic> ();
			if (logic) {
				// val = model id
				logic.ApplyModelFromStatic (jailInfo.jailValue);
			}

			// 보상을 바꾸기위해
			propID = CONSTANTS.STAGE_JAIL_NPC_LINE_HAVE_ITEM_TO_ALLOW;
			// If GetData finds no row for the new propID, prop keeps this empty instance, so
			// isCountMade sees no skills and group mode turns off.
			prop = new GameDB.Props ();
			PrepareProp ();
		} else if (jailInfo.jailType == (int)JailType.NORMAL) {
			if (prisonerList != null && prisonerList.Length != 0) {
				SetPrisoner (null);
			}

			// 보상을 바꾸기위해
			propID = CONSTANTS.STAGE_JAIL_NORMAL_ITEM;
			prop = new GameDB.Props ();
			PrepareProp ();
		} else if (jailInfo.jailType == (int)JailType.FOR_DOCTOR) {
			string prefabName = string.Empty;

			// A jailValue of 0 means the human doctor. Any other value is appended to the base
			// prefab name, so 7 gives PREFAB_RESOURCEBASENAME followed by "7". A name the database
			// lacks falls back to the human doctor.
			if (jailInfo.jailValue == 0) {
				prefabName = CONSTANTS.PREFAB_HUMAN_DOCTOR;
			} else {
				prefabName = CONSTANTS.PREFAB_RESOURCEBASENAME + jailInfo.jailValue;
			}

			if (GameDB.Instance.HasResource (prefabName) == false) {
				prefabName = CONSTANTS.PREFAB_HUMAN_DOCTOR;
			}

			if (prisonerList == null || prisonerList.Length == 0) {
				// 의사
				MainManager.CreateClientOtherPlayer (prefabName, stageObject.GetNewNetworkID (), this, CONSTANTS.STAGE_JAIL_USE_AI);
			} else {
				NPCLogic logic = prisonerList[0].GetComponent<NPCLogic> ();
				if (logic) {
					logic.SetResourceBodyName (prefabName, true);
				}
			}

			// 보상을 바꾸기위해
			propID = CONSTANTS.STAGE_JAIL_DOCTOR_ITEM;
			prop = new GameDB.Props ();
			PrepareProp ();
		} else if (jailInfo.jailType == (int)JailType.FOR_DOCTOR + 1) {
			if (prisonerList != null && prisonerList.Length != 0) {
				SetPrisoner (null);
			}

			// Case 3 uses jailValue directly as the reward propID.
			propID = jailInfo.jailValue;
			PrepareProp ();
		} else if (jailInfo.jailType == (int)JailType.FOR_DOCTOR + 2) {
			// 식별성을 위해 진짜 플레이어를 소환
			GameObject gameObject = MainManager.CreateOtherPlayer (jailInfo.prisonerInfo, false, false, false, false);
			// SetPrisoner returns early when the jail has no prisoner yet, so here a player is
			// placed only if a prisoner already exists.
			SetPrisoner (gameObject);
		}

		PrepareForClosedJail (); 
	}

	/// <summary>
	/// Gives every prisoner a new body from the prefab and, for NPC prisoners, sets the given
	/// unlock comment ID.
	/// </summary>
	public void UnlockCommentID(string prefab, int unlockCommentID) {
		if (prisonerList != null) {
			foreach (GameObject prisoner in prisonerList) {
				GameObject logic = prisoner.GetComponent<AbstractLogic>().CreatePrefabBodyForCrash (prefab, false, false);
				NPCLogic newNpcLogic = prisoner.GetComponent<NPCLogic> ();
				if (newNpcLogic != null) {
					newNpcLogic.unlockCommentID = unlockCommentID;
				}
			}
		}
	}

	/// <summary>
	/// Permanently hides every current prisoner. The last one's parent, position and rotation
	/// become the placement of the new prisoner, which is also locked. Passing null just clears the
	/// list.
	/// </summary>
	public void SetPrisoner (GameObject newPrisoner) {
		// 죄수가 없으면 바꿀 수 없습니다.
		if (prisonerList == null || prisonerList.Length == 0) {
			Logger.Instance.DE_LOG("THIS JAIL DOES NOT HAVE PRISONER YET >>> " + name);
			return;
		}

		Logger.Instance.DE_LOG("PrisonerList for hide in SetPrisoner >>> " + this.transform.position + " " + prisonerList.Length);

		this.prisonerListForHide = prisonerList;

		Transform transform = null;

		foreach (GameObject gameObject in this.prisonerListForHide) {
			// 연출용 죄수를 전부 숨김
			Logger.Instance.DE_LOG("PrisonerList for hide in SetPrisoner >>> " + gameObject.name);

			gameObject.GetComponent<NPCLogic> ().HidePermanent ();

			transform = gameObject.transform;
		}

		if (newPrisoner != null) {
			prisonerList = new GameObject[]{ newPrisoner };

			newPrisoner.GetComponent<NetworkObject>().GetLogic().Lock (true, null);

			newPrisoner.transform.parent = transform.parent;
			newPrisoner.transform.position = transform.position;
			newPrisoner.transform.rotation = transform.rotation;
		} else {
			prisonerList = null;
		}

		PrepareForClosedJail ();
	}

	/// <summary>
	/// Death handling only waits the shared kill delay.
	/// </summary>
	protected override IEnumerator AfterDeath () {
		yield return new WaitForSeconds (AM.OBJECT_KILL_DELAY);
	}

	public override void SetHP (int hp, bool share = true) {
		// HP is read before and after the base call, so a broadcast goes out only on a real
		// change.
		int prevHP = health.GetHP ();

		base.SetHP (hp, share);

		bool hpChanged = health.GetHP () != prevHP;

		if (Logger.ENABLE_LOG) {
			Logger.Instance.DE_LOG ("<color=green><b>[JailLogic.SetHP]</b></color> " + name + " " + prevHP + " -> " + hp);
		}

		// The order of checks matters: the summon mark wins, then the all-mobs mark, then zero. In
		// group mode, a zero that equals one of the marks therefore skips the destruction visuals.
		if (IsMobSummonHP ()) {
			// 몹 소환 중에는 공격 불가
			canAttack = false;
		} else if (IsAllMobsDestroyed ()) {
			canAttack = true;
		} else if (hp == 0) {
			AbstractSingleton<Sound>.Instance.PlayEffectSound (gameObject, CONSTANTS.SOUND_EXPLOSION, 1f, 0f);

			// 파괴되어야 하는 연출
			if (appearance) {
				// At zero the jail swaps to its broken appearance, drops its handle and runs
				// BeDead.
				appearance.Initialize (CONSTANTS.CASE_30);
			}
			if (handle) {
				GameObject.Destroy (handle);
				handle = null;
			}

			bool needAnimation = BeDead ();
		}

		// Only the host rebroadcasts, and only for local changes. SetNetworkState passes
		// share=false, so applying a remote state is never echoed back.
		if (hpChanged && share) {
			if (Network.Instance.isHost) {
				Network.Instance.SendComponentDamage (comnetwork.classType, NUID.GetNetID (comnetwork.networkID), transform.position, 0, 0, 0, 0, hp, hp);
			}
		}
	}

	public override void SetNetworkState (int state, int hp) {
		Logger.Instance.DE_LOG ("<color=cyan><b>[JailLogic.SetNetworkState]</b></color> " + name + " " + hp + " " + state);

		// Applies the remote HP without rebroadcasting; state is only logged.
		SetHP (hp, false);
	}

	public override void ChangeNetworkState (int state, int hp, int damage) {
		if (!IsDead ()) {
			// Ignored when the jail is dead or the HP is negative. Otherwise the HP is applied
			// through ReceiveDamage, which shares it.
			if (hp >= 0) {
				ReceiveDamage (hp, damage, null, 0, 0f);
			}
		}
	}

	/// <summary>
	/// 데미지 처리
	/// </summary>
	/// <param name="resultHP">Result HP.</param>
	/// <param name="damage">Damage.</param>
	/// <param name="displayFrames">Display frames.</param>
	/// <param name="element">Element.</param>
	/// <param name="elementResistance">Element resistance.</param>
	protected override void ReceiveDamage(int resultHP, int damage, List<float> displayFrames = null, int element = 0, float elementResistance = 0) {
		SetHP (resultHP);
	}

	/// <summary>
	/// Looks the barricade up by network ID on every call instead of caching it.
	/// </summary>
	private Barricade GetBarricade () {
		if (barricadeNetworkID != null) {
			if (NUID.GetNetID (barricadeNetworkID) != 0) {
				NetworkObject networkObject = Network.Instance.FindObject (barricadeNetworkID);
				if (networkObject != null) {
					return networkObject.GetComponent<Barricade> ();
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Uses exact equality. With BeAttacked's fixed damage step, the mark is reached only if its
	/// distance from MAX_HP is a multiple of that step.
	/// </summary>
	private bool IsMobSummonHP () {
		return isGroupMonster && health.GetHP () == lastBarricadeHP;
	}

	private bool IsAllMobsDestroyed () {
		return isGroupMonster && health.GetHP () == lastHP;
	}

	public override void BeAttacked (AbstractLogic attacker, ActionIndex attackAction, ref SFullSkillData fullSkillData, HitType hit) {
		// 공격 불가능할때 리턴
		if (!CanBeAttacked ()) {
			return;
		}

		// Each hit deals a fixed amount regardless of skill data, clamped so HP never goes below
		// zero.
		SetHP (Mathf.Max (health.GetHP () - CONSTANTS.STAGE_JAIL_DEFAULT_NORMAL_ATTACK_DAMAGE, 0), CONSTANTS.CONNECT);

		if (IsMobSummonHP ()) {
			// At the summon mark: drop the prop rewards, open the barricade, free the attacker's
			// own capture and announce the prop's mission.
			PropLogic.CreateProps(this, attacker, prop);

			// barricade 파괴
			Barricade barricade = GetBarricade ();
			if (barricade != null) {
				// 공격자가 바리케이드 밖에 있으면 바리케이드 안쪽으로 옮김
				float attackerDistance = Vector3.Distance (attacker.transform.position, transform.position);
				float barricadeDistance = Vector3.Distance (barricade.transform.position, transform.position);
				if (attackerDistance > barricadeDistance) {
					Vector3 direction = attacker.transform.position - transform.position;
					direction.Normalize ();
					float margin = CONSTANTS.STAGE_JAIL_BARRICADE_DEFAULT_MARGIN;
					NavMeshObstacle obstacle = barricade.GetComponent<NavMeshObstacle> ();
					if (obstacle != null) {
						margin = obstacle.radius + CONSTANTS.STAGE_JAIL_BARRICADE_MARGIN;
					}
					// The attacker is pulled along its direction from the jail to just inside the
					// barricade. With the barricade 10 away, a margin of 2 and the attacker at 15,
					// the attacker lands 8 from the jail.
					attacker.transform.position = direction * (barricadeDistance - margin) + transform.position;
					Logger.Instance.LOG_ERROR ("MOVE ATTACKER INTO BARRICADE >>> " + (barricadeDistance - margin));
				}
				barricade.ChangeToDestroyMobs();
			}

			// 공격자에게 죄수 반환
			if (attacker.GetCastleObject () == this) {
				attacker.TryEscapeFieldJailEnemy (true);
			}

			if (prop.MissionID != 0) {
				GameDB.Maps_Mission mapMission;
				if (GameDB.Instance.GetData(prop.MissionID, out mapMission)) {
					inGameUIControl.ShowMissionNotice (CONSTANTS.STAGE_JAIL_MISSION_NOTICE_TIME, GameDB.Instance.GetText(mapMission.missionNameID));
					AbstractSingleton<Sound>.Instance.PlayBGM (CONSTANTS.SOUND_BGM_MISSION, 99999, true, true, true);
				}
			}
		} else if (!isGroupMonster) {
			// Without group mode, rewards drop once, when HP lands exactly on MAX_HP minus the
			// jail-damage constant.
			if (health.GetHP () == health.MAX_HP - CONSTANTS.STAGE_JAIL_DAMAGE_TO_GET_MONSTER) {
				if (Logger.ENABLE_LOG) {
					Logger.Instance.DE_LOG ("get monster from jail stage " + name);
				}
				PropLogic.CreateProps (this, attacker, prop);
			}
		}

		// Destruction runs after the threshold checks, so a final hit can both hit a mark and
		// destroy the jail.
		if (health.GetHP () == 0) {
			Destroyed (attacker);
		}

		SwingEffect(true, CONSTANTS.STAGE_JAIL_DEFAULT_ATTACK_TEST, CONSTANTS.STAGE_JAIL_DEFAULT_ATTACK_TEST, CONSTANTS.STAGE_JAIL_KIND_OF_OBJECT, null, false);
	}

	/// <summary>
	/// Destroyed
	/// </summary>
	/// <param name="attacker"></param>
	private void Destroyed(AbstractLogic attacker) {
		if (propID != 0) {
			bool created = PropLogic.CreatePropsOnDestroy (this, attacker, prop, null, false);
		}

		if (prisonerList != null) {
			foreach (GameObject prisoner in prisonerList) {
				if (prisoner != null) {
					// 완전히 플레이어를 사라지게 함.
					prisoner.SetActive (false);

					EffectMove effectMove = prisoner.GetComponent<EffectMove> ();
					if (effectMove) {
						GameObject.Destroy (effectMove);
					}

					// stage에 있는 bark을 치워버림
					AbstractLogic abstractLogic = prisoner.GetComponent<NetworkObject>().GetLogic ();
					abstractLogic.HideLastSpeechBubble();
					
					abstractLogic.Lock (true, attacker.gameObject);
				}
			}
		}

		Barricade barricade = GetBarricade ();
		if (barricade != null) {
			barricade.SetHP (0, true);
		}
	}

	/// <summary>
	/// Instant kill that skips the HP marks: SetHP(0) runs the zero-HP visuals, then Destroyed
	/// handles prisoners and the barricade.
	/// </summary>
	public void ReceiveAttack (AbstractLogic attacker) {
		if (!CanBeAttacked ()) {
			return;
		}

		SetHP (0);
		Destroyed (attacker);
	}

	/// <summary>
	/// Adds two non-main missions: the prop's own mission and a kill-all mission whose target is
	/// the current group mob count. MissionValueChanged is called once directly to fill the UI
	/// before StartMission.
	/// </summary>
	protected override void SummonCompleted () {	
		// 필드 몹을 밖으로 꺼낸 뒤에 호출되야 하므로
		if (prop.MissionID != 0) {
			GameDB.Maps_Mission mapMission;
			if (GameDB.Instance.GetData(prop.MissionID, out mapMission)) {
				if (missionManager == null) {
					missionManager = GetComponentOrFail<MissionManager>(CONSTANTS.USE_ASSERT);
				}
				mapMission.isMain = false;
				MissionManager.MissionResult missionResult = new MissionManager.MissionResult (mapMission);
				missionResult.Init (missionManager, 0, 0);
				missionManager.AddMission (missionResult);
				inGameUIControl.SetMissionDescriptionVisibility (true);
				MissionValueChanged (missionResult);

				MissionManager.MissionResult missionKillAllMonsterResult = new MissionManager.MissionResult(
					new GameDB.Maps_Mission () {
						missionType = CompleteType.TOWN_NPC_FILED_MONSTER_KILL_ALL,
						isMain = false
					});
				missionKillAllMonsterResult.Init (missionManager, groupLogics.Count, 0);
				missionManager.AddMission (missionKillAllMonsterResult);

				missionManager.CHECK_MISSION_PERIOD = CONSTANTS.STAGE_JAIL_MISSION_PERIOD;
				missionManager.StartMission ();
			}
		}
	}

	/// <summary>
	/// This jail never accepts target effects.
	/// </summary>
	public override int CanGiveTargetEffect(NetworkObject target, int targetEffect) {
		return CONSTANTS.DISABLED;
	}

	public override void MakeCollisionForHideAndSeek () {
		Logger.Instance.DE_LOG ("<b>[JailLogic.MakeCollisionForHideAndSeek] name = " + name);
		
		// A missing health component is sent as 0 HP.
		int hp = health != null ? health.GetHP () : 0;
		// In client-only play the state is applied locally without sharing; otherwise the current
		// HP is sent to the network.
		if (MainManager.Instance.clientOnly) {
			OnBecameVisible ();
			SetNetworkState (CONSTANTS.OK, hp);
		} else {
			Network.Instance.SendComponentIn (comnetwork.classType, NUID.GetNetID (comnetwork.networkID), gameObject, hp, comnetwork.classID, hp);
		}
	}

	public override void RemovePlayerLogic (NUID mobNetworkID) {
		base.RemovePlayerLogic (mobNetworkID);

		if (missionManager != null) {
			// Reports the remaining group mob count to the kill-all mission.
			missionManager.UpdateMission (CompleteType.TOWN_NPC_FILED_MONSTER_KILL_ALL, groupLogics.Count);
		}

		if (groupLogics == null || groupLogics.Count == 0) {
			if (Logger.ENABLE_LOG) {
				Logger.Instance.DE_LOG ("ALL GROUP MOBS DESTROYED >>> " + name + " " + health.GetHP ());
			}

			// Once no mobs remain, HP is restored to lastHP only if there is no mission or it is
			// cleared. That lands on the all-mobs mark, so SetHP turns canAttack back on in group
			// mode.
			if (missionManager == null || missionManager.isCleared) {
				SetHP (lastHP, true);
			} else {
				Logger.Instance.DE_LOG ("MISSION IS NOT CLEARED YET >>> " + name);
			}
		}
	}

	protected override Vector3 GetResurrectionPosition () {
		if (summonPosition != null) {
			return summonPosition.transform.position;
		}

		return base.GetResurrectionPosition ();
	}

	/// <summary>
	/// For jail-use missions the score is treated as seconds. A score of 150 passes 150/60 = 2 to
	/// the first field and 150%60/10 = 3 after the colon, giving minutes and the tens digit of the
	/// seconds.
	/// </summary>
	private void MissionValueChanged (System.Object o) {
		MissionManager.MissionResult missionResult = (MissionManager.MissionResult)o;

		CompleteType type = missionResult.missionData.missionType;
		if (type == CompleteType.TOWN_JAIL_USE) {
			int totalTime = missionResult.GetCurrentScore();

			if (totalTime != 0) {
				inGameUIControl.SetMissionDescription (
					string.Format (CONSTANTS.STAGE_JAIL_MISSION_TIME_FORMAT, totalTime / 60),
					string.Format (CONSTANTS.STAGE_JAIL_MISSION_TIME_FORMAT, totalTime / 60) +
					":" + 
					string.Format (CONSTANTS.STAGE_JAIL_MISSION_TIME_FORMAT, totalTime % 60 / 10));
			}
		}
	}

	private void MissionFinished (System.Object o) {
		// A win runs the body directly; a loss is handed to the stage object instead.
		bool win = (bool)o;
		if (win) {
			MissionFinishedBody (win);
		} else {
			stageObject.NotifyMissionFinish (false, MissionManager.FinishReason.NONE, this);
		}
	}

	public void MissionFinishedBody (bool win) {
		inGameUIControl.SetMissionDescriptionVisibility (false);
		// 게임 맵이 가진 BGM을 다시 재생하기
		stageObject.PlayBGM ();

		Logger.Instance.DE_LOG ("win " + name + " " + win);
		if (prisonerList != null) {
			foreach (GameObject prisoner in prisonerList) {
				ActionObject actionObject = prisoner.GetComponent<ActionObject> ();
				if (actionObject) {
					// Each prisoner with an ActionObject plays the push animation on a win or the
					// remove animation on a loss.
					actionObject.DoAction ((ActionIndex)(win ? CONSTANTS.STAGE_JAIL_GOAL_PUSH_ANIM_INDEX : CONSTANTS.STAGE_JAIL_GOAL_REMOVE_ANIM_INDEX), false, false, 0f, false, 0f, null, 0f, 0f, 0, null, 0f);
				}
			}
		}

		Animation rootAnim = appearance.GetResourceBody ().GetComponentInChildren<Animation> ();
		if (!win) {
			if (rootAnim != null) {
				AnimationState animationState = rootAnim [CONSTANTS.STAGE_JAIL_FAILED_IDLE];
				if (animationState != null) {
					// On loss the failed idle animation is forced to animate off-screen and is
					// held clamped at a fixed time.
					rootAnim.cullingType = AnimationCullingType.AlwaysAnimate;
					animationState.wrapMode = WrapMode.ClampForever;
					animationState.time = CONSTANTS.STAGE_JAIL_ANIM_SET_TIME;
					rootAnim.Play (CONSTANTS.STAGE_JAIL_FAILED_IDLE);
				}
			}

			canAttack = false;
			// Zeroing HP without sharing runs the local destruction visuals only; canAttack is
			// cleared first.
			SetHP (0, false);

			GameObject failPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_JAIL_FAILED, typeof (GameObject), false, null) as GameObject;
			GameObject dustPrefab = ActionObject.ShowPrefabEffectBody (gameObject, failPrefab, true, Vector3.zero, CONSTANTS.STAGE_JAIL_FAILED_DELETE_TIME, true, CONSTANTS.STAGE_JAIL_XOR_SELF_FOLLOWING, 0f, null);
			failPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_JAIL_FAILED_IDLE, typeof (GameObject), false, null) as GameObject;
			GameObject idlePrefab = ActionObject.ShowPrefabEffectBody (gameObject, failPrefab, true, Vector3.zero, CONSTANTS.STAGE_JAIL_FAILED_IDLE_DELETE_TIME, true, CONSTANTS.STAGE_JAIL_XOR_SELF_FOLLOWING, 0f, null);

			SetRotationAnimation (CONSTANTS.STAGE_JAIL_ROTATION_TAG, CONSTANTS.STAGE_JAIL_ROTATION_DELTIME);

			AbstractSingleton<Sound>.Instance.PlayEffectSound (null, CONSTANTS.SOUND_JAIL_FAILED, 1, CONSTANTS.SOUND_EFFECT_SOURCE_ID);

			if (prisonerList != null) {
				foreach (GameObject prisoner in prisonerList) {
					AbstractLogic logic = prisoner.GetComponent<AbstractLogic>();
					if (logic) {
						logic.BeDead ();
					}
				}
			}

			// On loss the prisoners are killed and the list is dropped, so later prisoner loops do
			// nothing.
			prisonerList = null;
		}

		// The mission component is destroyed in both outcomes. The null reference stops
		// RemovePlayerLogic's mission updates and lets its HP restore go ahead.
		GameObject.Destroy (missionManager);
		missionManager = null;
	}

	public bool CheckHaveHandle()
	{
		return this.handle != null;
	}

	/// <summary>
	/// Destroys any previous handle, then adopts the new one and snaps it to the jail's position
	/// and rotation under the jail's transform. Passing null simply clears the handle.
	/// </summary>
	public void ResetHandle(GameObject handle)
	{
		if (this.handle != null)
		{
			GameObject.Destroy(this.handle);
		}

		this.handle = handle;

		if (handle != null)
		{
			handle.transform.parent = this.transform;
			Vector3 pos = this.transform.position;
			handle.transform.position = pos;
			handle.transform.rotation = this.transform.rotation;
		}

	}
	protected override void Update ()
	{
		base.Update ();
		// Runs after the base update on every frame.
		PrepareJailAnimation();
	}
}
