/*
 * Sets up and tears down a partner character that follows the local player. On the host or in a
 * client-only session, Activate links the partner to the owning player. It then folds the
 * partner's skill list into item grants, reward ratios and a combined effect bitmask, builds an AI
 * state tree, and registers one handler for each effect bit that is set. Revive re-adds the
 * partner to its owner, while death and UI_OFF remove it through DestroyHandler. UI_OFF also
 * resets the AI and schedules timed network calls; incoming network state either sets HP or
 * applies damage.
 */
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Partner character.
/// </summary>
public partial class PartnerLogic : CharacterLogic
{
	/// <summary>
	/// Adds the move group to parentGroup and builds an attack group next to it. The two distance
	/// transitions both refer to the AST_pt_0_move state name, but they use different thresholds
	/// (300 and 500) and opposite boolean flags.
	/// </summary>
	void InitializeAIStateGroup_Regular(AIStateGroup parentGroup)
	{
		// create state components
		AIStateGroup group0 = new AIStateGroup( this, "AISG_pt_0_move" );
		group0.AddCommand( new AIStateCommandLookAt( this, "AST_pt_0_move", AIStateCommandLookAt.LookAtMode.TARGET ) );
		// group1 is never added to parentGroup, so it can only be entered through transition0.
		AIStateGroup group1 = new AIStateGroup( this, "AISG_pt_1_attack" );

		// add commands, transitions
		parentGroup.AddSubState( group0 );
		AIStateTransitionDistance transition0 = new AIStateTransitionDistance( "AST_pt_0_move", 300.0f, false, 0.0f );
		transition0.AddNextState( group1, true, 0 );
		group0.AddTransition( transition0 );
		AIStateTransitionDistance transition1 = new AIStateTransitionDistance( "AST_pt_0_move", 500.0f, true, 0.0f );
		transition1.AddNextState( group0, true, 0 );
		group1.AddTransition( transition1 );
		// Each timed transition points back at the group that owns it: group1 re-enters itself
		// after 5 seconds and group0 after 10.
		AIStateTransitionTime	transition2 = new AIStateTransitionTime( 5.0f );
		transition2.AddNextState( group1, true, 0 );
		group1.AddTransition( transition2 );
		AIStateTransitionTime	transition3 = new AIStateTransitionTime( 10.0f );
		transition3.AddNextState( group0, true, 0 );
		group0.AddTransition( transition3 );

		// The idle command-wait state runs inside the move group, and the fixed-target chase of
		// "boss" runs inside the attack group.
		AIStateIdle state1_0 = new AIStateIdle( this, "AST_command_wait", true, ActionIndex.IDLE, true );
		group0.AddSubState( state1_0 );

		// create target searching
		AIStateChaseTarget chaseFixedEnemy = new AIStateChaseTarget( this, "boss", AIStateChaseTarget.ChaseType.FIXED_TARGET, 0.0f );
		group1.AddSubState( chaseFixedEnemy );
	}

	/// <summary>
	/// Revives the object at this position.
	/// </summary>
	/// <param name="HPRatio">HP ratio.</param>
	/// <param name="skillID">Skill ID.</param>
	public override void Revive( float HPRatio = 1.0f, int skillID = 0 )
	{
		// The base revive runs on every peer, but only the host or a client-only session registers
		// the partner with its owner again.
		base.Revive( HPRatio, skillID );
		if ( !MainManager.Instance.clientOnly && !Network.Instance.isHost )
			return;
		ownerPlayerLogic.AddPartner( this );
	}

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	void Activate()
	{
		if ( !MainManager.Instance.clientOnly && !Network.Instance.isHost )
			return;
		// The cast throws if GetMyPlayer returns something other than a PlayerLogic.
		// ownerPlayerLogic must be set here because the parameter setup further down reads it.
		PlayerLogic own = (PlayerLogic)this.stageObject.GetMyPlayer();
		ownerPlayerLogic = own;

		// Charge levels, effect flags and detect count are reset to their defaults before the
		// skill loop ORs and overwrites them, so each activation starts from scratch.
		keyChargeLevel = SkillDataManager.INGAME_SKILL_EFFECT_KEY_CHARGE_LEVEL_DEFAULT;
		bombChargeLevel = SkillDataManager.INGAME_SKILL_EFFECT_BOMB_CHARGE_LEVEL_DEFAULT;
		partnerSkillEffectFlags = 0;
		int		effectHealCriteriaPercent = SkillDataManager.INGAME_SKILL_EFFECT_HEAL_CRITERIA_PERCENT_DEFAULT;
		float	effectHealHPRatio = SkillDataManager.INGAME_SKILL_EFFECT_HEAL_HP_RATIO_DEFAULT;
		detectGoodCount = SkillDataManager.INGAME_SKILL_EFFECT_DETECT_GOOD_O_DEFAULT;

		// SkillGet effect
		Dictionary<int,GameDB.Skills>	passiveEffects = new Dictionary<int, GameDB.Skills>();
		ushort[]	skillArray = gameDB.GetSkillList ( true );
		MonsterLogic.MobType	mostAffected = MonsterLogic.MobType.None;
		float			mostAffectedRatio = SkillDataManager.INGAME_SKILL_EFFECT_WEAKNESS_DAMAGE_RATIO_DEFAULT;
		GameDB.Skills data;
		// A null or empty skill list skips the loop, leaving the defaults in place and registering
		// no skill effects.
		if ( skillArray != null && skillArray.Length > 0 )
			foreach ( ushort usValue in skillArray )
				if ( GameDB.Instance.GetData( usValue, out data ) )
				{
					// Passive skill effects
					partnerSkillEffectFlags |= data.skillEffectFlags;
					// A value replaces the current one only if it beats the default, not the best
					// value so far. A later skill that beats the default therefore wins even when
					// an earlier skill's value was larger.
					if ( data.HealConditionPercentage > SkillDataManager.INGAME_SKILL_EFFECT_HEAL_CRITERIA_PERCENT_DEFAULT )
						effectHealCriteriaPercent = data.HealConditionPercentage;
					if ( data.addedGoldRatio > SkillDataManager.INGAME_SKILL_EFFECT_CHARGE_GOLD_RATIO_DEFAULT )
						skillRewardRatio = data.addedGoldRatio;
					if ( data.addedPEBRatio > SkillDataManager.INGAME_SKILL_EFFECT_CHARGE_PEB_RATIO_DEFAULT )
						buffRewardRatio = data.addedPEBRatio;
					// Keys are added for every skill that grants them, but keyChargeLevel keeps
					// the S_Level of the last such skill; bombs follow the same pattern.
					if ( data.keyCount > 0 )
					{
						AddItem( InGameItemType.KEY, data.keyCount );
						keyChargeLevel = data.S_Level;
					}
					if ( data.bombCount > 0 )
					{
						AddItem( InGameItemType.BOMB, data.bombCount );
						bombChargeLevel = data.S_Level;
					}
					if ( data.RevivalCount > 0 )
						AddItem( InGameItemType.REVIVAL, data.RevivalCount );
					if ( data.CleanCount > 0 )
						AddItem( InGameItemType.CLEAN, data.CleanCount );
					if ( data.RevivalHPRatio > SkillDataManager.INGAME_SKILL_EFFECT_HEAL_HP_RATIO_DEFAULT )
						effectHealHPRatio = data.RevivalHPRatio;
					// Unlike the other values, the detect count adds up across all skills.
					if ( data.DetectGoodCount > 0 )
						detectGoodCount += data.DetectGoodCount;

					// Each entry is keyed by the mask value ANDed with this skill's flags, and a
					// later skill with the same bits overwrites it. The lookups further down use
					// the same masked value as the key.
					foreach ( int value in GameDB.Skills.ALL_PARTNER_EFFECTS )
					{
						int testFlag = data.skillEffectFlags & value;
						if ( testFlag != 0 )
							passiveEffects[ testFlag ] = data;
					}

					// Active skill effect
					MonsterLogic.MobType affected = data.AffectedEnemyType();
					// The last skill that names a non-None enemy type sets both the type and its
					// damage ratio.
					if ( affected != MonsterLogic.MobType.None )
					{
						mostAffected = affected;
						mostAffectedRatio = data.DamageRatio;
					}
				}
				else
					Logger.Instance.LOG_ERROR( "Cannot get passive data: skillIndex = " + usValue );

		// The partner is added to its owner before the attack parameters and AI are built.
		own.AddPartner( this );

		defaultAttackParameter = new Parameter.ParameterForAttack();
		// The owner's Parameter component fills in the partner's default attack parameters.
		ownerPlayerLogic.GetComponent<Parameter>().SetDefaultPartnerParameter( defaultAttackParameter );

		// Initialize AI
		bool	useJumpForMove = InitializeAIState( "AST_pt_0_move", own );

		// The root group is stored in partnerRootGroup. Its child groupMain receives the regular
		// move/attack groups and every skill-driven registration below.
		AIStateGroup	parentGroup = new AIStateGroup( this, "AISG_partner" );
		partnerRootGroup = parentGroup;
		AIStateGroup	groupMain = new AIStateGroup( this, "AISG_main_logic" );
		parentGroup.AddSubState( groupMain );

		// initialize specific state
		AIStateGroup group1 = groupMain;
		InitializeAIStateGroup_Regular( group1 );

		// setup skill event
		int effectBits;
		// Every block below follows one pattern: mask the combined flags for one effect, fetch the
		// skill that supplied those bits, and register that effect. Several effects share
		// RegisterPassiveEffect.
		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_HP_DETECT_ENEMY;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterHPDetectEnemy( ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_HIT_TANK;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterHitTanker( ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_ATTACK_TANKER_PLUS;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterAttackAssistant( group1, ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_HEAL_KEY;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterHealItem( group1, ref skillData, InGameItemType.KEY );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_HEAL_BOMB;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterHealItem( group1, ref skillData, InGameItemType.BOMB );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_HEAL_PEB;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterHealPEB( group1, ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_HP_POTION_USE;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			// The HP-potion effect receives the revival HP ratio collected in the loop and the
			// revival skill ID from the shared game data.
			RegisterPartnerHealHP( group1, ref skillData, effectHealHPRatio, GameDB.Instance.GetOtherData().revivalSkillID );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_POTENTIAL_UP;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterPassiveEffect( ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_SORC_ATK_UP;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterIncreaseAttack( group1, ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_SASSIN_AVOID;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterPassiveEffect( ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_TANKER_DEF_UP;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterIncreaseDefence( ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_STAT_UP_1;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterPassiveEffect( ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_STAT_UP_2;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterPassiveEffect( ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_STAT_UP_3;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterPassiveEffect( ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_DETECT_ENEMY;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterDetectEnemy( ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_DETECT_TRAP;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterDetectTrap( group1, ref skillData );
		}

		effectBits = partnerSkillEffectFlags & GameDB.Skills.SE_DETECT_GOOD;
		if ( effectBits != 0 )
		{
			GameDB.Skills skillData = passiveEffects[ effectBits ];
			RegisterDetectGood( group1, ref skillData );
		}

		// Extra damage is registered only when some skill named an affected enemy type.
		if ( mostAffected != MonsterLogic.MobType.None )
			RegisterExtraDamageRatio( group1, mostAffected, mostAffectedRatio );

		// Finish AI-state
		SetRootAIState( parentGroup );
	}

	/// <summary>
	/// Adds a skill button for this partner.
	/// </summary>
	/// <param name="skillData"></param>
	/// <param name="actionIndex"></param>
	/// <param name="inputIndex"></param>
	void OnSkillReady( ref GameDB.Skills skillData, ActionIndex actionIndex, int inputIndex = 0 )
	{
		// The texture index is S_Level minus one, clamped to the array bounds. For example, with 3
		// backgrounds, level 0 or 1 gives index 0 and level 5 gives min(4, 2) = 2.
		string skillTextureID = CONSTANTS.ACTIVE_SKILL_BACKGROUND[UnityEngine.Mathf.Min( UnityEngine.Mathf.Max( skillData.S_Level - 1, 0 ), CONSTANTS.ACTIVE_SKILL_BACKGROUND.Length - 1 )];
		InGameSkillManager skillManager = InGameUIControl.GetGlobalInstance().SkillManager;
		// The button is keyed by this partner and its gameDB_ID and uses the skill's cool time.
		skillManager.AddSkillButton( this, this.gameDB_ID, skillData.CoolTime, actionIndex, inputIndex, true );
	}

	/// <summary>
	/// Only the host or a client-only session removes the partner from the local player's list.
	/// Removal from the stage is a separate step, done only when requested.
	/// </summary>
	void	DestroyHandler( bool removeFromStage = false )
	{
		if ( MainManager.Instance.clientOnly || Network.Instance.isHost )
		{
			PlayerLogic own = (PlayerLogic)this.stageObject.GetMyPlayer();
			own.RemovePartner(this);
		}

		if ( removeFromStage )
			stageObject.RemoveStageObject( objectIndex, true, true );
	}

	/// <summary>
	/// Cleanup runs only when the base call reports that the partner is dead, and that result is
	/// passed back to the caller unchanged.
	/// </summary>
	public override bool BeDead()
	{
		bool	originalState = base.BeDead();
		if ( originalState )
		{
			DestroyHandler( false );

			// The partner at index 0 ends the game: its keep-alive coroutine is stopped and the
			// stage finishes with GameOver.
			if ( partnerIndex == 0 ) {
				StopCoroutine("CKeepAlive");
				stageObject.EndGame( CompleteType.GameOver, 0 );
			}
			else if ( cd37e75db7726ec7f0e1c90fc6422dc37 )
			{
				// UI_OFF is called with false because DestroyHandler has already run above, so the
				// partner is hidden but not removed from the stage.
				Logger.Instance.DE_LOG("Good O destroyed：" + this.name);
				StopCoroutine("CKeepAlive");
				SetVisible( false );
				UI_OFF( false );
			}
		}

		return originalState;
	}

	/// <summary>
	/// Off overlapOK object.
	/// </summary>
	public void	UI_OFF( bool removeUI = true )
	{
		// Passing true also runs DestroyHandler(true), which removes the partner from its owner
		// and from the stage.
		Logger.Instance.DE_LOG("PartnerLogic UI_OFF : " + name);

		if ( removeUI )
		{
			DestroyHandler( true );
		}

		// Closes this partner's skill buttons, then clears the AI and sets the logic state to
		// NONE.
		inGameUIControl.SkillManager.CloseForPartner( this, true );

		// Deactive AI object
		ResetAIState();
		state = AbstractLogic.LogicState.NONE;
		float delay = 0.5f;
		// The calls are spaced 0.5 seconds apart. With 3 failed chat texts, the timer fires at 0.5
		// and 1.0, SendNetworkState at 1.5 and ReviveNetwork at 2.0. With none (or a list of one
		// or fewer), those two run at 0.5 and 1.0.
		if ( failedChatTexts != null )
		{
			failedChatIndex = 0;
			for ( int i = 1; i < failedChatTexts.Count; ++i )
			{
				// Unity's Invoke finds the method by its string name, so renaming a target method
				// stops the call without a compile error.
				Invoke( "SendRecvNetworkPacket_Timer", delay );
				delay += 0.5f;
			}
		}

		Invoke( "SendNetworkState", delay );
		delay += 0.5f;
		Invoke( "ReviveNetwork", delay );
	}

	/// <summary>
	/// Do the after process of attack.
	/// </summary>
	/// <param name="target">Target.</param>
	protected override void OutOfRangeAfterAttack( AbstractLogic target )
	{
		// A Unity object converts to false when null or destroyed, so no movement is attempted for
		// such a target.
		if ( target )
		{
			Vector3		proper;
			// The partner moves only if a suitable spot within attack range of the target is
			// found; otherwise it stays where it is.
			if ( AIStateFindEnemyForPlayer.CanProperDestinationToTarget( this, GetRange(), target, out proper ) )
			{
				StartMoveTo( proper, false, 0.0f, false );
			}
		}
	}

	/// <summary>
	/// The state argument is ignored here. Trap damage is linked to the owner before the received
	/// HP is applied.
	/// </summary>
	public override void SetNetworkState( int state, int hp )
	{
		if ( GetTrapCount() > 0 )
		{
			ConnectTrapDamageWithPlayer( ownerPlayerLogic );
		}
		SetHP( hp, false );
	}
	/// <summary>
	/// Damage is applied only while the partner is alive and the received hp is non-negative; the
	/// state argument is ignored.
	/// </summary>
	public override void ChangeNetworkState( int state, int hp, int damage )
	{
		if ( !IsDead() )
		{
			if ( hp >= 0 )
				ReceiveDamage( hp, damage, null, 0, 0.0f );
		}
	}
}
