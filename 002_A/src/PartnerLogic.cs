/*
 * Builds three branches of the partner's AI state graph, for detecting, rescuing and unlocking.
 * Each branch hangs off a parent state the caller supplies and reads its ranges, timings and flags
 * from one GameDB.Skills record. Every branch has the same shape: a check on the parent leads to a
 * chase group, which sets a target and holds a chase state. The chase state then hands off through
 * timed groups to a "Find target" group that resets "is_jailed". All three branches keep their
 * current target under that variable name.
 */
using UnityEngine;
using LitJson;


public partial class PartnerLogic : CharacterLogic
{
    /// <summary>
    /// Detection branch: the parent moves to "Chase Target" when the jail-detect check passes
    /// within range AR. A moved check ends the chase in "Detected target", which moves to "Find
    /// target" after NextCheckTime.
    /// </summary>
    private void SetupDetectionLogic(AIStateGroup parentState, ref GameDB.Skills skillDefinition)
    {
		ActionIndex actionIndex = SkillLogic.GetActionIndexFromSkillDB(skillDefinition.ID);
		Logger.Instance.DE_LOG("PartnerLogic:SetupAI attackRange:" + skillDefinition.ID + " actionIndex:" + actionIndex + " logic:" + base.name);
        AIStateGroup foundTargetState = new AIStateGroup(this, "Chase Target");

        AIStateTransitionCheckDetectJail checkEnemyInRange = new AIStateTransitionCheckDetectJail(ownerPlayerLogic, skillDefinition.AR, "is_chasing");
        // Each SetNextState flag here is a skill field compared with zero. For example, AR = 0
        // gives false both for this entry and for the return transition below.
        checkEnemyInRange.SetNextState(foundTargetState, skillDefinition.AR > 0, skillDefinition.ChaseCheckCycle);
        parentState.AddTransition(checkEnemyInRange);

        // This watches the same "is_jailed" variable that the target-setting command writes, so
        // the chase group can fall back to the parent state.
        AIStateTransitionCheckVariable checkNoJailed = new AIStateTransitionCheckVariable("is_jailed", skillDefinition.AR > 0, true);
        checkNoJailed.SetNextState(parentState, skillDefinition.AR > 0, skillDefinition.ChaseCheckCycle);
        foundTargetState.AddTransition(checkNoJailed);

        // The command gets both variable names. It links the "is_chasing" name used by the
        // parent's check with the "is_jailed" slot the chase state reads.
        foundTargetState.AddCommand(new AIStateCommandSetDetectTarget(this, ownerPlayerLogic, "is_jailed", "is_chasing"));
        // ChaseType is cast straight from the skill's integer, so the stored number must match an
        // AIStateChaseTarget.ChaseType member. A PreMovement of 1 becomes true and 0 becomes
        // false.
        AIStateChaseTarget aiChaseState = new AIStateChaseTarget(this, "Chase", "is_jailed", skillDefinition.AR, skillDefinition.PreMovement>0, (AIStateChaseTarget.ChaseType)skillDefinition.ChaseType);
        foundTargetState.AddStateChaseTarget(aiChaseState);

        AIStateGroup atkFoundTargetState = new AIStateGroup(this, "Detected target");
        atkFoundTargetState.AddCommand(new AIStateCommandDetectTarget(this, "is_jailed"));
        AIStateGroup findTargetState = new AIStateGroup(this, "Find target");
        // Within this method no outgoing transition is added to this group, so the chain ends here
        // once "is_jailed" is reset.
        findTargetState.AddCommand(new AIStateCommandResetVariable(this, "is_jailed", true));

        // This leaves the chase once movement is seen. It passes IsNearestTarget > 0 as its flag
        // and RepeatCheckCycle as its cycle.
        AIStateTransitionCheckMoved checkMoved = new AIStateTransitionCheckMoved();
		checkMoved.SetNextState(atkFoundTargetState, skillDefinition.IsNearestTarget>0, skillDefinition.RepeatCheckCycle);
		aiChaseState.AddTransition(checkMoved);

        AIStateTransitionTime checkTime = new AIStateTransitionTime(skillDefinition.NextCheckTime);
		checkTime.SetNextState(findTargetState, skillDefinition.IsExpiry>0, skillDefinition.RepeatCheckCycle);
		atkFoundTargetState.AddTransition(checkTime);
    }

    /// <summary>
    /// Rescue branch: chase the rescue target, dance on arrival, then rescue, then reset. Each step
    /// after arrival is gated by NextCheckTime.
    /// </summary>
    private void SetupRescueLogic(AIStateGroup parentState, ref GameDB.Skills skillDefinition)
    {
		ActionIndex actionIndex = SkillLogic.GetActionIndexFromSkillDB(skillDefinition.ID);
		Logger.Instance.DE_LOG("PartnerLogic:SetupAI attackRange:" + skillDefinition.ID + " actionIndex:" + actionIndex + " logic:" + base.name);
        AIStateGroup foundTargetState = new AIStateGroup(this, "Chase Rescue Target");

        AIStateTransitionCheckRescue checkEnemyInRange = new AIStateTransitionCheckRescue(ownerPlayerLogic, skillDefinition.AR);
        checkEnemyInRange.SetNextState(foundTargetState, skillDefinition.AR > 0, skillDefinition.ChaseCheckCycle);
        parentState.AddTransition(checkEnemyInRange);

        AIStateTransitionCheckVariable checkNoJailed = new AIStateTransitionCheckVariable("is_jailed", skillDefinition.AR > 0, true);
        checkNoJailed.SetNextState(parentState, skillDefinition.AR > 0, skillDefinition.ChaseCheckCycle);
        foundTargetState.AddTransition(checkNoJailed);

        foundTargetState.AddCommand(new AIStateCommandSetRescueTarget(this, ownerPlayerLogic, "is_jailed"));
        AIStateChaseTarget aiChaseState = new AIStateChaseTarget(this, "Chase", "is_jailed", skillDefinition.AR, skillDefinition.PreMovement>0, (AIStateChaseTarget.ChaseType)skillDefinition.ChaseType);
        foundTargetState.AddStateChaseTarget(aiChaseState);

        AIStateGroup atkFoundTargetState = new AIStateGroup(this, "Attack target");
        // This plays the DANCE action at the target, with ContinueAction > 0 passed as its flag.
        atkFoundTargetState.AddCommand(new AIStateCommandAction(this, ActionIndex.DANCE, skillDefinition.ContinueAction>0));
        AIStateGroup rescueTargetState = new AIStateGroup(this, "Rescue target");
        rescueTargetState.AddCommand(new AIStateCommandRescueTarget(this, "is_jailed"));
        AIStateGroup findTargetState = new AIStateGroup(this, "Find target");
        findTargetState.AddCommand(new AIStateCommandResetVariable(this, "is_jailed", true));

        // The arrival check gets the cycle, the target variable, the range and the nearest-target
        // flag as its own arguments. Its transition flag comes from GoodCondition rather than
        // IsNearestTarget.
        AIStateTransitionCheckArrivedToUnlock checkMoved = new AIStateTransitionCheckArrivedToUnlock(skillDefinition.RepeatCheckCycle, "is_jailed", skillDefinition.AR, skillDefinition.IsNearestTarget>0);
		checkMoved.SetNextState(atkFoundTargetState, skillDefinition.GoodCondition>0, skillDefinition.RepeatCheckCycle);
		aiChaseState.AddTransition(checkMoved);

		// This timed transition targets the chase state it is attached to. After NextCheckTime the
		// chase is re-entered while the arrival check has not yet moved it on.
		AIStateTransitionTime checkTime = new AIStateTransitionTime(skillDefinition.NextCheckTime);
		checkTime.SetNextState(aiChaseState, skillDefinition.IsExpiry>0, skillDefinition.RepeatCheckCycle);
		aiChaseState.AddTransition(checkTime);
		
        // Each timed step gets a new AIStateTransitionTime instead of reusing the previous one, so
        // no transition object is attached to two states.
        checkTime = new AIStateTransitionTime(skillDefinition.NextCheckTime);
		checkTime.SetNextState(rescueTargetState, skillDefinition.IsExpiry>0, skillDefinition.RepeatCheckCycle);
		atkFoundTargetState.AddTransition(checkTime);

        checkTime = new AIStateTransitionTime(skillDefinition.NextCheckTime);
		checkTime.SetNextState(findTargetState, skillDefinition.IsExpiry>0, skillDefinition.RepeatCheckCycle);
		rescueTargetState.AddTransition(checkTime);
    }

    /// <summary>
    /// Unlock branch: the same chain as the rescue branch, with prop-specific check, target and
    /// unlock commands.
    /// </summary>
    private void SetupUnlockLogic(AIStateGroup parentState, ref GameDB.Skills skillDefinition)
    {
		ActionIndex actionIndex = SkillLogic.GetActionIndexFromSkillDB(skillDefinition.ID);
		Logger.Instance.DE_LOG("PartnerLogic:SetupAI attackRange:" + skillDefinition.ID + " actionIndex:" + actionIndex + " logic:" + base.name);
        AIStateGroup foundTargetState = new AIStateGroup(this, "Chase Prop");

        AIStateTransitionCheckUnlockProp checkUnlockProp = new AIStateTransitionCheckUnlockProp(ownerPlayerLogic, skillDefinition.AR);
        checkUnlockProp.SetNextState(foundTargetState, skillDefinition.AR > 0, skillDefinition.ChaseCheckCycle);
        parentState.AddTransition(checkUnlockProp);

        // The prop branch keeps its target in "is_jailed" too, so this check and the command below
        // share that slot.
        AIStateTransitionCheckVariable checkNoUnLokcTarget = new AIStateTransitionCheckVariable("is_jailed", skillDefinition.AR > 0, true);
        checkNoUnLokcTarget.SetNextState(parentState, skillDefinition.AR > 0, skillDefinition.ChaseCheckCycle);
        foundTargetState.AddTransition(checkNoUnLokcTarget);

        foundTargetState.AddCommand(new AIStateCommandSetUnlockPropTarget(this, ownerPlayerLogic, "is_jailed"));
        AIStateChaseTarget aiChaseState = new AIStateChaseTarget(this, "Chase", "is_jailed", skillDefinition.AR, skillDefinition.PreMovement>0, (AIStateChaseTarget.ChaseType)skillDefinition.ChaseType);
        foundTargetState.AddStateChaseTarget(aiChaseState);

        AIStateGroup atkFoundTargetState = new AIStateGroup(this, "Attack Prop");
        atkFoundTargetState.AddCommand(new AIStateCommandAction(this, ActionIndex.DANCE, skillDefinition.ContinueAction>0));
        AIStateGroup unlockTargetState = new AIStateGroup(this, "Unlock Prop");
        // This unlocks the prop held in "is_jailed". It runs only after the DANCE group's
        // NextCheckTime has elapsed.
        unlockTargetState.AddCommand(new AIStateCommandUnlockPropTarget(this, "is_jailed"));
        AIStateGroup findTargetState = new AIStateGroup(this, "Find Target");
        findTargetState.AddCommand(new AIStateCommandResetVariable(this, "is_jailed", true));

        // The same arrival check as the rescue branch, on the prop held in "is_jailed".
        AIStateTransitionCheckArrivedToUnlock checkMoved = new AIStateTransitionCheckArrivedToUnlock(skillDefinition.RepeatCheckCycle, "is_jailed", skillDefinition.AR, skillDefinition.IsNearestTarget>0);
		checkMoved.SetNextState(atkFoundTargetState, skillDefinition.GoodCondition>0, skillDefinition.RepeatCheckCycle);
		aiChaseState.AddTransition(checkMoved);

		AIStateTransitionTime checkTime = new AIStateTransitionTime(skillDefinition.NextCheckTime);
		checkTime.SetNextState(aiChaseState, skillDefinition.IsExpiry>0, skillDefinition.RepeatCheckCycle);
		aiChaseState.AddTransition(checkTime);
		
        checkTime = new AIStateTransitionTime(skillDefinition.NextCheckTime);
		checkTime.SetNextState(unlockTargetState, skillDefinition.IsExpiry>0, skillDefinition.RepeatCheckCycle);
		atkFoundTargetState.AddTransition(checkTime);

        // This is the final timed hop to the reset group. It closes the unlock chain the same way
        // the rescue chain closes.
        checkTime = new AIStateTransitionTime(skillDefinition.NextCheckTime);
		checkTime.SetNextState(findTargetState, skillDefinition.IsExpiry>0, skillDefinition.RepeatCheckCycle);
		unlockTargetState.AddTransition(checkTime);
    }
}
