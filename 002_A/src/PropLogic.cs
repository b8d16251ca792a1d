/*
 * Turns a scene object into an openable prop such as a box or container. Awake looks up the prop's
 * table row by its network class id, loads its look, sets its HP and may deactivate certain zone
 * props depending on tutorial or stage state. Hits, touches and trigger entry all go through
 * BeAttackedBody. Once HP reaches the dead value, the prop plays its open sound and hands out its
 * item, currency reward, exp and skills. SetHP sends real HP changes to peers when this client
 * hosts. Static helpers build or rewrite a Props row's reward list and grant rewards and skills,
 * so destroyed owners reuse the same path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PropLogic : AbstractLogic {
	private const int						DAMAGE_PER_HIT = 1;
	private const int						DEAD_HP = 0;
	
	/// <summary>
	/// The prop's table row. The InitPropData overloads may replace or overwrite its reward array
	/// for this one prop.
	/// </summary>
	private GameDB.Props					m_propData;
	
	/// <summary>
	/// Awake turns the default INTERACT_NON into CAN_INTERACT. Only IS_NON_COMPLETE lets
	/// CanBeAttacked reach its final HP check.
	/// </summary>
	public CompleteType						destroyType	= CompleteType.INTERACT_NON;
	/// <summary>
	/// When false, AfterDeath returns null, so the opened prop stays in the scene.
	/// CheckResetRemoveAfterDeath can only clear this flag, never set it.
	/// </summary>
	public bool								removeAfterDeath = false;
	
	/// <summary>
	/// Overrides for the row's reward prices, applied in Awake. currency and currency2 go to the
	/// first reward entry's price and second price; the rare pair goes to the second entry. Zero
	/// keeps the table value.
	/// </summary>
	public int								currency;
	public int								rareCurrency;
	public int								currency2;
	public int								rareCurrency2;
	
	/// <summary>
	/// Item granted on opening in addition to the currency reward. It is set through SetItem or
	/// AddItem.
	/// </summary>
	private CommonItem						m_item;
	
	/// <summary>
	/// Auto-open props open when a player walks into their trigger box. Awake sets this for product
	/// containers, and it must be true by Start for that box to be built.
	/// </summary>
	public bool								isAutoOpen = false;
	public float							delayDeathTime = 0.0f;
	
	private bool							m_isGenerateNotable;
	
	protected override void Awake() {
		// An unset destroy type is replaced before base.Awake runs.
		if(destroyType == CompleteType.INTERACT_NON)
			destroyType	= CompleteType.CAN_INTERACT;
			
		base.Awake();
			
		// Starting HP is HP_VAL_NO when the row lookup fails. Otherwise it is the row's HP raised
		// to at least CONTAINER_CLOSED_STATE.
		int propType = RUNTIME_CONSTANTS.HP_VAL_NO;
		if( PropLogic.InitPropData(networkObject.classID, out m_propData, currency, rareCurrency, currency2, rareCurrency2) )
			propType = Mathf.Max( m_propData.HP, RUNTIME_CONSTANTS.CONTAINER_CLOSED_STATE );
		
		AppearanceObject resource = GetOrAddComponent< AppearanceObject >( true );
		resource.LoadResources( m_propData.Resource, true );
		resource.DoAfterLoad();
		
		Parameter parameter = GetOrAddComponent< Parameter >( true );
		// Its full HP and its HP both take the starting value.
		parameter.RedefineHP( propType );
		
		// Product containers open on touch rather than by repeated hits.
		if( m_propData.propType == (int)PROP_TYPE.ProductContainer )
		{
			isAutoOpen = true;
		}
		
		// The catch-them-all zone prop is deactivated by this branch or the next one, whether or
		// not the child character is owned or its tutorial done.
		if( networkObject.classID == (int)NETWORK_CLASS_ID.CHILD_CATCH_THEM_ALL_ZONE
			&& ( Network.Instance.HasCharacter( (int)CHARACTER_TYPE.CHILD )
				|| Network.Instance.GetMyInfo().IsAlreadyTutorialDone( (int)TUTORIAL_ID.CHILD_CATCH_THEM_ALL ) ) )
		{
			gameObject.SetActive( false );
		}
		else if( networkObject.classID == (int)NETWORK_CLASS_ID.CHILD_CATCH_THEM_ALL_ZONE )
		{
			gameObject.SetActive( false );
		}
		else if( networkObject.classID == (int)NETWORK_CLASS_ID.CHILD_BURN_HIDE_ZONE )
		{
			// The burn-hide zone stays active only on a first entry to this map at the normal hard
			// level.
			if( Network.Instance.IsAlreadyEnteredStage( stageObject.mapID )
				|| MainManager.Instance.stageHardLevel != (int)LEVEL_OPTION.NORMAL )
			{
				gameObject.SetActive( false );
			}
		}
	}
	
	/// <summary>
	/// Runs after Awake, so the touch box follows isAutoOpen as Awake or the editor left it; a
	/// later SetAutoOpen does not rebuild it.
	/// </summary>
	private void Start() {
		CreateTouchBox();
		CheckResetRemoveAfterDeath();
	}
	
	/// <summary>
	/// A prop with a reward or item keeps its object after death when it has a NavMeshObstacle.
	/// This check is repeated whenever the reward or item changes.
	/// </summary>
	private void CheckResetRemoveAfterDeath() {
        if( HasReward()
			|| HasAcquire() )
        {
			NavMeshObstacle obstacle = GetComponent< NavMeshObstacle >();
	        if( obstacle != null )
				removeAfterDeath	= false;
        }
	}
	
	private void CreateTouchBox() {
		if( !isAutoOpen )
			return;
		
		// Auto-open props get a 1.2-unit trigger cube centred on the prop, so an entering player
		// fires OnTriggerEnter instead of colliding.
		BoxCollider collider = GetComponent< BoxCollider >();
		if(collider != null) {
			collider.center	= Vector3.zero;
			collider.size	= new Vector3( 1.2f, 1.2f, 1.2f );
			collider.isTrigger = true;
		}
	}
	
	/// <summary>
	/// Any player entering an auto-open prop's trigger opens it at once by passing HP_VAL_DEAD,
	/// unless the stage is frozen.
	/// </summary>
	protected override void OnTriggerEnter(Collider other) {
		if( !isAutoOpen )
			return;
		
		if( IsFreeze() )
			return;
		
        if( other.GetComponent< PlayerLogic >() != null ) {
			if(Logger.ENABLE_LOG)
				AbstractSingleton<Logger>.Instance.DE_LOG("AUTO OPEN PROP_TYPE.TreasureBox : "+name);
			BeAttackedBody( other.GetComponent< PlayerLogic >(), (int)RUNTIME_CONSTANTS.HP_VAL_DEAD );
        }
	}
	
	public bool HasReward() {
		return m_propData.reward != null && m_propData.reward.Length > RUNTIME_CONSTANTS.ZERO;
	}
    
    /// <summary>
    /// Price of the first reward entry, the one that nCurrency overrides; zero when there is no
    /// reward.
    /// </summary>
    public int GetRewardMaxPrice() {
        if (m_propData.reward != null && m_propData.reward.Length > 0)
            return m_propData.reward[0].I_Price;

        return 0;
    }

	/// <summary>
	/// The item comes either from a nonzero ItemID or from any per-class item ids.
	/// </summary>
	public bool HasAcquire() {
		return m_propData.ItemID != RUNTIME_CONSTANTS.ZERO
			|| ( m_propData.ItemIDByClass != null && m_propData.ItemIDByClass.Count > RUNTIME_CONSTANTS.ZERO );
	}
	
	/// <summary>
	/// This still gates OnTriggerEnter and CanBeAttacked after Start, but the collider keeps the
	/// shape it had.
	/// </summary>
	public void SetAutoOpen(bool isAutoOpen) {
		this.isAutoOpen	= isAutoOpen;
	}
	
	/// <summary>
	/// Replaces this prop's reward with gold and cash entries built from the amounts and clears its
	/// item ids. It then rechecks whether the prop must stay after death. The name is only logged.
	/// </summary>
	public void InitPropData(int nCurrency, int nRareCurrency, int nCurrency2, int nRareCurrency2, bool isNotable = false) {
		InitPropData(name, ref m_propData, nCurrency, nRareCurrency, nCurrency2, nRareCurrency2, isNotable);
		CheckResetRemoveAfterDeath();
	}
	
	public void SetItem(CommonItem item) {
		if(item != null)
			AbstractSingleton<Logger>.Instance.DE_LOG("PropLogic set ItemID : "+name+" : "+item.itemid);
		m_item	= item;
		CheckResetRemoveAfterDeath();
	}
	
	public static bool InitPropData(int nID, out GameDB.Props propData, int nCurrency = 0, int nRareCurrency = 0, int nCurrency2 = 0, int nRareCurrency2 = 0) {
		propData = new GameDB.Props();
		
		if(nID == 0)
			return false;
		
		// The reward array is cloned before the overrides below, so this row gets its own array.
		if( AbstractSingleton<GameDB>.Instance.GetData(nID, out propData) ) {
			if( propData.reward != null ) {
				propData.reward = (GameDB.AcquireCurrency[])propData.reward.Clone();
				
				// Only entries with a currency type, at positions 0 and 1, take overrides. Index 0
				// takes nCurrency and nCurrency2; index 1 takes the rare pair. For example,
				// rewards [gold 10, cash 2] with nCurrency 50 become [gold 50, cash 2].
				for( int rewardIndex = 0; rewardIndex < propData.reward.Length; ++rewardIndex ) {
					if( propData.reward[rewardIndex].I_PriceType != (int)Currency.NONE ) {
						if( rewardIndex == 0 && nCurrency != RUNTIME_CONSTANTS.ZERO )
							propData.reward[rewardIndex].I_Price	= nCurrency;
						else if( rewardIndex == 1 && nRareCurrency != RUNTIME_CONSTANTS.ZERO )
							propData.reward[rewardIndex].I_Price	= nRareCurrency;

						if( rewardIndex == 0 && nCurrency2 != RUNTIME_CONSTANTS.ZERO )
							propData.reward[rewardIndex].I_Price2	= nCurrency2;
						else if( rewardIndex == 1 && nRareCurrency2 != RUNTIME_CONSTANTS.ZERO )
							propData.reward[rewardIndex].I_Price2	= nRareCurrency2;
					}
				}
			}

			return true;
		}
		// A missing row logs a warning and returns false. An nID of 0 has already returned false
		// above without a warning.
		AbstractSingleton<Logger>.Instance.LOG_WARNING("Prop DB not found : "+nID);

		return false;
	}
	
	protected override float GetDelayDeathTime() {
		return delayDeathTime;
	}
	
	/// <summary>
	/// Returns null instead of the base's coroutine when the prop must stay.
	/// </summary>
	protected override IEnumerator AfterDeath() {
		if( removeAfterDeath )
			return base.AfterDeath();
		
		return null;
	}
	
	public override void InitPropResource() {
		networkObject = GetComponent< NetworkObject >();
		bool isFound = AbstractSingleton<GameDB>.Instance.GetData(networkObject.classID, out m_propData);
		
		AppearanceObject resource = this.GetOrAddComponent< AppearanceObject >( true );
		appearanceObject.LoadResources( m_propData.Resource, true );
	}
	
	/// <summary>
	/// HP is compared before and after the base update, so only a real change is sent. An hp of 0
	/// switches to the dead look and calls BeDead even if HP was already 0. Callers driven by the
	/// network pass share false, so received states are not sent back out.
	/// </summary>
	public override void SetHP(int hp, bool share = true) {
		int prevHP = parameter.GetHP();
		base.SetHP(hp, share);
		bool isChanged = parameter.GetHP() != prevHP;
		
		if( hp == 0 ) {
			if( appearanceObject )
				appearanceObject.ChangeAppearance( RUNTIME_CONSTANTS.HP_VAL_DEAD );
			BeDead();
		}
		
		if( isChanged && share ) {
			if( Network.Instance.isHost )
				Network.Instance.SendComponentDamage( networkObject.classType, NUID.Convert( networkObject.networkID ), transform.position, 0, 0, 0, 0, hp, hp );
		}
	}
	
	public override void SetNetworkState(int state, int hp) {
		// Only hp is applied; the state argument is not read here.
		SetHP( hp, false );
		if( appearanceObject )
			appearanceObject.RefreshAppearance();
	}
	
	public override void ChangeNetworkState(int state, int hp, int damage) {
		if( IsFreeze() )
			return;
		
		// A negative hp is ignored, and a frozen stage drops the update entirely.
		if( hp >= 0 )
			ReceiveDamage( hp, damage, null, 0, 0.0f );
	}
	
	protected override void ReceiveDamage(int resultHP, int damage, List<float> displayFrames = null, int element = 0, float elementResistance = 0) {
		// Network damage sets HP straight to the given result. The damage and element arguments do
		// not alter it.
		SetHP( resultHP, false );
	}
	
	/// <summary>
	/// Rebuilds the reward from scratch: a gold entry, then a cash entry, each added only for a
	/// positive amount and each with DEFAULT_BREAK_RATE. A second amount gets a currency type only
	/// when it is positive. For example, (100, 0, 20, 0) gives one gold entry priced 100 with
	/// second price 20. All zeros give an empty array, so HasReward turns false, and the cleared
	/// item ids make HasAcquire false too.
	/// </summary>
	public static void InitPropData(string namedStaticHash, ref GameDB.Props propData, int nCurrency, int nRareCurrency, int nCurrency2, int nRareCurrency2, bool isNotable = false) {
		AbstractSingleton<Logger>.Instance.DE_LOG("InitPropData : "+namedStaticHash+" : "+nCurrency+" : "+nRareCurrency+" : "+nCurrency2+" : "+nRareCurrency2+" : "+isNotable.ToString());
		
		propData.ItemID	= RUNTIME_CONSTANTS.ZERO;
		if(propData.ItemIDByClass != null)
			propData.ItemIDByClass.Clear();
		
		List<GameDB.AcquireCurrency> list = new List<GameDB.AcquireCurrency>();
		
		if( nCurrency > RUNTIME_CONSTANTS.ZERO )
		{
			list.Add(
				new GameDB.AcquireCurrency(
						(int)Currency.GOLD,
						nCurrency,
						RUNTIME_CONSTANTS.DEFAULT_BREAK_RATE,
						nCurrency2,
						nCurrency2 > RUNTIME_CONSTANTS.ZERO ? (int)Currency.GOLD: (int)Currency.NONE,
						isNotable
					)
				);
		}
		
		if( nRareCurrency > RUNTIME_CONSTANTS.ZERO )
		{
			list.Add(
				new GameDB.AcquireCurrency(
						(int)Currency.CASH,
						nRareCurrency,
						RUNTIME_CONSTANTS.DEFAULT_BREAK_RATE,
						nRareCurrency2,
						nRareCurrency2 > RUNTIME_CONSTANTS.ZERO ? (int)Currency.CASH: (int)Currency.NONE,
						isNotable
						)
				);
		}
		
		propData.reward	= list.ToArray();
	}
	
	/// <summary>
	/// True only when the player that GetOwnerPlayer finds for this object is this client's own
	/// character. Rewards, popups and exp are granted only in that case.
	/// </summary>
	private static bool HasMyCharacter(AbstractLogic player) {
		PlayerLogic playerLogic = PlayerLogic.GetOwnerPlayer(player.gameObject);
		if( playerLogic != null ) {
			if( playerLogic.GetComponent<NetworkObject>().IsMyCharacter() )
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// The item goes only to this client's character, and only if its item row exists. It then
	/// shows a popup titled with pet or item text, is cleared from the stage's field and plays the
	/// pickup sound. Currency goes through RoundItems. Returns true if either part was given.
	/// </summary>
	public static bool GrantReward(AbstractLogic propLogic, AbstractLogic player, GameDB.Props propData, CommonItem item = null, bool isNotable = false) {
		bool isAcquired = false;
		
		if( item != null ) 
		{
			if( HasMyCharacter(player) )
			{
				GameDB.Items itemData;
				if( AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData) ) 
				{
					string title = "";
					if( item.ispet )
						title = AbstractSingleton<GameDB>.Instance.GetText(54)+itemData.GetItemName();
					else
						title = AbstractSingleton<GameDB>.Instance.GetText(44)+itemData.GetItemName();
					
					propLogic.inGameUIControl.propMessagePopupManager.ShowPropPopup(InGameUIControl.PROP_TYPE.ITEM, title, itemData.I_Icon, 0.0f, 0.0f, 0.0f, false);
					
					propLogic.stageObject.ClearSameField(item);
					
					AbstractSingleton<Sound>.Instance.PlayEffectSound( player.gameObject, CONSTANTS.SOUND_INGAME_GET_ITEM, 1.0f);
					
					isAcquired = true;
				}
			}
		}
		
		if( RoundItems(propLogic, player, propData.reward, true, isNotable) )
			isAcquired = true;
		
		return isAcquired;
	}
	
	/// <summary>
	/// Each skill id in the row is applied as a prop effect. A skill whose attack resource is not
	/// found gets a freshly initialised default.
	/// </summary>
	public static void GrantSkill(AbstractLogic propLogic, AbstractLogic player, GameDB.Props propData) {
		if( propData.SkillIDs != null && propData.SkillIDs.Length > RUNTIME_CONSTANTS.ZERO ) {
			foreach(int skillID in propData.SkillIDs) {
				AbstractLogic.SFullSkillData fullSkillData = new AbstractLogic.SFullSkillData();
				if( AbstractSingleton<GameDB>.Instance.GetData(skillID, out fullSkillData.skillData) ) {
					if( !GameDB.SAttackResource.TryGet( fullSkillData.skillData.S_Resource, null, out fullSkillData.attackData ) ){
						fullSkillData.attackData = new GameDB.SAttackResource();
						fullSkillData.attackData.Init();
					}

					GameObject target = player.gameObject;
					// When a partner takes a PROP_ContainerFoundPartner skill, the effect goes to
					// the partner's master instead.
					if( (int)player.GetNetworkObject().classType == (int)ComponentType.PARTNER
						&& fullSkillData.skillData.Type1 == (int)TYPE1.PROP_ContainerFoundPartner ) {
						PartnerLogic partnerLogic = (PartnerLogic)player;
						target = partnerLogic.GetMasterObject().gameObject;
					}
					
					propLogic.ApplyPropEffect( target, fullSkillData );
				}
			}
		}
	}
	
	public void TouchBeAttackByUser(AbstractLogic player) {
		if( IsFreeze() )
			return;

		// An active prop treats the touch as a hit setting HP to 0. An inactive one, such as a
		// hidden zone, gives its reward at once without an HP change or open sound.
		if( gameObject.activeInHierarchy )
			BeAttackedBody( player, 0 );
		else
			AcquireImmediatelyBody( player );
	}
	
	/// <summary>
	/// Gives item and currency first, then exp for this client's character, then the attacker's own
	/// ApplyPropEffect.
	/// </summary>
	private void AcquireImmediatelyBody(AbstractLogic attacker) {
		bool isAcquired = GrantReward( this, attacker, m_propData, m_item, false );
		if( gainExp > RUNTIME_CONSTANTS.ZERO && HasMyCharacter(attacker) )
			stageObject.SpawnObjectExpByClass( gainExp );
		
		attacker.ApplyPropEffect();
	}
	
	private void BeAttackedBody(AbstractLogic attacker, int hp) {
		// Negative hp is raised to 0. The prop opens only when HP after SetHP equals HP_VAL_DEAD.
		// It then plays its open sound, falling back to the explosion sound, grants reward and
		// skills, shows any gain text, and reports a lunch box to the stage.
		SetHP( Mathf.Max(hp, 0), true );
		if( parameter.GetHP() == (int)RUNTIME_CONSTANTS.HP_VAL_DEAD ) {
			string open_sound = appearanceObject.GetOpenSound();
			if ( string.IsNullOrEmpty(open_sound) ) open_sound = CONSTANTS.SOUND_EXPLOSION;
			AbstractSingleton<Sound>.Instance.PlayEffectSound( gameObject, open_sound, 1.0f, 1.0f);
			
			AcquireImmediatelyBody( attacker );
			GrantSkill( this, attacker, m_propData );

			if( m_propData.GainTextID != (int)GAME_STRING.ZERO ) {
				inGameUIControl.propMessagePopupManager.ShowPropPopup(InGameUIControl.PROP_TYPE.NONE, AbstractSingleton<GameDB>.Instance.GetText( m_propData.GainTextID ), string.Empty, 4.0f, 3.0f, 1.0f, true);
			}

			if( networkObject.classID == (int)NETWORK_CLASS_ID.LUNCH_BOX )
			{
				stageObject.AcquireLunchBox();
			}
		}
	}
	
	public override void BeAttacked(AbstractLogic attacker, ActionIndex attackAction, ref AbstractLogic.SFullSkillData fullSkillData, HitType hit) {
		if( !CanBeAttacked() )
			return;
		
		// Each hit takes DAMAGE_PER_HIT, floored at zero; for example, a 3 HP box opens on the third
		// hit.
		BeAttackedBody(attacker, Mathf.Max(parameter.GetHP() - DAMAGE_PER_HIT, 0));

		// The shake plays on every accepted hit, including the one that opens the prop.
		SwingEffect(
			true,
			Constants.PROP_BLURRING_ADDITION,
			Constants.PROP_BLUR_SIZE,
			Constants.PROP_BLUR_ITERATIONS,
			null
		);
	}
	
	public override int CanGiveTargetEffect(NetworkObject target, int targetEffect) {
		// Props never give target effects.
		return (int)RUNTIME_CONSTANTS.ZERO;
	}

	// override
	public override bool CanBeAttacked() {
		// Three cases allow an attack: an auto-open prop when the stage is not auto-attacking; any
		// prop with positive state when it is; otherwise only an IS_NON_COMPLETE prop still above
		// the dead HP.
		if( !stageObject.isAutoAttack && isAutoOpen )
			return true;
		
		if( stageObject.isAutoAttack && state > (int)RUNTIME_CONSTANTS.ZERO )
			return true;
		
		return destroyType == CompleteType.IS_NON_COMPLETE
				&& parameter.GetHP() > (int)RUNTIME_CONSTANTS.HP_VAL_DEAD;
	}

	public override void DoForceOpenProp() {
		// This stays -1 when no Parameter exists.
		int nowHP = -1;
		if( parameter != null )
			nowHP = parameter.GetHP();
		
		int hp = nowHP;
		// Client-only play calls OnBecameVisible and applies the current HP locally. Online play
		// sends a component-in message carrying that HP instead.
		if( AbstractSingleton<MainManager>.Instance.clientOnly ) {
			OnBecameVisible();
			
			SetNetworkState(RUNTIME_CONSTANTS.STATE_NORMAL, hp);
		} else {
			Network.Instance.SendComponentIn( networkObject.classType, NUID.Convert( networkObject.networkID ), gameObject, hp, networkObject.classID, hp );
		}
	}

	// The prop kinds, prop class ids and tutorial the prop logic checks that no row of this game's
	// prop table is; the hard level of a normal stage (Maps.HardLevel); no gain text.
	enum PROP_TYPE { ProductContainer = -1 }
	enum NETWORK_CLASS_ID { CHILD_CATCH_THEM_ALL_ZONE = -1, CHILD_BURN_HIDE_ZONE = -2, LUNCH_BOX = -3 }
	enum TUTORIAL_ID { CHILD_CATCH_THEM_ALL = -1 }
	enum TYPE1 { PROP_ContainerFoundPartner = -1 }
	enum LEVEL_OPTION { NORMAL = 0 }
	enum GAME_STRING { ZERO = 0 }

	// The experience the prop gives its taker (an NPC's gift), and whether it is a free prop or
	// pet's.
	private int gainExp;
	private bool isFreePropOrPet;

	/// <summary>
	/// The component of the type, added when the prop has none.
	/// </summary>
	public T GetOrAddComponent<T>(bool cache) where T : Component {
		// When cache is set, CacheComponents runs after any add, so the new component is already
		// present.
		T component = GetComponent<T>();
		if( component == null )
			component = gameObject.AddComponent<T>();
		if( cache )
			CacheComponents();
		return component;
	}

	/// <summary>
	/// A stopped stage (a cut scene or the paused app) freezes its props: no touch or hit opens
	/// them.
	/// </summary>
	private bool IsFreeze() {
		return stageObject != null && ( stageObject.IsNowCutScene() || stageObject.isPaused );
	}

	/// <summary>
	/// The prop's table row with its currency amounts (InitPropData).
	/// </summary>
	public static bool GetData(int nID, out GameDB.Props propData, int nCurrency = 0, int nRareCurrency = 0, int nCurrency2 = 0, int nRareCurrency2 = 0) {
		return InitPropData(nID, out propData, nCurrency, nRareCurrency, nCurrency2, nRareCurrency2);
	}

	/// <summary>
	/// propData becomes the row of propID, its reward replaced by the given amounts.
	/// </summary>
	public static void SetProp(string namedStaticHash, ref GameDB.Props propData, int propID, int nCurrency, int nRareCurrency, int nCurrency2, bool isNotable = false) {
		// The first call loads the row of propID. The second discards its reward and item ids and
		// rebuilds the reward from the amounts, with the rare second amount always zero.
		InitPropData(propID, out propData);
		InitPropData(namedStaticHash, ref propData, nCurrency, nRareCurrency, nCurrency2, RUNTIME_CONSTANTS.ZERO, isNotable);
	}

	/// <summary>
	/// A prop of the row stands before the owner (a jail), to be opened for its reward.
	/// </summary>
	public static GameObject CreateProps(AbstractLogic owner, AbstractLogic attacker, GameDB.Props propData) {
		if( propData.ID == RUNTIME_CONSTANTS.ZERO )
			return null;
		// The prop is placed one unit in front of the owner along its forward axis. A row with ID
		// 0 creates nothing.
		GameObject prop = MainManager.CreateObject( ref propData, owner.stageObject.GetNewNetworkID(), true );
		prop.transform.position = owner.transform.position + owner.transform.forward;
		return prop;
	}

	/// <summary>
	/// The owner (a jail) is destroyed: its prop's reward and skills go straight to the attacker.
	/// </summary>
	public static bool CreatePropsOnDestroy(AbstractLogic owner, AbstractLogic attacker, GameDB.Props propData, CommonItem item = null, bool isNotable = false) {
		bool isAcquired = GrantReward( owner, attacker, propData, item, isNotable );
		GrantSkill( owner, attacker, propData );
		return isAcquired;
	}

	/// <summary>
	/// The currencies of the rewards go to the stage when the taker is the local player's: each
	/// entry's amount times its rate (a monster's drop has none: its amount as it stands), and its
	/// second amount times its second rate, one share more per bonus level. Gold and PEB fly from
	/// where they were taken to the HUD's counter, which then shows the stage's new total (the HUD's
	/// StartEffectFly sets the stage's gold or PEB). True when any was given.
	/// </summary>
	public static bool AcquireReward(AbstractLogic propLogic, AbstractLogic player, GameDB.AcquireCurrency[] rewards, int bonus, bool isNotable) {
		if( rewards == null || !HasMyCharacter(player) )
			return false;
		bool isAcquired = false;
		foreach( GameDB.AcquireCurrency reward in rewards ) {
			// The rounding happens before the bonus multiplier. For example, price 10 at rate 1.5
			// plus second price 4 at rate 0.5, bonus 0, gives round(15 + 2) = 17. A zero first
			// rate counts as 1, but a zero second rate drops the second amount. Amounts of zero or
			// less are skipped.
			int amount = Mathf.RoundToInt( reward.I_Price * ( reward.Price_RATE > 0f ? reward.Price_RATE : 1f ) + reward.I_Price2 * reward.Price_RATE2 ) * ( 1 + bonus );
			if( amount <= RUNTIME_CONSTANTS.ZERO )
				continue;
			if( reward.I_PriceType == (int)Currency.GOLD ) {
				// The fly target is the stage's current gold gain plus this amount. Entries of
				// currency types other than GOLD and PEB give nothing here.
				propLogic.inGameUIControl.StartEffectFly( InGameUIControl.ScaleAnimTarget.GOLD, propLogic.transform.position, propLogic.stageObject.GetGainGold() + amount, false, reward.isBonus );
				isAcquired = true;
			} else if( reward.I_PriceType == (int)Currency.PEB ) {
				propLogic.inGameUIControl.StartEffectFly( InGameUIControl.ScaleAnimTarget.COIN_BLUE, propLogic.transform.position, propLogic.stageObject.GetGainPEB() + amount, false, reward.isBonus );
				isAcquired = true;
			}
		}
		return isAcquired;
	}

	private static bool RoundItems(AbstractLogic propLogic, AbstractLogic player, GameDB.AcquireCurrency[] rewards, bool applyReward, bool isNotable) {
		// The bonus is always zero on this path, and nothing is given when applyReward is false.
		return applyReward && AcquireReward( propLogic, player, rewards, RUNTIME_CONSTANTS.ZERO, isNotable );
	}

	/// <summary>
	/// An NPC's gift: the exp and gold (and second amounts) the prop gives.
	/// </summary>
	public void SetExpGold(int exp, int gold, int gold2, int rareCurrency2, bool isNotable) {
		gainExp = exp;
		// Zero cash is passed, so only a gold entry can result, carrying gold2 as its second
		// amount.
		InitPropData( gold, RUNTIME_CONSTANTS.ZERO, gold2, rareCurrency2, isNotable );
	}

	public void AddItem(CommonItem item) {
		SetItem( item );
	}

	public void SetIsFreePropOrPet(bool isFree) {
		isFreePropOrPet = isFree;
	}

	/// <summary>
	/// The taker collects the prop without hitting it: its reward is given at once.
	/// </summary>
	public void CollectedRpc(AbstractLogic taker) {
		// Gives the reward without any HP change or open sound.
		AcquireImmediatelyBody( taker );
	}

	/// <summary>
	/// Opened or broken already.
	/// </summary>
	public bool IsHavingStatus() {
		return parameter != null && parameter.GetHP() <= RUNTIME_CONSTANTS.HP_VAL_DEAD;
	}

	/// <summary>
	/// A partner opens the prop as a touch would.
	/// </summary>
	public void OpenDrawer(AbstractLogic opener) {
		TouchBeAttackByUser( opener );
	}

}
