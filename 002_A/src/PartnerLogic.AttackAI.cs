/*
 * Builds and stores skill-driven state-machine trees for a companion character, and rebuilds its
 * stats from a default or owner-copied parameter set. Both builders follow the same sequence. They
 * derive an action index from the skill ID and build a root group whose only child is a
 * cooldown-and-chase group. They then wire distance and timer transitions to ready, attack and
 * return groups, and finally store the tree in backupAIDataMap under that index before calling
 * CreateAIWithParameterInfo. The selection builder reads every switch from a caller-supplied bit
 * field. The other builder tests only class constants, so its switches are the same on every call.
 */
using UnityEngine;

public partial class PartnerLogic : CharacterLogic
{
	/// <summary>
	/// Each behaviour switch here is one bit of skillEffectFlagForSelection tested with a mask, so
	/// the same bit field fixes the chase, attack, timer and link options for this skill's whole
	/// tree.
	/// </summary>
	void CreateAttackAIWithSelection(ref GameDB.Skills skillData, int skillEffectFlagForSelection)
	{
		// This one index is used for the skill command, the enemy-attack check and the
		// backupAIDataMap key, so all three refer to the same action.
		ActionIndex actionIndex = SkillLogic.GetActionIndexFromSkillDB(skillData.ID);
		AbstractSingleton<Logger>.Instance.DE_LOG("CreateAttackAIWithSelection: " + this.name + " starts with actionIndex: " + actionIndex + " flag: " + skillEffectFlagForSelection);
		
		// Only attackUnableGroup is added as a child of this root; the other groups are referenced
		// only as link targets of transitions.
		AIStateGroup mainGroup = new AIStateGroup(this, "AI state root");
		
		AIStateGroup attackUnableGroup = new AIStateGroup(this, "AttackUnableRootGroup");
		// Added as an initial command, so the cooldown is attached to entry into the group rather
		// than to its regular command list.
		attackUnableGroup.AddInitialCommand(new AIStateCommandSkillCoolDown(this));
		
		// Restores the AI and then cancels the cooldown, in that order; the group is reached only
		// as the link target of the enemy-attack check.
		AIStateGroup attackedReturnGroup = new AIStateGroup(this, "AttackedReturnGroup");
		attackedReturnGroup.AddCommand(new AIStateCommandRestoreAI(this));
		attackedReturnGroup.AddCommand(new AIStateCommandCancelSkillCoolDown(this));
		mainGroup.AddChildState(attackUnableGroup);
		
		// The only-attacked option and the two link options below come from three separate flag
		// bits, and the check runs on the typical skill-logic interval.
		AIStateTransitionCheckAttackEnemy transition_checkEnemyAttack_onReady = new AIStateTransitionCheckAttackEnemy(
			"CheckEnemyAttack_onReady", "ﾌｧｲﾔｰﾎﾞｰﾙ", actionIndex, (skillEffectFlagForSelection & FLAG_ATTACK_ONLY_ATTACKED) != 0,
			(UpdateInterval)ConstantUtility.CycleTypicalSkillActionLogicIntervalDuration);
		transition_checkEnemyAttack_onReady.SetupLink(attackedReturnGroup, (skillEffectFlagForSelection & FLAG_ATTACK_HAS_CONDITION_AFTER_ATTACK) != 0,
			(skillEffectFlagForSelection & FLAG_ATTACK_NO_TRANSITION_END) != 0);
		attackUnableGroup.AddTransition(transition_checkEnemyAttack_onReady);
		
		// The chase distance is AR scaled by the default ratio; for example, AR 10 with a ratio of
		// 0.5 would pass 5.
		AIStateChaseTarget chasePlayer = new AIStateChaseTarget(this, ConstantUtility.AIStateNameChase, "PlayerLogic", skillData.AR * ConstantUtility.AIStateChaseSkillDistanceRatioDefault, 
			(skillEffectFlagForSelection & FLAG_CHASE_NO_SIDE_MOVE) != 0, (AIStateChaseTarget.ChaseType)(skillEffectFlagForSelection & FLAG_CHASE_TYPE));
		attackUnableGroup.AddChildState(chasePlayer);
		
		AIStateGroup attackReadyGroup = new AIStateGroup(this, "AttackReadyGroup");
		// AR_OF_SELF with a null name; the no-target switch comes from FLAG_ATTACK_NO_TARGET.
		attackReadyGroup.AddCommand(new AIStateCommandSetAttackTarget(this, ownerPlayerLogic.GetComponent<NetworkObject>(), (skillEffectFlagForSelection & FLAG_ATTACK_NO_TARGET) != 0, AIStateCommandSetAttackTarget.TargetType.AR_OF_SELF, null));
		attackReadyGroup.AddCommand(new AIStateCommandSetSkill(this, actionIndex));
		// Receives the same transition instance registered on attackUnableGroup, so the ready
		// group can turn off that enemy-attack check.
		attackReadyGroup.AddCommand(new AIStateCommandDeactivateCondition(this, transition_checkEnemyAttack_onReady));
		
		AIStateAttack attackSkill = new AIStateAttack(this, ConstantUtility.AIStateNameAttack, (skillEffectFlagForSelection & FLAG_ATTACK_NO_COST) != 0,
			(skillEffectFlagForSelection & FLAG_ATTACK_REALLY_NO_COST) != 0);
		attackReadyGroup.AddChildState(attackSkill);
		
		// The three chat texts are looked up once here, so the balloon shows the text as resolved
		// when the tree was built.
		string[] hoverText = {
			AbstractSingleton<GameDB>.Instance.GetText(skillData.Action1ChatKey),
			AbstractSingleton<GameDB>.Instance.GetText(skillData.Action2ChatKey),
			AbstractSingleton<GameDB>.Instance.GetText(skillData.Action3ChatKey),
		};
		
		AIStateGroup hoverAndAttack = new AIStateGroup(this, "hoverAndAttack");
		hoverAndAttack.AddInitialCommand(new AIStateCommandAction(this, ActionIndex.RIVAIL, (skillEffectFlagForSelection & FLAG_REACTION_PLAY_NO_STAND_UP) != 0));
		hoverAndAttack.AddInitialCommand(new AIStateCommandShowChatBalloon(this, hoverText));
		
		AIStateGroup returnAIState = new AIStateGroup(this, "ReturnAIState");
		// The reset reuses the FLAG_CHASE_NO_SIDE_MOVE bit that also set the chase's side-move
		// option.
		returnAIState.AddInitialCommand(new AIStateCommandResetVariable(this, "PlayerLogic", (skillEffectFlagForSelection & FLAG_CHASE_NO_SIDE_MOVE) != 0));
		returnAIState.AddInitialCommand(new AIStateCommandRestoreAI(this));
		
		// Both distance transitions on chasePlayer use the raw AR, not the scaled chase distance.
		// They differ only in which flag bits set reverse and cycle, and one links to
		// attackReadyGroup while the other links back to chasePlayer.
		AIStateTransitionDistance transition_lessThanSkillDistance = new AIStateTransitionDistance("PlayerLogic", skillData.AR, (skillEffectFlagForSelection & FLAG_TRANSITION_DISTANCE_REVERSE) != 0,
			(skillEffectFlagForSelection & FLAG_TRANSITION_DISTANCE_CYCLE) != 0);
		transition_lessThanSkillDistance.SetupLink(attackReadyGroup, (skillEffectFlagForSelection & FLAG_LINK_CHECK_CONDITION_NOW) != 0,
			(skillEffectFlagForSelection & FLAG_LINK_NO_DEACTIVATE) != 0);
		chasePlayer.AddTransition(transition_lessThanSkillDistance);
		
		AIStateTransitionDistance transition_overThanSkillDistance = new AIStateTransitionDistance("PlayerLogic", skillData.AR, (skillEffectFlagForSelection & FLAG_TRANSITION_DISTANCE_REVERSE2) != 0,
			(skillEffectFlagForSelection & FLAG_TRANSITION_DISTANCE_CYCLE2) != 0);
		transition_overThanSkillDistance.SetupLink(chasePlayer, (skillEffectFlagForSelection & FLAG_LINK_CHECK_CONDITION_NOW2) != 0,
			(skillEffectFlagForSelection & FLAG_LINK_NO_DEACTIVATE2) != 0);
		chasePlayer.AddTransition(transition_overThanSkillDistance);
		
		// Both timers share the attack-ready maximum, so ready→hover and hover→return each wait
		// the same interval.
		AIStateTransitionTime transition_attackReadyWaitTimer = new AIStateTransitionTime((UpdateInterval)ConstantUtility.AIStateWaitOnAttackReadyTimeMax);
		transition_attackReadyWaitTimer.SetupLink(hoverAndAttack, (skillEffectFlagForSelection & FLAG_TIME_TRANSITION_REVERSE) != 0,
			(skillEffectFlagForSelection & FLAG_TIME_TRANSITION_NO_DEACTIVATE) != 0);
		attackReadyGroup.AddTransition(transition_attackReadyWaitTimer);
		
		AIStateTransitionTime transition_hoverAndAttackWaitTimer = new AIStateTransitionTime((UpdateInterval)ConstantUtility.AIStateWaitOnAttackReadyTimeMax);
		transition_hoverAndAttackWaitTimer.SetupLink(returnAIState, (skillEffectFlagForSelection & FLAG_RELEASE_TIME_TRANSITION_REVERSE) != 0,
			(skillEffectFlagForSelection & FLAG_RELEASE_TIME_TRANSITION_NO_DEACTIVATE) != 0);
		hoverAndAttack.AddTransition(transition_hoverAndAttackWaitTimer);
		
		// The entry is keyed by action index, so a second build for the same action stores under
		// the same key.
		backupAIDataMap[actionIndex] = new BackupAIData(mainGroup, skillEffectFlagForSelection);
		
		// HoverGUIを作成しておき、出現のタイミングは他に任せる
		stageObject.PreCreateSelectionGUI();
		
		// Only the FLAG_ATTACK_PARAMETER bits are passed on.
		CreateAIWithParameterInfo(ref skillData, actionIndex, skillEffectFlagForSelection & FLAG_ATTACK_PARAMETER);
	}
	/// <summary>
	/// Builds a fuller tree than the selection variant. After the ready group, an attacking group
	/// runs an action group that links back and forth with a follow-up chase, and leaves to the
	/// return group on the skill duration or a skill-effect check. Every flag test uses constants
	/// only.
	/// </summary>
	void	CreateAttackAIWithNewAIStates(ref GameDB.Skills skillData)
	{
		ActionIndex actionIndex = SkillLogic.GetActionIndexFromSkillDB(skillData.ID);
		AbstractSingleton<Logger>.Instance.DE_LOG("CreateAttackAIWithNewAIStates: " + this.name + " starts with actionIndex: " + actionIndex);
		
		AIStateGroup mainGroup = new AIStateGroup(this, "AI state root");
		
		AIStateGroup attackUnableGroup = new AIStateGroup(this, "AttackUnableRootGroup");
		attackUnableGroup.AddInitialCommand(new AIStateCommandSkillCoolDown(this));
		
		AIStateGroup attackedReturnGroup = new AIStateGroup(this, "AttackedReturnGroup");
		// This reset runs before RestoreAI and the cooldown cancel, so the target variable is
		// cleared first on this path.
		attackedReturnGroup.AddCommand(new AIStateCommandResetVariable(this, "PlayerLogic", (FLAG_CHASE_NO_SIDE_MOVE & FLAG_ATTACK_NO_TARGET) != 0));
		attackedReturnGroup.AddCommand(new AIStateCommandRestoreAI(this));
		attackedReturnGroup.AddCommand(new AIStateCommandCancelSkillCoolDown(this));
		mainGroup.AddChildState(attackUnableGroup);
		
		// The variable has the base check type but holds the fear-check subtype, which also takes
		// the owner and the attack state name.
		AIStateTransitionCheckAttackEnemy transition_checkEnemyAttack_onReady = new AIStateTransitionCheckFearEnemy(
			ownerPlayerLogic, ConstantUtility.AIStateNameAttack, "ファイヤーボール", actionIndex, (FLAG_ATTACK_ONLY_ATTACKED & FLAG_ATTACK_ONLY_ATTACKED) != 0,
			(UpdateInterval)ConstantUtility.CycleTypicalSkillActionLogicIntervalDuration);
		transition_checkEnemyAttack_onReady.SetupLink(attackedReturnGroup, (FLAG_ATTACK_HAS_CONDITION_AFTER_ATTACK & FLAG_ATTACK_HAS_CONDITION_AFTER_ATTACK) != 0,
			(FLAG_ATTACK_NO_TRANSITION_END & FLAG_ATTACK_NO_TRANSITION_END) != 0);
		attackUnableGroup.AddTransition(transition_checkEnemyAttack_onReady);
		
		// This overload takes the chase type before the distance and names no target.
		AIStateChaseTarget chasePlayer = new AIStateChaseTarget(this, ConstantUtility.AIStateNameChase, AIStateChaseTarget.ChaseType.CHASE, skillData.AR * ConstantUtility.AIStateChaseSkillDistanceRatioDefault);
		attackUnableGroup.AddChildState(chasePlayer);
		
		AIStateGroup attackReadyGroup = new AIStateGroup(this, "AttackReadyGroup");
		// Two target commands are added in order: NO_TARGET first, then SPECIFIED_PLAYER with the
		// "PlayerLogic" name.
		attackReadyGroup.AddCommand(new AIStateCommandSetAttackTarget(this, ownerPlayerLogic.GetComponent<NetworkObject>(), (FLAG_ATTACK_NO_TARGET & FLAG_ATTACK_NO_TARGET) != 0, AIStateCommandSetAttackTarget.TargetType.NO_TARGET, null));
		attackReadyGroup.AddCommand(new AIStateCommandSetAttackTarget(this, ownerPlayerLogic.GetComponent<NetworkObject>(), (FLAG_ATTACK_NO_TARGET & FLAG_ATTACK_NO_TARGET) != 0, AIStateCommandSetAttackTarget.TargetType.SPECIFIED_PLAYER, "PlayerLogic"));
		attackReadyGroup.AddCommand(new AIStateCommandSetSkill(this, actionIndex));
		attackReadyGroup.AddCommand(new AIStateCommandDeactivateCondition(this, transition_checkEnemyAttack_onReady));
		
		AIStateAttack attackSkill = new AIStateAttack(this, ConstantUtility.AIStateNameAttack, (FLAG_ATTACK_NO_COST & FLAG_ATTACK_NO_COST) != 0,
			(FLAG_ATTACK_REALLY_NO_COST & FLAG_ATTACK_REALLY_NO_COST) != 0);
		attackReadyGroup.AddChildState(attackSkill);
		
		AIStateGroup attackingGroup = new AIStateGroup(this, "AttackingGroup");
		AIStateGroup actionGroup = new AIStateGroup(this, "ActionGroup");
		actionGroup.AddInitialCommand(new AIStateCommandAction(this, ActionIndex.RIVAIL, (FLAG_REACTION_PLAY_NO_STAND_UP & FLAG_REACTION_PLAY_NO_STAND_UP) != 0));
		attackingGroup.AddChildState(actionGroup);
		
		// The distance here is the ratio alone, not multiplied by AR as at 107; this chase is
		// referenced only as a timer link target.
		AIStateChaseTarget chaseAfterAction = new AIStateChaseTarget(this, "ChaseAfterAction", "PlayerLogic", ConstantUtility.AIStateChaseSkillDistanceRatioDefault,
			(FLAG_CHASE_NO_SIDE_MOVE & FLAG_CHASE_NO_SIDE_MOVE) != 0, AIStateChaseTarget.ChaseType.CHASE);
		
		AIStateGroup returnAIState = new AIStateGroup(this, "ReturnAIState");
		// The reset goes in the regular command list while RestoreAI is an initial command, so the
		// two sit in different lists of the group.
		returnAIState.AddCommand(new AIStateCommandResetVariable(this, "PlayerLogic", (FLAG_CHASE_NO_SIDE_MOVE & FLAG_CHASE_NO_SIDE_MOVE) != 0));
		returnAIState.AddInitialCommand(new AIStateCommandRestoreAI(this));
		
		AIStateTransitionDistance transition_lessThanSkillDistance = new AIStateTransitionDistance(skillData.AR, (FLAG_TRANSITION_DISTANCE_REVERSE & FLAG_TRANSITION_DISTANCE_REVERSE) != 0,
			(FLAG_TRANSITION_DISTANCE_CYCLE & FLAG_TRANSITION_DISTANCE_CYCLE) != 0, ownerPlayerLogic);
		transition_lessThanSkillDistance.SetupLink(attackReadyGroup, (FLAG_LINK_CHECK_CONDITION_NOW & FLAG_LINK_CHECK_CONDITION_NOW) != 0,
			(FLAG_LINK_NO_DEACTIVATE & FLAG_LINK_NO_DEACTIVATE) != 0);
		chasePlayer.AddTransition(transition_lessThanSkillDistance);
		
		AIStateTransitionDistance transition_overThanSkillDistance = new AIStateTransitionDistance(skillData.AR, (FLAG_TRANSITION_DISTANCE_REVERSE2 & FLAG_TRANSITION_DISTANCE_REVERSE2) != 0,
			(FLAG_TRANSITION_DISTANCE_CYCLE2 & FLAG_TRANSITION_DISTANCE_CYCLE2) != 0, ownerPlayerLogic);
		transition_overThanSkillDistance.SetupLink(chasePlayer, (FLAG_LINK_CHECK_CONDITION_NOW2 & FLAG_LINK_CHECK_CONDITION_NOW2) != 0,
			(FLAG_LINK_NO_DEACTIVATE2 & FLAG_LINK_NO_DEACTIVATE2) != 0);
		chasePlayer.AddTransition(transition_overThanSkillDistance);
		
		AIStateTransitionTime transition_attackReadyWaitTimer = new AIStateTransitionTime((UpdateInterval)ConstantUtility.AIStateWaitOnAttackReadyTimeMax);
		transition_attackReadyWaitTimer.SetupLink(attackingGroup, (FLAG_REACTION_PLAY_NO_STAND_UP & FLAG_RELEASE_TIME_TRANSITION_REVERSE) != 0, (FLAG_REACTION_PLAY_NO_STAND_UP & FLAG_RELEASE_TIME_TRANSITION_NO_DEACTIVATE) != 0);
		attackReadyGroup.AddTransition(transition_attackReadyWaitTimer);
		
		// actionGroup and chaseAfterAction link to each other with timers of equal length, forming
		// a cycle of links inside the attacking phase.
		AIStateTransitionTime transition_returnAIReturnTimer = new AIStateTransitionTime((UpdateInterval)ConstantUtility.AIStateWaitOnAttackUnableTimeMax);
		transition_returnAIReturnTimer.SetupLink(chaseAfterAction, (FLAG_AI_RETURN_TRANSITION_REVERSE & FLAG_AI_RETURN_TRANSITION_REVERSE) != 0, (FLAG_AI_RETURN_TRANSITION_NO_DEACTIVATE & FLAG_AI_RETURN_TRANSITION_NO_DEACTIVATE) != 0);
		actionGroup.AddTransition(transition_returnAIReturnTimer);
		
		AIStateTransitionTime transition_returnAIReturnTimer2 = new AIStateTransitionTime((UpdateInterval)ConstantUtility.AIStateWaitOnAttackUnableTimeMax);
		transition_returnAIReturnTimer2.SetupLink(actionGroup, (FLAG_AI_RETURN_TRANSITION_REVERSE & FLAG_AI_RETURN_TRANSITION_REVERSE) != 0, (FLAG_AI_RETURN_TRANSITION_NO_DEACTIVATE & FLAG_AI_RETURN_TRANSITION_NO_DEACTIVATE) != 0); 
		chaseAfterAction.AddTransition(transition_returnAIReturnTimer2);
		
		// The skill's own Duration is passed without the UpdateInterval cast used by the other
		// timers.
		AIStateTransitionTime transition_returnAIReturnTimer3 = new AIStateTransitionTime(skillData.Duration);
		transition_returnAIReturnTimer3.SetupLink(returnAIState, (FLAG_AI_RETURN_TRANSITION_REVERSE & FLAG_AI_RETURN_TRANSITION_REVERSE) != 0, (FLAG_AI_RETURN_TRANSITION_NO_DEACTIVATE & FLAG_AI_RETURN_TRANSITION_NO_DEACTIVATE) != 0);
		attackingGroup.AddTransition(transition_returnAIReturnTimer3);
		
		// attackingGroup gets a second link to returnAIState, so either the duration timer or this
		// skill-effect check can lead there.
		AIStateTransitionCheckSkillEffect transition_isSkillEffective = new AIStateTransitionCheckSkillEffect("PlayerLogic", FLAG_AI_RETURN_IDENTIFIER,
			(FLAG_AI_RETURN_TARGET_IS_OWNER & FLAG_AI_RETURN_TARGET_IS_OWNER) != 0, (FLAG_AI_RETURN_ON_BATTLE & FLAG_AI_RETURN_ON_BATTLE) != 0);
		transition_isSkillEffective.SetupLink(returnAIState, (FLAG_AI_RETURN_TRANSITION_REVERSE & FLAG_AI_RETURN_TRANSITION_REVERSE) != 0,
			(FLAG_AI_RETURN_TRANSITION_NO_DEACTIVATE & FLAG_AI_RETURN_TRANSITION_NO_DEACTIVATE) != 0);
		attackingGroup.AddTransition(transition_isSkillEffective);
		
		// The stored flag is FLAG_ATTACK_REALLY_NO_COST alone, not a caller value.
		backupAIDataMap[actionIndex] = new BackupAIData(mainGroup, FLAG_ATTACK_REALLY_NO_COST);
		
		CreateAIWithParameterInfo(ref skillData, actionIndex, FLAG_ATTACK_PARAMETER & FLAG_ATTACK_PARAMETER);
	}
	
	protected override void RefreshParameterBody()
	{
		// The base refresh runs first; the branches below then overwrite parts of
		// parameter, so moving this call after them would undo their changes.
		base.RefreshParameterBody();
		
		// The reserved-parameter check comes first, so when both bits are set, the owner-copy
		// branch is skipped.
		if ((partnerSkillEffectFlags & FLAG_USE_RESERVED_PARAMETER) != 0)
		{
			defaultAttackParameter.ApplyTo(parameter);
		}
		else if ((partnerSkillEffectFlags & FLAG_COPY_OWNER_PARAMETER) != 0)
		{
			// オーナーの同パラメータをコピーする
			int copyParameter = ownerCopyParameter;
			// The default set is applied before the owner's value, so the copied skill parameter
			// overlays the defaults rather than the base refresh.
			defaultAttackParameter.ApplyTo(parameter);
			parameter.ApplySkillParameter(copyParameter);
			// The companion keeps its current HP after the parameter copy, held within the copied
			// max HP.
			parameter.SetCurrentHP(parameter.GetHP());
			// Only the copy branch resets Ratio_MHP, after HP is set; the reserved branch leaves
			// it as ApplyTo leaves it.
			parameter.Ratio_MHP = Parameter.BASE_VALUE_NO_CHANGE;
		}
	}
	
	/// <summary>
	/// The item goes into the partner's own items, with no mission item; count is passed on unchecked.
	/// </summary>
	void AddItem(InGameItemType itemType, int count)
	{
		base.AddInstanceItem(itemType, count);
	}
	/// <summary>
	/// Adds a default-ratio chase child to the given group and a timer on the group that links back
	/// to the same group.
	/// </summary>
	void CreateReturnAIWhenMiss(AIStateGroup targetGroup)
	{
		AIStateChaseTarget chasePlayer = new AIStateChaseTarget(this, "ReturnChase", AIStateChaseTarget.ChaseType.CHASE, ConstantUtility.AIStateChaseSkillDistanceRatioDefault);
		targetGroup.AddChildState(chasePlayer);
		
		AIStateTransitionTime transition = new AIStateTransitionTime((UpdateInterval)ConstantUtility.AIStateWaitOnAttackUnableTimeMax);
		// The link targets the group that owns the transition, with both link options off.
		transition.SetupLink(targetGroup, false, false);
		targetGroup.AddTransition(transition);
	}
}
