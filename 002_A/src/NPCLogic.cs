/*
 * Runs an NPC that the player frees from a jail, and the loot it hands over. LoadNPCData or
 * LoadDoctorData turn it into a partner or doctor. Otherwise it stays a gift NPC, whose rewards
 * come in through SetExpGold and AddItem and which PrepareGift turns into hidden props.
 * Lock(false) frees the NPC. It then follows its owner or hands over the gifts at once, saves the
 * unlock for the local player and plays HAPPY. EventHappyAnimationFinished then runs a schedule of
 * methods called by name through Invoke. The isSetGiftOnly flag makes sure rewards are handed out
 * at most once.
 */
using UnityEngine;
using System.Collections;

public class NPCLogic : AbstractLogic
{
	private const float HAPPYTIME = 0.50f;
	/// <summary>
	/// Name of the outer AI state group built in SetFollowGroup and SetDgViewTypeFreePet; the
	/// string is the same as FUNC_GO_START_POINT.
	/// </summary>
	private const string FUNC_WALK = "GoToStartPoint";
	
	public string resourceName;
	
	/// <summary>
	/// Filled by BrandishModel when resourceName is not empty; GetOncePerAnimatingTimeRatio reads
	/// its runSpeed.
	/// </summary>
	private GameDB.SCharacterResourceData resourceData;
	private InventoryBox inventoryBox;
	/// <summary>
	/// Taken in Awake before anything moves the NPC; Lock(true) puts the NPC back here.
	/// </summary>
	public Vector3 initPos = Vector3.zero;
	
	/// <summary>
	/// Set by SetDgViewTypeFreePet; it picks the value sent in SendKillNetworkMessage and whether
	/// that method also locks locally.
	/// </summary>
	public bool isFreePet = false;
	/// <summary>
	/// npcID and doctorID become non-zero through LoadNPCData and LoadDoctorData; when both stay 0
	/// the NPC counts as a gift NPC (HasGift), and Lock uses them to choose which unlock to save.
	/// </summary>
	private int npcID = 0;
	private int doctorID = 0;
	/// <summary>
	/// Text id for the speech bubble; 0 means no bubble. When left at 0, Awake sets 2 on a tutorial
	/// stage and 1 otherwise, and the loaders overwrite it.
	/// </summary>
	public int unlockCommentID = 0;
	/// <summary>
	/// When true, unlocking passes the NPC to the owner's SetNpcFree and the end of the happy
	/// animation switches to the follow group; InitPartnerLogicAfterGain sets it back to false.
	/// </summary>
	public bool followAfterUnlock = false;
	
	/// <summary>
	/// itemList, gainExp and gainGold hold the rewards; PrepareGift and EventHappyAnimationFinished
	/// read them.
	/// </summary>
	private System.Collections.Generic.List<CommonItem> itemList;
	private int gainExp;
	private int gainGold;
	
	/// <summary>
	/// Props made by PrepareGift, kept inactive until GiveGift or GiveGiftImmediately hands them
	/// out.
	/// </summary>
	private System.Collections.Generic.List<PropLogic> giftList;
	/// <summary>
	/// Set when BrandishModel runs on an inactive object, so that OnEnable applies the active state
	/// later with the stored lobby flag.
	/// </summary>
	private bool pendingApplyActive = false;
	private bool pendingLobbyOnly = false;
	private JailLogic jailLogicComponent;
	
	/// <summary>
	/// Time of the last attack check in Update; a new check waits until attackCoolTime has passed
	/// since then.
	/// </summary>
	private float chaseStart;
	/// <summary>
	/// Set in Lock(true) to whether the action object maps ATTACK; Update attacks only when this is
	/// true.
	/// </summary>
	private bool assessmentFinished = false;
	private bool gaveGift = false;
	
	/// <summary>
	/// Built by SetFollowGroup, but it becomes the AI machine only in EventHappyAnimationFinished.
	/// </summary>
	private AIStateGroup dragIdleFollowGroup;
	
	/// <summary>
	/// Set once the gifts or rewards have been handed out; every gift path checks it first.
	/// </summary>
	private bool isSetGiftOnly = false;
	/// <summary>
	/// The first check waits 1.7 s, and each attack attempt lowers the wait to 1.0 s.
	/// </summary>
	private float attackCoolTime = 1.7f;
	
	public NPCLogic()
	{
	}
	
	public void SetExpGold(int expReward, int goldReward)
	{
		Logger.Instance.DE_LOG("expReward = " + this.name + " " + expReward + " " + goldReward);
		// Overwrites the earlier values; rewards do not add up across calls.
		this.gainExp = expReward;
		this.gainGold = goldReward;
	}
	
	public void AddItem(CommonItem newItem)
	{
		Logger.Instance.DE_LOG("itemId = " + this.name + " " + newItem.itemid);
		// The list is created on the first item, so null means no item was added.
		if(this.itemList == null)
		{
			itemList = new System.Collections.Generic.List<CommonItem>();
		}
		itemList.Add(newItem);
	}
	
	/// <summary>
	/// Creates a prop at the NPC's position with a new network id, loads it with the reward and
	/// queues it in giftList. Unlike the overload below, it leaves the prop inactive and does not
	/// set it up for the network yet.
	/// </summary>
	private void SpawnPropLogic(ref GameDB.Props propData, int exp, int gold, CommonItem newItem)
	{
		var ob = MainManager.CreateObject(ref propData, this.stageObject.GetNewNetworkID(), true);
		ob.transform.position = this.transform.position;
		var logic = ob.GetComponent<PropLogic>();
		logic.SetExpGold(exp, gold, 0, 0, false);
		logic.AddItem(newItem);
		logic.SetIsFreePropOrPet(false);
		ob.SetActive(false);
		
		if(this.giftList == null)
		{
			this.giftList = new System.Collections.Generic.List<PropLogic>();
		}
		
		this.giftList.Add(logic);
	}
	
	/// <summary>
	/// Partner and doctor NPCs leave at once. Each item becomes its own prop, chosen by the item's
	/// grade, and the exp and gold ride on the first item only. Example: exp 10 with items of grade
	/// 1 and 3 gives prop 2 carrying 10 exp and prop 4 carrying none.
	/// </summary>
	public void PrepareGift()
	{
		if(this.HasGift() == false) return;
		
		GameDB.Props defaultPropData;
		// Props are built only when prop row 1 exists; the comment bubble is still made when it
		// doesn't.
		if(AbstractSingleton<GameDB>.Instance.GetData(1, out defaultPropData))
		{
			bool hasReward = gainExp > 0 || gainGold > 0;
			if(this.itemList != null)
			{
				foreach(CommonItem newItem in this.itemList)
				{
					int exp = 0;
					int gold = 0;
					if(hasReward)
					{
						exp = gainExp;
						gold = gainGold;
						// Cleared on the first item before its row is looked up, so later items
						// carry no exp or gold.
						hasReward = false;
					}
					
					GameDB.Items itemData;
					if(AbstractSingleton<GameDB>.Instance.GetData(newItem.itemid, out itemData, true))
					{
						int propID = 0;
						// Grade 1 or lower gives prop 2, grade 2 gives 3, grade 3 gives 4, and any
						// higher grade gives 5.
						if(itemData.I_Grade <= 1)
						{
							propID = 2;
						}
						else if(itemData.I_Grade == 2)
						{
							propID = 3;
						}
						else if(itemData.I_Grade == 3)
						{
							propID = 4;
						}
						else
						{
							propID = 5;
						}
						
						GameDB.Props propData;
						bool found = AbstractSingleton<GameDB>.Instance.GetData(propID, out propData);
						SpawnPropLogic(ref propData, exp, gold, newItem);
					}
				}
			}
			
			// Still true only when no item took the reward, which means itemList was null or
			// empty; a lone exp and gold prop then uses row 1.
			if(hasReward)
			{
				SpawnPropLogic(ref defaultPropData, gainExp, gainGold, null);
			}
		}
		FindAndCreateCommentBubble();
	}
	
	public bool HasGift()
	{
		// True unless LoadNPCData or LoadDoctorData has set an id.
		return npcID == 0 && doctorID == 0;
	}
	
	protected override void Awake()
	{
		base.Awake();
		initPos = this.transform.position;
		if(unlockCommentID == 0)
		{
			var currentStage = AbstractSingleton<MainManager>.Instance.stageObject;
			if(currentStage != null && currentStage.IsTutorialStage())
			{
				unlockCommentID = 2;
			}
			else
			{
				unlockCommentID = 1;
			}
		}
		// Builds the model from the inspector's resourceName first; LoadNPCData and LoadDoctorData
		// can replace it later.
		BrandishModel(resourceName, false);
		// AddComponentPaired reuses an existing component and recaches the logic's references
		// after each add.
		this.AddComponentPaired<Parameter>(false);
		inventoryBox = this.AddComponentPaired<InventoryBox>(false);
		this.AddComponentPaired<MovableObject>(false);
		this.AddComponentPaired<ActionObject>(false);
		// Puts the NPC on layer 10 and turns off collisions between objects on that layer, so NPCs
		// on it pass through one another.
		gameObject.layer = 10;
		Physics.IgnoreLayerCollision(10, 10);
		this.appearanceObject.RefreshAppearance();
	}
	
	public override void RefreshModel()
	{
		BrandishModel(resourceName, false);
	}
	
	public void LoadNPCData(int npcID)
	{
		GameDB.PC_Status data;
		// An unknown id is logged and leaves the NPC as it was, so it still counts as a gift NPC.
		if(AbstractSingleton<GameDB>.Instance.GetData(npcID, out data, true) == false)
		{
			Logger.Instance.LOG_ERROR("ERROR: NPC is wrong id:" + npcID);
			return;
		}
		this.npcID = npcID;
		// Swaps the model to the row's Resource, then builds the follow group and the bubble.
		BrandishModel(data.Resource, false);
		InitPartnerLogicAfterGain();
		unlockCommentID = data.PartnerDescID;
		Logger.Instance.DE_LOG("hahaha " + this.npcID + " " + this.name);
	}
	
	/// <summary>
	/// The doctor's model comes through resourceName and RefreshModel, and the doctor is shrunk to
	/// 0.8 of its size.
	/// </summary>
	public void LoadDoctorData(ref GameDB.Plasma_Doctor data)
	{
		doctorID = data.ID;
		InitPartnerLogicAfterGain();
		unlockCommentID = data.DoctorDescID;
		resourceName = data.Resource;
		RefreshModel();
		transform.localScale = Vector3.one * 0.8f;
		Logger.Instance.DE_LOG("doctorID" + doctorID + " " + this.name);
	}
	
	public void InitPartnerLogicAfterGain()
	{
		followAfterUnlock = false;
		// SetFollowGroup builds nothing on a client that is neither host nor client-only.
		SetFollowGroup();
		FindAndCreateCommentBubble();
	}
	
	private void FindAndCreateCommentBubble ()
	{
		// Made only once and only with a non-zero text id; the bubble is created and then hidden
		// at once through HideLastSpeechBubble.
		if(this.titleMessageInGame == null)
		{
			if(unlockCommentID != 0)
			{
				titleMessageInGame = ShowSpeechBubble(
					string.Format(AbstractSingleton<GameDB>.Instance.GetText(unlockCommentID))
					, false
					, false
					);
				HideLastSpeechBubble();
			}
		}
	}
	
	public void BrandishModel(string modelName, bool enableLobbyOnly = false)
	{
		// The name is stored even when empty, but resourceData is looked up only for a non-empty
		// name.
		this.resourceName = modelName;
		if(string.IsNullOrEmpty(resourceName) == false)
		{
			bool result = AbstractSingleton<GameDB>.Instance.GetData(resourceName, out resourceData);
		}
		if(this.appearanceObject == null)
		{
			var temp = this.AddComponentPaired<AppearanceObject>(false);
		}
		this.appearanceObject.ChangeAppearanceByEquipInfo(resourceName, enableLobbyOnly);
		
		if(this.movableObject != null)
		{
			this.movableObject.OnAppearanceChanged();
		}
		// ApplyActive runs only while the object is active in the hierarchy; otherwise OnEnable
		// does it later.
		if(gameObject.activeInHierarchy == true)
		{
			MovableObject.ApplyActive(gameObject, enableLobbyOnly, false);
		}
		else
		{
			pendingApplyActive = true;
			pendingLobbyOnly = enableLobbyOnly;
		}
		
		this.appearanceObject.RefreshAppearance();
	}
	
	public void EventItemChanged(object itemPart)
	{
		ItemPart currentItemPart = (ItemPart)(int)itemPart;
	}
	
	public JailLogic GetReferenceJailLogic()
	{
		return jailLogicComponent;
	}
	
	private void Start()
	{
		UpdateJailLogicReference();
	}
	
	/// <summary>
	/// Searches only while nothing is cached, starting at the direct parent, so a JailLogic on the
	/// NPC's own object is not found. It stops at the nearest ancestor that has one and logs a
	/// warning when there is none.
	/// </summary>
	public void UpdateJailLogicReference()
	{
		if(jailLogicComponent == null)
		{
			Transform temp = this.transform.parent;
			while(temp != null)
			{
				jailLogicComponent = temp.GetComponent<JailLogic>();
				if(jailLogicComponent != null) break;
				temp = temp.parent;
				
			}
			if(jailLogicComponent == null)
			{
				Logger.Instance.DE_LOG("WARNING:Did you add jailLogic? doctor->" + this.name);
			}
		}
	}
	
	private void OnEnable()
	{
		// The flag is cleared first, so a deferred ApplyActive runs once per BrandishModel call.
		if(pendingApplyActive == true)
		{
			pendingApplyActive = false;
			
			MovableObject.ApplyActive(this.gameObject, pendingLobbyOnly, false);
			Logger.Instance.DE_LOG("Some problem unlocking inactive state of gameobject " + this.name);
		}
	}
	
	/// <summary>
	/// Acts only in CHASE after Lock(true) found an ATTACK action. Each time the cooldown has
	/// passed, it attacks and faces the local player when they are closer than 3 units, and
	/// otherwise attacks only if idle. Example: chaseStart 0, time 2.0, player 2.5 away: it
	/// attacks, chaseStart becomes 2.0 and the next check comes after 3.0.
	/// </summary>
	protected override void Update ()
	{
		base.Update();
		
		if (GetState () == LogicState.CHASE)
		{
			if (assessmentFinished) 
			{
				const float DETECT_RANGE = 3.0f;
				
				float currentTime = MainManager.Instance.GetTime();
				if (currentTime - chaseStart > attackCoolTime) 
				{
					chaseStart = currentTime;
					Vector3 dir = this.stageObject.GetMyPlayer().transform.position - this.transform.position;
					float dirDelta = dir.magnitude;
					if (dirDelta < DETECT_RANGE) 
					{
						this.actionObject.SetAction (ActionIndex.ATTACK, true, true, 0.1f, false, 1.0f, null, 1.0f, 0.8f, 0, null, 1.0f);
						this.transform.forward = dir;
						attackCoolTime = 1.0f;
					}
					else if (this.actionObject.GetCurrentActionIndex () == ActionIndex.IDLE)
					{
						attackCoolTime = 1.0f;
						ActionObject.SetActionResult result =  this.actionObject.SetAction (ActionIndex.ATTACK, true, true, 0.1f, false, 1.0f, null, 1.0f, 0.8f, 0, null, 1.0f);
					}		
				}			
			}				
		}		
	}

	private void Explosion ()
	{
	}
	
	public void TreasureGuardingEx()
	{
		EffectAction ();
		if (movableObject) 
		{
			ActionObject.SetActionResult result = this.actionObject.SetAction (ActionIndex.WINK01, true, true, 0.1f, false, 1.0f, null, 1.0f, 0.8f, 0, null, 1.0f);
		}
	}
	
	private void SetFollowGroup()
	{
		// Only the host or a client-only game builds AI here.
		if (AbstractSingleton<MainManager>.Instance.clientOnly == false && Network.Instance.isHost == false)
			return;
		
		// The FolowStopFolow group looks at LookAt and idles; a distance transition at 5.0 moves
		// it to CelebrateFollow, and a 4 s timer restarts it. CelebrateFollow chases to within 1.2
		// and returns through a distance transition at 1.2, and a 7 s timer restarts it.
		dragIdleFollowGroup = new AIStateGroup (this, FUNC_WALK);
		AIStateGroup follwStopFollow = new AIStateGroup (this, "FolowStopFolow");
		AIStateGroup celebrateFollow = new AIStateGroup (this, "CelebrateFollow");
		
		follwStopFollow.AddCommand (new AIStateCommandLookAt (this, "LookAt", AIStateCommandLookAt.LookAtMode.TARGET));
		dragIdleFollowGroup.AddState (follwStopFollow);
		
		var transitionIdleFollow = new AIStateTransitionDistance ("LookAt", 5.0f, false, 0.0f);
		transitionIdleFollow.SetGotoState (celebrateFollow, false, 0);
		follwStopFollow.AddTransition (transitionIdleFollow);
					
		var followReturnIdle = new AIStateTransitionDistance ("LookAt", 1.2f, false, 0.0f);
		followReturnIdle.SetGotoState (follwStopFollow, false, 0); 
		celebrateFollow.AddTransition (followReturnIdle);
		
		var transitionTime = new AIStateTransitionTime (7.0f);
		transitionTime.SetGotoState (celebrateFollow, false, 0); 
		celebrateFollow.AddTransition (transitionTime);
		
		var followIdle = new AIStateTransitionTime (4.0f);
		followIdle.SetGotoState (follwStopFollow, false, 0); 
		follwStopFollow.AddTransition (followIdle); 
		
		var idle_search = new AIStateIdle (this, "Idle", false, ActionIndex.IDLE, true);  	
		follwStopFollow.AddState (idle_search);
		
		var chaseTarget = new AIStateChaseTarget (this, "Chase", "LookAt", 1.2f, false, AIStateChaseTarget.ChaseType.NORMAL);		
		celebrateFollow.AddState (chaseTarget);
	}
	
	/// <summary>
	/// With a chase target in CHASE, it shows a non-looping ring at the target's top child; with no
	/// target in IDLE, it winks instead.
	/// </summary>
	public override void EffectAction ()
	{
		var playerUnitLogic = (AbstractLogic)GetMindObject (FUNC_CHASE);
		if (playerUnitLogic != null) 
		{
			if (IsState (LogicState.CHASE))
			{
				if (this.unitGui) 
				{
					this.unitGui.MakeTargetEffect (playerUnitLogic.GetTopChildTransform ().position, false);
				}
			}
		}
		else if (IsState (LogicState.IDLE) == true)
		{
			if (movableObject != null) 
			{
				ActionObject.SetActionResult AOResult = actionObject.SetAction (
					ActionIndex.WINK01, 
					true, 
					true,
					0.1f,
					false,
					1.0f,
					null,
					1.0f,
					1.0f,
					0,
					null,
					1.0f
				);
			}
		}
	}
	
	/// <summary>
	/// Marks the NPC as a free pet. On the host or a client-only game, it targets the local player
	/// and installs a looser follow machine right away: chase at 8.0, return at 3.0, chase distance
	/// 3.0 and a 6 s timer.
	/// </summary>
	public void SetDgViewTypeFreePet ()
	{
		isFreePet = true;
		if (AbstractSingleton<MainManager>.Instance.clientOnly == false && Network.Instance.isHost == false)
			return;
			
		bool result = SetMindObject ("LookAt", AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().GetMyPlayer ());
		
		AIStateGroup magnetNotCarriedGroup = new AIStateGroup (this, FUNC_WALK);
		AIStateGroup followGroup = new AIStateGroup (this, "FolowStopFolow");
		AIStateGroup celebrateFollow = new AIStateGroup (this, "CelebrateFollow");
		
		magnetNotCarriedGroup.AddState(followGroup);
		
		var transitionIdleFollow = new AIStateTransitionDistance ("LookAt", 8.0f, false, 0.0f);
		transitionIdleFollow.SetGotoState (celebrateFollow, false, 0);
		followGroup.AddTransition(transitionIdleFollow);
		
		var followReturnIdle = new AIStateTransitionDistance ("LookAt", 3.0f, false, 0.0f);
		followReturnIdle.SetGotoState (followGroup, false, 0); 
		celebrateFollow.AddTransition (followReturnIdle);
		
		var transitionTime = new AIStateTransitionTime (6.0f);
		transitionTime.SetGotoState (celebrateFollow, false, 0); 
		celebrateFollow.AddTransition (transitionTime);
		
		var idle_search = new AIStateIdle (this, "Idle", false, ActionIndex.IDLE, true);
		followGroup.AddState(idle_search);
		
		var chaseTarget = new AIStateChaseTarget (this, "Chase", "LookAt", 3.0f, false, AIStateChaseTarget.ChaseType.NORMAL);		
		celebrateFollow.AddState(chaseTarget);

		SetAIStateMachine(magnetNotCarriedGroup);
	}
	
	/// <summary>
	/// Lock(true) sends the NPC back to initPos and decides whether it may attack. Lock(false)
	/// frees it, but only when it has a movable object, and actor must be non-null there because
	/// its components are read.
	/// </summary>
	public override void Lock(bool isLock, GameObject actor = null)
	{
		if (Logger.ENABLE_LOG)
		{
			Logger.Instance.DE_LOG("Lock : " + isLock);
		}
		
		base.Lock(isLock, actor);
		
		if (isLock)
		{
			this.transform.position = initPos;
			assessmentFinished = this.actionObject.ActionMapped(ActionIndex.ATTACK);
		}
		
		if (isLock == false)
		{
			if (this.movableObject != null)
			{
				if (Network.Instance.isHost)
				{
					Network.Instance.SendComponentDamage(this.networkObject.classType, NUID.SyncMap(this.networkObject.networkID), this.transform.position, 0, 0, 0, 0, 0, NUID.SyncMap(actor.GetComponent<NetworkObject>().networkID));
				}
				
				PlayerLogic owner = PlayerLogic.GetOwnerPlayer(actor);
				if (owner)
				{
					bool result = SetMindObject("LookAt", owner);
					// The NPC is moved under the owner's parent, next to the owner.
					this.gameObject.transform.parent = owner.transform.parent;
					if (followAfterUnlock)
					{
						owner.SetNpcFree(this.gameObject);
					}
					else if (HasGift() && isSetGiftOnly == false)
					{
						GiveGiftImmediately(owner);
					}
					
					// Only the client whose own character freed the NPC saves the unlock.
					if (owner.GetComponent<NetworkObject>().IsMyCharacter())
					{
						if (npcID != 0)
						{
							stageObject.UnlockNPC(npcID);
						}
						else if (doctorID != 0)
						{
							stageObject.UnlockDoctor(doctorID);
						}
						stageObject.SaveUnlockState();
					}
				}
				
				if (this.movableObject)
				{
					ActionObject.SetActionResult actionResult = this.actionObject.SetAction(ActionIndex.HAPPY, true, true, 0.1f, false, 1.0f, null, 1.0f, 1.0f, 0, null, 1.0f);
				}
				
				if (unlockCommentID != 0)
				{
					// "Player" fills the {0} slot of the unlock text.
					var ob = ShowSpeechBubble(string.Format(AbstractSingleton<GameDB>.Instance.GetText(unlockCommentID), "Player"), false, false);
				}
				
				stageObject.RemoveObject(this.networkObject, false, false);
			}
		}
	}
	
	/// <summary>
	/// Once the stage is finished and nothing has been paid out, exp, gold and items go straight to
	/// the stage. A follower then switches to the follow group and calls SetSearchMode after 1 s. A
	/// gift NPC not yet paid out runs GoToPlayer at 1 s, GiveGift at 2, Disappear at 3 and
	/// GoToStartPoint at 4; if it was already paid out, only Disappear at 1 and GoToStartPoint at 2
	/// are scheduled.
	/// </summary>
	public override void EventHappyAnimationFinished()
	{
		const float HAPPY_CONTINUE_SEC = 1.0f;
		
		if (stageObject.isFinished == true)
		{
			if (isSetGiftOnly == false) 
			{
				if(gainExp > 0)
				{
					stageObject.SpawnObjectExpByClass(gainExp);
				}
				if(gainGold > 0)
				{
					stageObject.SpawnObjectGoldGroup(gainGold);
				}
				if(this.itemList != null)
				{
					foreach(CommonItem newItem in this.itemList)
					{
						stageObject.AddItemCollection(newItem);
					}
				}
				isSetGiftOnly = true;
			}
		}
		
		if(followAfterUnlock == true)
		{
			SetAIStateMachine (dragIdleFollowGroup);
			base.Invoke(FUNC_SET_SEARCH_MODE, HAPPY_CONTINUE_SEC);
		}
		else if(HasGift() == true)
		{
			float spawnTime = HAPPY_CONTINUE_SEC;
			if(isSetGiftOnly == false)
			{
				base.Invoke("GoToPlayer", spawnTime);
				spawnTime += 1.0f;
				base.Invoke("GiveGift", spawnTime);
				spawnTime += 1.0f;
			}
			base.Invoke("Disappear", spawnTime);
			spawnTime += 1.0f;

			base.Invoke(FUNC_GO_START_POINT, spawnTime);
		}
	}
	
	private void GoToPlayer()
	{
		var target = this.stageObject.GetMyPlayer().transform;
		// The destination is half a unit to the right of the local player.
		Vector3 destination = target.position + target.right * 0.5f;
		
		this.MoveTo(destination, false, 0.3f, false);
		return;
	}
	
	/// <summary>
	/// Moves toward the player on the flat plane and stops 0.75 short, but travels at least 0.95.
	/// Example: player 3 away moves 2.25; player 1 away moves 0.95.
	/// </summary>
	private void GoToPutDown()
	{
		var target = this.stageObject.GetMyPlayer().transform;
		Vector3 destination = target.position - this.transform.position;
		destination.y = 0.0f;
		float distanceFromTarget = Mathf.Max(0.95f, destination.magnitude - 0.75f);
		destination.Normalize();
		destination = this.transform.position + destination * distanceFromTarget;
		
		this.MoveTo(destination, false, 0.3f, false);
		return;
	}
	
	/// <summary>
	/// Places an active prop at the given spot and facing and sets it up for the network at once;
	/// the prop is not added to giftList.
	/// </summary>
	private void SpawnPropLogic(ref GameDB.Props propData, Vector3 spawnPos, Vector3 spawnForwardVector, int exp, int gold, CommonItem newItem)
	{
		var ob = MainManager.CreateObject(ref propData, this.stageObject.GetNewNetworkID(), true);
		ob.transform.position = spawnPos;
		ob.transform.forward = spawnForwardVector;
		var logic = ob.GetComponent<PropLogic>();
		logic.InitForNetworkAtRunTime(1, false);
		logic.SetExpGold(exp, gold, 0, 0, false);
		logic.AddItem(newItem);
		logic.SetIsFreePropOrPet(false);
	}
	
	/// <summary>
	/// Tries points 1 unit from the NPC at an angle from its flattened forward. Index 0 and odd
	/// indices give 0°, index 2 gives -2000° and index 4 gives -2100°. A NavMesh raycast that hits
	/// something moves on to the next index. The index is passed by ref, so the gifts in one
	/// GiveGift share it; from index 20 on, every gift lands on the NPC.
	/// </summary>
	private Vector3 GetRandomGiftSpawnPointInNavMesh(ref int randomIndex)
	{
		if(randomIndex == 20)
		{
			Logger.Instance.LOG_WARNING("dead body!!!!" + this.name);
			return this.transform.position;
		}
		
		const float DIST = 1.0f;
		const float ANGLE_RANGE = 100.0f;
		const float ANGLE_SPAWN = 20.0f;
		
		float randomAngle = 0.0f;
		if(randomIndex == 0)
		{
			randomAngle =  0.0f;
		}
		else
		{
			randomAngle = ANGLE_RANGE * (randomIndex % 2 - 1.0f) * ((randomIndex - 1) / 2 + ANGLE_SPAWN);
		}
		
		Vector3 forward = this.transform.forward;
		forward.y = 0.0f;
		
		Vector3 newPos = this.transform.position + Quaternion.AngleAxis(randomAngle, Vector3.up) * forward * DIST;
		
		randomIndex++;
		
		NavMeshHit hit;
		if(NavMesh.Raycast(this.transform.position, newPos, out hit, NavMesh.AllAreas))
		{
			return GetRandomGiftSpawnPointInNavMesh(ref randomIndex);
		}
		
		return newPos;
	}
	
	private void GiveGiftImmediately(AbstractLogic owner)
	{
		if(this.giftList == null) return;
		if(this.isSetGiftOnly == true) return;
		
		foreach(var gift in this.giftList)
		{
			// Each gift moves one unit along its own forward before it is collected for the owner.
			gift.GetTopChildTransform().position = gift.GetTopChildTransform().position + gift.GetTopChildTransform().forward;
			gift.CollectedRpc(owner);
		}
		this.isSetGiftOnly = true;
	}
	
	private void GiveGift()
	{
		if(this.giftList == null) return;
		if(this.isSetGiftOnly == true) return;
		
		// Activates each gift, places it by the NavMesh search starting from index 0, turns it to
		// the NPC's flattened forward and sets it up for the network.
		this.SetRandomSpawnGiftStartIndex(true);
		
		Vector3 distanceVector = transform.forward;
		distanceVector.y = 0.0f;
		int randomIndex = 0;
		foreach(var gift in giftList)
		{
			gift.gameObject.SetActive(true);
			gift.transform.position = GetRandomGiftSpawnPointInNavMesh(ref randomIndex);
			gift.transform.forward = distanceVector;
			gift.InitForNetworkAtRunTime(1.0f, false);
		}
		this.isSetGiftOnly = true;
	}
	
	private void GoToStartPoint()
	{
		Vector3 destination = stageObject.currentInfo.transform.position;
		bool result = MoveTo(destination, false, 0.3f, false);
		// A second Disappear is queued only while the NPC is active; DisappearBody cancels any
		// Disappear still pending.
		if(this.gameObject.activeInHierarchy == true)
		{
			base.Invoke("Disappear", 3.0f);
		}
	}
	
	private void Disappear()
	{
		Coroutine func = StartCoroutine(DisappearBody());
	}
	
	private IEnumerator DisappearBody()
	{
		// Fades the alpha by 0.1 every 0.1 s, so it reaches 0 after ten steps and nine waits,
		// about 0.9 s. Mathf.Max clamps the value so the loop ends on exactly 0.
		const float FADE_STEP = 0.1f;
		const float SECOND_TICK = 0.1f;

		ToggleChild(true);
		
		float curTime = 1.0f;
		while (true)
		{
			curTime = Mathf.Max(0.0f, curTime - FADE_STEP);
			SetAlphaRate(curTime);
			if (curTime == 0.0f)
			{
				break;
			}
			yield return new WaitForSeconds(SECOND_TICK);
		}
		
		ToggleChild(false);
		// Removes queued Disappear calls so the fade doesn't start again after OnCompleteDeath.
		CancelInvoke("Disappear");
		OnCompleteDeath();
	}
	
	
	public override void SetNetworkState(int state, int hp)
	{
		// Any positive state is logged and ignored; 0 or below locks the NPC, and hp is not read.
		if (state > 0)
		{
			Logger.Instance.DE_LOG("Invalid state : " + this.name);
			return;
		}
		
		Lock(true, null);				
	}

	public override void SendKillNetworkMessage()
	{
		// Free pets send 63 and others send 64; only non-pets also lock locally.
		Network.Instance.SendComponentIn(this.networkObject.classType, NUID.SyncMap(this.networkObject.networkID), this.gameObject, (isFreePet ? 63 : 64), this.networkObject.classID, 0);
		
		if (isFreePet == false)
		{
			Lock(true, null);
		}
	}
	
	protected override float GetOncePerAnimatingTimeRatio(ActionIndex actIndex, float animeSpeed)
	{
		// For MOVE, an animeSpeed of 1.0 becomes runSpeed, then the result is speed divided by
		// runSpeed and by the model's and object's y scales multiplied together. Example: a doctor
		// at 0.8 with model scale 1 gives 1/0.8 = 1.25. Every other action returns 1.0.
		float adjusterScale = this.actionObject.GetModelObject().transform.localScale.y * transform.localScale.y;
		if(actIndex == ActionIndex.MOVE)
		{
			if(animeSpeed == 1.0f)
			{
				animeSpeed = (float)resourceData.runSpeed;
			}
			
			return animeSpeed / (float)resourceData.runSpeed / adjusterScale;
		}
		
		return 1.0f;
	}
	
	public override int CanGiveTargetEffect (NetworkObject target, int targetEffect)
	{
		// Returns 1 for every target and effect.
		return 1;
	}
	
	// The AI variable the NPC's follow and chase states keep their target under, and the methods
	// the happy animation's end invokes by name.
	private const string FUNC_CHASE = "LookAt";
	private const string FUNC_SET_SEARCH_MODE = "SetSearchMode";
	private const string FUNC_GO_START_POINT = "GoToStartPoint";
	
	// The NPC's comment bubble, made once by FindAndCreateCommentBubble.
	private GameObject titleMessageInGame;
	// The gift spawn points start from the first candidate again (GiveGift).
	private bool randomSpawnGiftStart;
	// The NPC's marker of its chase target.
	private NPCTargetEffect unitGui
	{
		get
		{
			// The first access adds the component, and later accesses reuse it.
			NPCTargetEffect marker = GetComponent<NPCTargetEffect>();
			return marker != null ? marker : gameObject.AddComponent<NPCTargetEffect>();
		}
	}
	
	/// <summary>
	/// The component of the type, added when the NPC has none, and taken into the logic's own
	/// components (movableObject, appearanceObject, …). With inChildren a child's counts too.
	/// </summary>
	public T AddComponentPaired<T>(bool inChildren) where T : Component
	{
		T component = inChildren ? GetComponentInChildren<T>() : GetComponent<T>();
		if(component == null)
		{
			// The component is always added to this object, even when inChildren searched the
			// children.
			component = gameObject.AddComponent<T>();
		}
		CacheComponents();
		return component;
	}
	
	/// <summary>
	/// The freed NPC following the player looks for the local player from now on.
	/// </summary>
	private void SetSearchMode()
	{
		SetMindObject(FUNC_CHASE, this.stageObject.GetMyPlayer());
	}
	
	public void SetRandomSpawnGiftStartIndex(bool fromStart)
	{
		randomSpawnGiftStart = fromStart;
	}
	
	/// <summary>
	/// The NPC's model children shown or hidden (around its fade out).
	/// </summary>
	private void ToggleChild(bool show)
	{
		// Walks only the direct children of the transform.
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(show);
		}
	}
	
	/// <summary>
	/// The green target ring where the NPC's chase target stands; one that does not loop goes away
	/// by itself.
	/// </summary>
	private class NPCTargetEffect : MonoBehaviour
	{
		public void MakeTargetEffect(Vector3 position, bool loop)
		{
			bool isPoolObject;
			GameObject effect = ActionObject.ShowPrefabEffect(null, new SceneResources.Prefab[] { SceneResources.Prefab.targetRingGreenEffect }, null, out isPoolObject, 1f, !loop);
			if (effect != null)
			{
				effect.transform.position = position;
			}
		}
	}
	
	/// <summary>The jail's prisoner is the lab doctor of the row.</summary>
	public void SetAsPlasmaDoctor(ref GameDB.Plasma_Doctor data)
	{
		LoadDoctorData(ref data);
	}
	
	/// <summary>The partner prisoner of the given character (PC_Status) id.</summary>
	public void ApplyModelFromStatic(int npcID)
	{
		LoadNPCData(npcID);
	}
	
	/// <summary>
	/// Passes straight through to BrandishModel.
	/// </summary>
	public void SetResourceBodyName(string modelName, bool enableLobbyOnly)
	{
		BrandishModel(modelName, enableLobbyOnly);
	}
	
	/// <summary>A prisoner of a closed jail cannot be touched until the jail opens.</summary>
	public void HideInteractorCollider()
	{
		SetInteractable(false);
	}
	
}//NPCLogic
