/*
 * Builds three branches of a partner's AI state graph under a caller-supplied parent group:
 * hunting one mob type, unlocking a target of an item type, and going to a trainer. Each branch
 * adds an entry transition to the parent and a group that runs a command setting a target
 * variable, then hands off to a chase state. Timed or distance-checked transitions lead from the
 * chase to action groups. The states exchange targets only through PARTNER parameter keys. All
 * three branches also watch PARAM_KILLMOB_TARGET to jump back to the parent group.
 */
using UnityEngine;

public partial class PartnerLogic : CharacterLogic
{
	/// <summary>
	/// searchRange is both the chase range and the arrival distance, so the attack is entered at
	/// the same range the chase closes to. Process has no path to attack; it leaves only through
	/// its own lost-target check back to the parent.
	/// </summary>
	void CreateKillMobState (AIStateGroup parentGroup,MonsterLogic.MobType monsterType, float searchRange = 1f)
	{
			AbstractSingleton<Logger>.Instance.DE_LOG ("Create Kill Mob State:"+name);
			AIStateGroup chase_clear = new AIStateGroup(this,"Group_ChaseKillMob");
			// Polls at the shared typical skill-action interval, the same period the three arrival
			// checks below use.
			AIStateTransitionCheckKillMob check_mob = new AIStateTransitionCheckKillMob(ownerPlayerLogic,ConstantUtility.CycleTypicalSkillActionLogicIntervalDuration,monsterType);
			check_mob.AddState(chase_clear,true,Color.magenta);
			parentGroup.AddTransitions(check_mob);
      // Returns from the chase group to the parent based on the kill-mob variable, the same key
      // the command below writes.
      AIStateTransitionCheckVariable check_var = new AIStateTransitionCheckVariable(PARTNER.PARAM_KILLMOB_TARGET,true,true);
			check_var.AddState(parentGroup,true,Color.red);
			chase_clear.AddTransitions(check_var);
			// Writes the target that the chase, the look-at, the kill command and every arrival
			// check read by PARAM_KILLMOB_TARGET.
			chase_clear.AddCommands(new AIStateCommandSetKillMobTarget(this,ownerPlayerLogic,PARTNER.PARAM_KILLMOB_TARGET,monsterType));
			AIStateChaseTarget chase = new AIStateChaseTarget(this,PARTNER.STATE_CHASE_TARGET,PARTNER.PARAM_KILLMOB_TARGET,searchRange,true);
			chase_clear.AddTransitions(chase);

			AIStateGroup process = new AIStateGroup(this,PARTNER.STATE_PROCESS_ACTION);
			process.AddCommands(new AIStateCommandAction(this,ActionIndex.IDLE_BATTLE,true));
			process.AddCommands(new AIStateCommandLookAt(this,PARTNER.PARAM_KILLMOB_TARGET,AIStateCommandLookAt.LookAtMode.Enemy));

			AIStateGroup attack = new AIStateGroup(this,PARTNER.STATE_PROCESS_ATTACK);
			attack.AddCommands(new AIStateCommandKillMobTarget(this,PARTNER.PARAM_KILLMOB_TARGET,ownerPlayerLogic,searchRange));
      	// Built with false here and with true for the two exits back to the parent, with the key,
      	// range and interval otherwise unchanged.
      	AIStateTransitionCheckArrivedToUnlock check_target = new AIStateTransitionCheckArrivedToUnlock(ConstantUtility.CycleTypicalSkillActionLogicIntervalDuration,PARTNER.PARAM_KILLMOB_TARGET,searchRange,false);

			check_target.AddState (attack,true,Color.blue);
			chase.AddTransitions(check_target);
			// The chase has two outgoing transitions: the arrival check to attack, and this
			// timeout to the idle/look-at group.
			AIStateTransitionTime delay = new AIStateTransitionTime(ConstantUtility.AIStateWaitOnAttackUnableTimeMax);
			delay.AddState (process,true,Color.green);
			chase.AddTransitions (delay);

			// Uses the same maximum wait as the chase timeout, so attack also ends after that time
			// and returns to the parent.
			AIStateTransitionTime delay2 = new AIStateTransitionTime(ConstantUtility.AIStateWaitOnAttackUnableTimeMax);
			delay2.AddState (parentGroup,true,Color.blue);
			attack.AddTransitions(delay2);

			AIStateTransitionCheckArrivedToUnlock check_target_lost = new AIStateTransitionCheckArrivedToUnlock(ConstantUtility.CycleTypicalSkillActionLogicIntervalDuration,PARTNER.PARAM_KILLMOB_TARGET,searchRange,true);
			check_target_lost.AddState (parentGroup,true,Color.red);
			attack.AddTransitions(check_target_lost);

			AIStateTransitionCheckArrivedToUnlock check_target_lost_2 = new AIStateTransitionCheckArrivedToUnlock(ConstantUtility.CycleTypicalSkillActionLogicIntervalDuration,PARTNER.PARAM_KILLMOB_TARGET,searchRange,true);
			check_target_lost_2.AddState (parentGroup,true,Color.red);
			process.AddTransitions(check_target_lost_2);
	}

	/// <summary>
	/// Only reads skill: ID picks the action, ChaseCheckCycle the entry poll, AR the range, and
	/// RepeatCheckCycle and NextCheckTime the later checks.
	/// </summary>
	void CreateUnlockState (AIStateGroup parentGroup, ref GameDB.Skills skill, InGameItemType itemType)
	{
		ActionIndex action = SkillLogic.GetActionIndexFromSkillDB(skill.ID);
			AbstractSingleton<Logger>.Instance.DE_LOG ("Create Unlock State:"+name+" --- "+action);
			AIStateGroup state =new AIStateGroup(this,PARTNER.STATE_UNLOCK_COMMAND);
                              
      AIStateTransitionCheckUnlock.CheckOther otherCheck = AIStateTransitionCheckUnlock.CheckOther.NONE;
		// HAS_LESS wins when both bits are set. A mask with both bits gives JAIL, HAS_MORE alone
		// gives PROP, and neither gives NONE.
		if ((_unlockMask & (int)ClanSkillDB.UnlockType.HAS_LESS) != 0) {
		  otherCheck = AIStateTransitionCheckUnlock.CheckOther.JAIL;
		}
		else if((_unlockMask & (int)ClanSkillDB.UnlockType.HAS_MORE) != 0)
		{
		  otherCheck = AIStateTransitionCheckUnlock.CheckOther.PROP;
		}

		AIStateTransitionCheckUnlock check_parent = new AIStateTransitionCheckUnlock(ownerPlayerLogic,itemType,skill.ChaseCheckCycle,PARTNER.PARAM_UNLOCK_TARGET,otherCheck);
			check_parent.AddState(state,true);
				parentGroup.AddTransitions(check_parent);

			// Watches the kill-mob variable rather than the unlock one, so this branch exits on
			// the key the kill-mob branch uses.
			AIStateTransitionCheckVariable check_var = new AIStateTransitionCheckVariable(PARTNER.PARAM_KILLMOB_TARGET,true,true);
				check_var.AddState(parentGroup,true);
				state.AddTransitions(check_var);
  				
			// Gets the kill-mob key and the unlock key (passed twice), so it can use both
			// variables.
			state.AddCommands(new AIStateCommandSetUnlockTarget(this,ownerPlayerLogic,PARTNER.PARAM_KILLMOB_TARGET,PARTNER.PARAM_UNLOCK_TARGET,itemType,PARTNER.PARAM_UNLOCK_TARGET));

			// skill.AR also serves as the distance of all three arrival checks below.
			AIStateChaseTarget chase = new AIStateChaseTarget(this,PARTNER.STATE_CHASE_TARGET,PARTNER.PARAM_UNLOCK_TARGET,skill.AR,true);
			state.AddTransitions(chase);

			AIStateGroup process = new AIStateGroup(this,PARTNER.STATE_PROCESS_ACTION);
			process.AddCommands(new AIStateCommandAction(this,action,true));

			AIStateGroup process_unlock = new AIStateGroup(this,PARTNER.STATE_PROCESS_UNLOCK);
			process_unlock.AddCommands(new AIStateCommandUnlockTarget(this,PARTNER.PARAM_UNLOCK_TARGET,itemType));
			

			// Clears both variables. No transitions leave this group here.
			AIStateGroup restore = new AIStateGroup(this,"RestoreVariable");
			restore.AddCommands (new AIStateCommandResetVariable(this,PARTNER.PARAM_KILLMOB_TARGET));
			restore.AddCommands (new AIStateCommandResetVariable(this,PARTNER.PARAM_UNLOCK_TARGET));

			AIStateTransitionCheckArrivedToUnlock check_target = new AIStateTransitionCheckArrivedToUnlock(skill.RepeatCheckCycle,PARTNER.PARAM_UNLOCK_TARGET,skill.AR,false);

			check_target.AddState (process,true,Color.blue);
			chase.AddTransitions(check_target);
			// When it expires, the chase goes straight to the unlock command, skipping the
			// animation group. The animation group moves on to restore after the same
			// NextCheckTime.
			AIStateTransitionTime delay = new AIStateTransitionTime(skill.NextCheckTime);
			delay.AddState (process_unlock,true,Color.green);
			chase.AddTransitions (delay);

			AIStateTransitionTime delay2 = new AIStateTransitionTime(skill.NextCheckTime);
			delay2.AddState (restore,true,Color.blue);
			process.AddTransitions(delay2);


			AIStateTransitionCheckArrivedToUnlock check_target_lost = new AIStateTransitionCheckArrivedToUnlock(skill.RepeatCheckCycle,PARTNER.PARAM_UNLOCK_TARGET,skill.AR,false);
			check_target_lost.AddState (restore,true,Color.red);
			process.AddTransitions(check_target_lost);
			AIStateTransitionCheckArrivedToUnlock check_target_lost_2 = new AIStateTransitionCheckArrivedToUnlock(skill.RepeatCheckCycle,PARTNER.PARAM_UNLOCK_TARGET,skill.AR,false);
			check_target_lost_2.AddState (restore,true,Color.red);
			process_unlock.AddTransitions(check_target_lost_2);


	}

	/// <summary>
	/// Shares the entry and exit pattern of the unlock branch but keeps its target in
	/// PARAM_TRAIN_TARGET. It returns to the parent only through the kill-mob variable check.
	/// </summary>
	void CreateTrainState (AIStateGroup parentGroup, ref GameDB.Skills skill)
	{
		ActionIndex action = SkillLogic.GetActionIndexFromSkillDB(skill.ID);
			AbstractSingleton<Logger>.Instance.DE_LOG ("Create Train State:"+name+" --- "+action);
			AIStateGroup state =new AIStateGroup(this,PARTNER.STATE_PROCESS_TRAIN);
			AIStateTransitionCheckTrain check_parent = new AIStateTransitionCheckTrain(ownerPlayerLogic,skill.ChaseCheckCycle);
			check_parent.AddState(state,true);
			parentGroup.AddTransitions(check_parent);

			AIStateTransitionCheckVariable check_var = new AIStateTransitionCheckVariable(PARTNER.PARAM_KILLMOB_TARGET,true,true);
			check_var.AddState(parentGroup,true);
			state.AddTransitions(check_var);
  				
			state.AddCommands(new AIStateCommandSetTrainTarget(this,ownerPlayerLogic,PARTNER.PARAM_TRAIN_TARGET));

			AIStateChaseTarget chase = new AIStateChaseTarget(this,PARTNER.STATE_CHASE_TRAINER,PARTNER.PARAM_TRAIN_TARGET,skill.AR,true);
			state.AddTransitions(chase);

			AIStateGroup process = new AIStateGroup(this,PARTNER.STATE_TRAINER_ACTION);
			// Passes both a battle idle and a normal idle action to the command.
			process.AddCommands(new AIStateCommandAction(this,ActionIndex.IDLE_BATTLE,ActionIndex.IDLE_NORMAL,true));


			AIStateGroup restore = new AIStateGroup(this,"RestoreVariable");
			restore.AddCommands (new AIStateCommandResetVariable(this,PARTNER.PARAM_TRAIN_TARGET));

			// Takes no range or key, unlike the arrival checks of the other branches.
			AIStateTransitionCheckMoved check_target = new AIStateTransitionCheckMoved();
			check_target.AddState (process,true,Color.blue);
			chase.AddTransitions(check_target);

			// After NextCheckTime, moves to the group that clears only the train target.
			AIStateTransitionTime delay = new AIStateTransitionTime(skill.NextCheckTime);
			delay.AddState (restore,true,Color.blue);
			process.AddTransitions(delay);
	}
}
