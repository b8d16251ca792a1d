/*
 * Builds the monster's AI as a tree of state groups joined by transitions. Its thresholds, flags
 * and state names come from ConstantTable and StringTable. Monsters that cannot attack get no
 * graph, and two AI ids hand off to separate builders. Otherwise the graph runs from an
 * idle/active split, through an attack-command layer that picks a target, into an in-action cycle:
 * select a skill, approach, find a position, attack. The monster's action slots are then resolved
 * to skills in two passes, and each skill is attached to the in-action group through setSkill
 * before the root is passed to SetAIStateMachine.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class MonsterLogic : AbstractLogic
{
  /// <summary>
  /// Builds this monster's AI graph from mobData and the constant table, then registers each
  /// configured attack skill into the in-action group. Returns early without building a graph when
  /// the monster cannot attack or uses a dedicated AI.
  /// </summary>
  private void InitAI()
  {
    // When Attackable is zero the method returns before rootStateGroup is assigned and before
    // SetAIStateMachine is called, so this method installs no AI graph.
    if (mobData.Attackable == 0)
    { 
      return;
    }
    // AIが指定されている場合
    if (mobData.AI_ID == ConstantTable.GetInt(117144))
    {
      // A match against either table-driven AI id skips the whole generic graph below, including
      // the SetAIStateMachine call at the end.
      InitAlexanderAI();
      return;
    }
    else if (mobData.AI_ID == ConstantTable.GetInt(117148))
    {
      InitCutAndWalkAI();
      // Only the cut-and-walk path sets the two damageSwitch options here; the other dedicated
      // path leaves damageSwitch untouched.
      damageSwitch.EnableDamage(ConstantTable.GetInt(117152) != 0);
      damageSwitch.EnableAttackSound(ConstantTable.GetInt(117156) != 0);
      return;
    }

    // ルートとなるステートグループを作成
    rootStateGroup = new AIStateGroup(this, StringTable.Get(157305));
    AIStateGroup groupIdle = new AIStateGroup(this, StringTable.Get(158183));
    rootStateGroup.AppendState(groupIdle);
    AIStateGroup groupActive = new AIStateGroup(this, StringTable.Get(158214));
    // Both idle/active transitions and stateChaseTarget1 pass the same StringTable entry as their
    // key, so they all test the same value.
    AIStateTransitionCheckVariable transitionIdleToChase = new AIStateTransitionCheckVariable(StringTable.Get(102035), ConstantTable.GetInt(117160) != 0, ConstantTable.GetInt(117164) != 0);
    transitionIdleToChase.SetTransition(groupActive, ConstantTable.GetInt(117168) != 0, ConstantTable.GetInt(117172));
    groupIdle.AddTransition(transitionIdleToChase);
    AIStateTransitionCheckVariable transitionActiveToIdle = new AIStateTransitionCheckVariable(StringTable.Get(102035), ConstantTable.GetInt(117176) != 0, ConstantTable.GetInt(117180) != 0);
    transitionActiveToIdle.SetTransition(groupIdle, ConstantTable.GetInt(117184) != 0, ConstantTable.GetInt(117188));
    groupActive.AddTransition(transitionActiveToIdle);

    // stateIdle is the content of groupActive. stateChaseTarget1 is never appended to a group and
    // is entered only through transitionIdleToChase2.
    AIStateIdle stateIdle = new AIStateIdle(this, StringTable.Get(158241), ConstantTable.GetInt(117192) != 0, (ActionIndex)ConstantTable.GetInt(117196), ConstantTable.GetInt(117200) != 0);
    AIStateChaseTarget stateChaseTarget1 = new AIStateChaseTarget(this, StringTable.Get(158272), StringTable.Get(102035), ConstantTable.GetFloat(117204), ConstantTable.GetInt(117208) != 0, (AIStateChaseTarget.ChaseType)ConstantTable.GetInt(117212));
    groupActive.AppendState(stateIdle);
    AIStateTransitionDistance transitionIdleToChase2 = new AIStateTransitionDistance(StringTable.Get(102035), ConstantTable.GetFloat(117216), ConstantTable.GetInt(117220) != 0, ConstantTable.GetFloat(117224));
    transitionIdleToChase2.SetTransition(stateChaseTarget1, ConstantTable.GetInt(117228) != 0, ConstantTable.GetInt(117232));
    stateIdle.AddTransition(transitionIdleToChase2);
    AIStateTransitionDistance transitionChaseToIdle = new AIStateTransitionDistance(StringTable.Get(102035), ConstantTable.GetFloat(117236), ConstantTable.GetInt(117240) != 0, ConstantTable.GetFloat(117244));
    transitionChaseToIdle.SetTransition(stateIdle, ConstantTable.GetInt(117248) != 0, ConstantTable.GetInt(117252));
    stateChaseTarget1.AddTransition(transitionChaseToIdle);
    // This timed transition targets the state that owns it, so when it fires the chase state
    // re-enters itself instead of leaving.
    AIStateTransitionTime transitionChaseTimedOut = new AIStateTransitionTime(ConstantTable.GetFloat(117256));
    transitionChaseTimedOut.SetTransition(stateChaseTarget1, ConstantTable.GetInt(117260) != 0, ConstantTable.GetInt(117264));
    stateChaseTarget1.AddTransition(transitionChaseTimedOut);

    // アクティブ状態を作成
    AIStateActive stateActive = new AIStateActive(this, StringTable.Get(157406), ConstantTable.GetInt(117268) != 0);
    // アクティブ状態にする命令
    AIStateGroup groupAttackCommand = new AIStateGroup(this, StringTable.Get(157437));
    // The activate command goes on groupAttackCommand, while stateActive sits under groupIdle. The
    // distance check that leads into the attack-command layer therefore hangs on the idle side of
    // the graph.
    groupAttackCommand.AddCommand(new AIStateCommandAIActivate(this, ConstantTable.GetInt(117272) != 0));
    groupIdle.AppendState(stateActive);
    // These two distance transitions, each with its own DistanceType and thresholds, form the pair
    // that moves control between stateActive and groupAttackCommand.
    AIStateTransitionDistance transitionAttackCommandToActive = new AIStateTransitionDistance((AIStateTransitionDistance.DistanceType)ConstantTable.GetInt(117276), ConstantTable.GetFloat(117280), ConstantTable.GetInt(117284) != 0, ConstantTable.GetFloat(117288), ConstantTable.GetInt(117292) != 0);
    transitionAttackCommandToActive.SetTransition(stateActive, ConstantTable.GetInt(117296) != 0, ConstantTable.GetInt(117300));
    groupAttackCommand.AddTransition(transitionAttackCommandToActive);
    AIStateTransitionDistance transitionActiveToAttackCommand = new AIStateTransitionDistance((AIStateTransitionDistance.DistanceType)ConstantTable.GetInt(117304), ConstantTable.GetFloat(117308), ConstantTable.GetInt(117312) != 0, ConstantTable.GetFloat(117316), ConstantTable.GetInt(117320) != 0);
    transitionActiveToAttackCommand.SetTransition(groupAttackCommand, ConstantTable.GetInt(117324) != 0, ConstantTable.GetInt(117328));
    stateActive.AddTransition(transitionActiveToAttackCommand);

    AIStateGroup groupAttackCommandInner = new AIStateGroup(this, StringTable.Get(157674));
    AIStateGroup groupAttackCommandSequence = new AIStateGroup(this, StringTable.Get(157707));
    // groupAttackCommandInner is the default content of groupAttackCommand.
    // groupAttackCommandSequence is entered only through transitions added to the inner group.
    groupAttackCommand.AppendState(groupAttackCommandInner);
    // stateClearTarget uses the same StringTable key as both set-target commands and
    // stateChaseTarget3, so entering the inner group resets the slot those later states fill.
    AIStateCommandResetVariable stateClearTarget = new AIStateCommandResetVariable(this, StringTable.Get(97936), ConstantTable.GetInt(117332) != 0);
    groupAttackCommandInner.AppendCommand(stateClearTarget);
    // The range is chosen once and reused by the first set-target command, by the distance
    // transition into the sequence and by the set-target command in groupSetTarget, so all three
    // agree. When stageObject.IsCatch() is true, a fixed table value replaces AIParamKey.SIGHT.
    float cmdAttackTargetSetRange = (stageObject.IsCatch() ? ConstantTable.GetFloat(117336) : AIParamKey.SIGHT);
    AIStateCommandSetAttackTarget stateSetupAttackTarget = new AIStateCommandSetAttackTarget(this, cmdAttackTargetSetRange, StringTable.Get(97936), ConstantTable.GetInt(117340) != 0);
    AIStateCommandIdlePos stateResetIdlePos = new AIStateCommandIdlePos(this);
    groupAttackCommandSequence.AddCommand(stateSetupAttackTarget);
    // The jump action is appended only when AggroRadius exceeds the table threshold. The sequence
    // then runs set target, optional jump and idle-position reset, in that order.
    if (mobData.AggroRadius > ConstantTable.GetFloat(117344))
    {
      AIStateCommandAction cmdJumpToTargetPos = new AIStateCommandAction(this, (ActionIndex)ConstantTable.GetInt(117348), ConstantTable.GetInt(117352) != 0);
      groupAttackCommandSequence.AppendCommand(cmdJumpToTargetPos);
    }
    groupAttackCommandSequence.AppendCommand(stateResetIdlePos);
    // Three routes link the inner group and the sequence: a distance check and an attacked check
    // lead into the sequence, and a distance check keyed on AIParamKey.CHASE leads back.
    AIStateTransitionDistance transitionAttackCommandToSequence = new AIStateTransitionDistance((AIStateTransitionDistance.DistanceType)ConstantTable.GetInt(117356), cmdAttackTargetSetRange, ConstantTable.GetInt(117360) != 0, ConstantTable.GetFloat(117364), ConstantTable.GetInt(117368) != 0);
    transitionAttackCommandToSequence.SetTransition(groupAttackCommandSequence, ConstantTable.GetInt(117372) != 0, ConstantTable.GetInt(117376));
    groupAttackCommandInner.AddTransition(transitionAttackCommandToSequence);
    AIStateTransitionCheckAttacked transitionAttackCommandToSequence2 = new AIStateTransitionCheckAttacked();
    transitionAttackCommandToSequence2.SetTransition(groupAttackCommandSequence, ConstantTable.GetInt(117380) != 0, ConstantTable.GetInt(117384));
    groupAttackCommandInner.AddTransition(transitionAttackCommandToSequence2);
    AIStateTransitionDistance transitionAttackCommandToSequence3 = new AIStateTransitionDistance(AIParamKey.CHASE, ConstantTable.GetInt(117388) != 0, ConstantTable.GetFloat(117392), ConstantTable.GetInt(117396) != 0);
    transitionAttackCommandToSequence3.SetTransition(groupAttackCommandInner, ConstantTable.GetInt(117400) != 0, ConstantTable.GetInt(117404));
    groupAttackCommandSequence.AddTransition(transitionAttackCommandToSequence3);

    // groupActionGroup is appended under the inner group and holds the plain idle action.
    // groupActionGroup1 is not appended and is reached only through transitionActionToChase.
    AIStateGroup groupActionGroup = new AIStateGroup(this, StringTable.Get(158309));
    AIStateGroup groupActionGroup1 = new AIStateGroup(this, StringTable.Get(158340));
    groupAttackCommandInner.AppendState(groupActionGroup);
    AIStateIdle stateIdleAction = new AIStateIdle(this, StringTable.Get(157744), ConstantTable.GetInt(117408) != 0, (ActionIndex)ConstantTable.GetInt(117412), ConstantTable.GetInt(117416) != 0);
    groupActionGroup.AppendState(stateIdleAction);
    // Walk-around is wired only when Patrol_Prob exceeds the threshold; otherwise stateIdleAction
    // gets no transitions of its own here.
    if (mobData.Patrol_Prob > ConstantTable.GetFloat(117420))
    {
      // stateWalkAround is never appended to a group. The two timed transitions make idling and
      // walking alternate.
      AIStateWalkAround stateWalkAround = new AIStateWalkAround(this, StringTable.Get(158373));
      AIStateTransitionTime transitionIdleToWalk = new AIStateTransitionTime(ConstantTable.GetFloat(117424));
      transitionIdleToWalk.SetTransition(stateWalkAround, ConstantTable.GetInt(117428) != 0, ConstantTable.GetInt(117432));
      stateIdleAction.AddTransition(transitionIdleToWalk);
      AIStateTransitionTime transitionWalkToIdle = new AIStateTransitionTime(ConstantTable.GetFloat(117436));
      transitionWalkToIdle.SetTransition(stateIdleAction, ConstantTable.GetInt(117440) != 0, ConstantTable.GetInt(117444));
      stateWalkAround.AddTransition(transitionWalkToIdle);
    }

    // The transitions in both directions between the action groups use the same StringTable key
    // with separate distance thresholds, so those two values decide which side the monster is on.
    AIStateTransitionDistance transitionActionToChase = new AIStateTransitionDistance(StringTable.Get(98142), ConstantTable.GetFloat(117448), ConstantTable.GetInt(117452) != 0, ConstantTable.GetFloat(117456));
    transitionActionToChase.SetTransition(groupActionGroup1, ConstantTable.GetInt(117460) != 0, ConstantTable.GetInt(117464));
    groupActionGroup.AddTransition(transitionActionToChase);

    AIStateTransitionDistance transitionChaseToAction = new AIStateTransitionDistance(StringTable.Get(98142), ConstantTable.GetFloat(117468), ConstantTable.GetInt(117472) != 0, ConstantTable.GetFloat(117476));
    transitionChaseToAction.SetTransition(groupActionGroup, ConstantTable.GetInt(117480) != 0, ConstantTable.GetInt(117484));
    groupActionGroup1.AddTransition(transitionChaseToAction);

    // This timer points from groupActionGroup1 back to itself, so the group re-enters itself when
    // it fires.
    AIStateTransitionTime transitionChaseToAction2 = new AIStateTransitionTime(ConstantTable.GetFloat(117488));
    transitionChaseToAction2.SetTransition(groupActionGroup1, ConstantTable.GetInt(117492) != 0, ConstantTable.GetInt(117496));
    groupActionGroup1.AddTransition(transitionChaseToAction2);

    // Unlike the other chase states, stateChaseTarget2 is built without a StringTable key
    // argument.
    AIStateChaseTarget stateChaseTarget2 = new AIStateChaseTarget(this, StringTable.Get(158396), (AIStateChaseTarget.ChaseType)ConstantTable.GetInt(117500), ConstantTable.GetFloat(117504));
    groupActionGroup1.AppendState(stateChaseTarget2);

    // ここからアクション割り当て
    AIStateGroup groupInAction = new AIStateGroup(this, StringTable.Get(157464));
    // groupInAction is the group that setSkill receives in the final loop. groupInAction2 is its
    // appended child and holds the attack-time reset.
    groupAttackCommandSequence.AppendState(groupInAction);
    AIStateGroup groupInAction2 = new AIStateGroup(this, StringTable.Get(157503));

    // resetAttackTimeCommand, attackIntervalTransition and properAttackPositionTransition all use
    // AIParamKey.AS. The reset's starting value is GameDB's monsterInitAttackTime, cast to float.
    resetAttackTimeCommand = new AIStateCommandResetAttackTime(this, AIParamKey.AS, (float)AbstractSingleton<GameDB>.Instance.GetOtherData().monsterInitAttackTime);
    groupInAction2.AddCommand(resetAttackTimeCommand);

    // None of the states built here is appended to a group. They are reached only through
    // transitions, starting with groupInAction2's timed transition into stateIdleNextAction.
    AIStateIdle stateIdleNextAction = new AIStateIdle(this, StringTable.Get(157536), ConstantTable.GetInt(117508) != 0, (ActionIndex)ConstantTable.GetInt(117512), ConstantTable.GetInt(117516) != 0);
    AIStateSelectSkill stateSelectSkill = new AIStateSelectSkill(this, StringTable.Get(157798));
    AIStateChaseTarget stateChaseTarget3 = new AIStateChaseTarget(this, StringTable.Get(158417), StringTable.Get(97936), ConstantTable.GetFloat(117520), ConstantTable.GetInt(117524) != 0, (AIStateChaseTarget.ChaseType)ConstantTable.GetInt(117528));
    AIStateGroup groupSetTarget = new AIStateGroup(this, StringTable.Get(157835));
    groupSetTarget.AddCommand(new AIStateCommandSetAttackTarget(this, cmdAttackTargetSetRange, StringTable.Get(97936), ConstantTable.GetInt(117532) != 0));
    AIStateFindAttackPosition stateFindAttackPos = new AIStateFindAttackPosition(this, StringTable.Get(158442), (ComponentType)ConstantTable.GetInt(117536), ConstantTable.GetFloat(117540), ConstantTable.GetFloat(117544), ConstantTable.GetFloat(117548));
    AIStateAttack stateAttack = new AIStateAttack(this, StringTable.Get(157571), ConstantTable.GetInt(117552) != 0, ConstantTable.GetInt(117556) != 0);
    groupInAction.AppendState(groupInAction2);
    // The cycle runs idle, select skill, then either find an attack position or chase (chosen by
    // distance), then attack, and back to idle after the AS interval.
    AIStateTransitionTime transitionAttackToIdle = new AIStateTransitionTime(ConstantTable.GetFloat(117560));
    transitionAttackToIdle.SetTransition(stateIdleNextAction, ConstantTable.GetInt(117564) != 0, ConstantTable.GetInt(117568));
    groupInAction2.AddTransition(transitionAttackToIdle);
    AIStateTransitionTime transitionActionToSelectSkill = new AIStateTransitionTime(ConstantTable.GetFloat(117572));
    transitionActionToSelectSkill.SetTransition(stateSelectSkill, ConstantTable.GetInt(117576) != 0, ConstantTable.GetInt(117580));
    stateIdleNextAction.AddTransition(transitionActionToSelectSkill);
    // stateSelectSkill has two distance transitions, one to stateFindAttackPos and one to
    // stateChaseTarget3, each with its own thresholds.
    AIStateTransitionDistance transitionSkillToAction = new AIStateTransitionDistance(ConstantTable.GetInt(117584) != 0, ConstantTable.GetFloat(117588), ConstantTable.GetFloat(117592));
    transitionSkillToAction.SetTransition(stateFindAttackPos, ConstantTable.GetInt(117596) != 0, ConstantTable.GetInt(117600));
    stateSelectSkill.AddTransition(transitionSkillToAction);
    AIStateTransitionDistance transitionSkillToAppendAction = new AIStateTransitionDistance(ConstantTable.GetInt(117604) != 0, ConstantTable.GetFloat(117608), ConstantTable.GetFloat(117612));
    transitionSkillToAppendAction.SetTransition(stateChaseTarget3, ConstantTable.GetInt(117616) != 0, ConstantTable.GetInt(117620));
    stateSelectSkill.AddTransition(transitionSkillToAppendAction);

    attackIntervalTransition = new AIStateTransitionTime(AIParamKey.AS);
    attackIntervalTransition.SetTransition(stateIdleNextAction, ConstantTable.GetInt(117624) != 0, ConstantTable.GetInt(117628));
    stateAttack.AddTransition(attackIntervalTransition);
    // While chasing, a timer hands control to groupSetTarget, which re-runs the set-target command
    // and returns to stateChaseTarget3 after its own timer. A long chase therefore refreshes its
    // target periodically.
    AIStateTransitionTime transitionChaseToSkillSelect = new AIStateTransitionTime(ConstantTable.GetFloat(117632));
    transitionChaseToSkillSelect.SetTransition(groupSetTarget, ConstantTable.GetInt(117636) != 0, ConstantTable.GetInt(117640));
    stateChaseTarget3.AddTransition(transitionChaseToSkillSelect);
    AIStateTransitionTime transitionChaseToFindPos = new AIStateTransitionTime(ConstantTable.GetFloat(117644));
    transitionChaseToFindPos.SetTransition(stateChaseTarget3, ConstantTable.GetInt(117648) != 0, ConstantTable.GetInt(117652));
    groupSetTarget.AddTransition(transitionChaseToFindPos);
    AIStateTransitionDistance transitionChaseToFindAttackPos = new AIStateTransitionDistance(ConstantTable.GetInt(117656) != 0, ConstantTable.GetFloat(117660), ConstantTable.GetFloat(117664));
    transitionChaseToFindAttackPos.SetTransition(stateFindAttackPos, ConstantTable.GetInt(117668) != 0, ConstantTable.GetInt(117672));
    stateChaseTarget3.AddTransition(transitionChaseToFindAttackPos);
    // This transition is the only one in the graph that reaches stateAttack.
    properAttackPositionTransition = new AIStateTransitionProperAttackPosition(ConstantTable.GetFloat(117676), (ComponentType)ConstantTable.GetInt(117680), ConstantTable.GetFloat(117684), ConstantTable.GetFloat(117688), ConstantTable.GetFloat(117692), AIParamKey.AS);
    properAttackPositionTransition.SetTransition(stateAttack, ConstantTable.GetInt(117696) != 0, ConstantTable.GetInt(117700));
    stateFindAttackPos.AddTransition(properAttackPositionTransition);
    AIStateTransitionDistance transitionFindPosToAttack2 = new AIStateTransitionDistance(ConstantTable.GetInt(117704) != 0, ConstantTable.GetFloat(117708), ConstantTable.GetFloat(117712));
    transitionFindPosToAttack2.SetTransition(stateChaseTarget3, ConstantTable.GetInt(117716) != 0, ConstantTable.GetInt(117720));
    stateFindAttackPos.AddTransition(transitionFindPosToAttack2);
    // The timeout re-enters stateFindAttackPos from itself rather than leaving it.
    AIStateTransitionTime transitionFindPosTimeout = new AIStateTransitionTime(ConstantTable.GetFloat(117724));
    transitionFindPosTimeout.SetTransition(stateFindAttackPos, ConstantTable.GetInt(117728) != 0, ConstantTable.GetInt(117732));
    stateFindAttackPos.AddTransition(transitionFindPosTimeout);
    
    // Holds the five action slots whose skills get registered; their ActionIndex values come from
    // the constant table.
    ActionIndex[] cmddb = new ActionIndex[]{(ActionIndex)ConstantTable.GetInt(117744), (ActionIndex)ConstantTable.GetInt(117752), (ActionIndex)ConstantTable.GetInt(117760), (ActionIndex)ConstantTable.GetInt(117768), (ActionIndex)ConstantTable.GetInt(117776)};
    List<SkillActionData> skillDataList = new List<SkillActionData>();
    // monEffFlags starts from a table value and collects every resolved skill's skillEffectFlags.
    // Like monsterIsCutAndWalkAttackExist, it must be complete before any skill is registered,
    // which is why skills are gathered in a first loop and set up in a second.
    int monEffFlags = ConstantTable.GetInt(117780);
    bool monsterIsCutAndWalkAttackExist = ConstantTable.GetInt(117784) != 0;
    foreach (ActionIndex action in cmddb)
    {
      // 使用するスキルを全部登録
      int sk = _actionObject.GetDatasheetid(action);
      // A datasheet id of zero marks an empty slot and is skipped silently; an id GameDB cannot
      // resolve is logged with the monster name and id, then skipped. For example, slots resolving
      // to 0, a valid id and an unknown id leave one entry in skillDataList and one log line.
      if (sk == 0)
      {
        continue;
      }
      GameDB.Skills sd;
      if (!AbstractSingleton<GameDB>.Instance.GetData(sk, out sd)) 
      {
        AbstractSingleton<Logger>.Instance.DE_LOG(StringTable.Get(157866) + name + StringTable.Get(913) + sk);
        continue; 
      }
      skillDataList.Add(new SkillActionData(action, ref sd));
      monEffFlags |= sd.skillEffectFlags;
      if (cutSkillOrWalk(ref sd))
      {
        // One cut-or-walk skill anywhere among the slots sets this flag to the table value, and
        // the flag then affects every other skill in the second pass.
        monsterIsCutAndWalkAttackExist = ConstantTable.GetInt(117792) != 0;
      }
    }
    foreach (var skill in skillDataList)
    {
      // Each skill starts from the table defaults for homing type and stay time, and at most one
      // of the two is overridden below.
      int homingType = ConstantTable.GetInt(117820);
      int actStayTime = ConstantTable.GetInt(117824);
      // A cut-or-walk skill changes its homing type only if the flags merged from all skills hit
      // the mask. Any other skill changes its stay time only if its own flags hit a different mask
      // and a cut-or-walk skill exists among the slots.
      if (cutSkillOrWalk(ref skill.skillData))
      {
        if ((monEffFlags & ConstantTable.GetInt(117828)) != 0)
        {
          homingType = ConstantTable.GetInt(117832);
        }
      }
      else
      {
        if ((skill.skillData.skillEffectFlags & ConstantTable.GetInt(117836)) != 0 && monsterIsCutAndWalkAttackExist)
        {
          actStayTime = ConstantTable.GetInt(117840);
        }
      }
      // Every resolved skill is attached to groupInAction in slot order, with the last argument
      // taken from the table.
      setSkill(skill.skillAction, groupInAction, ref skill.skillData, homingType, actStayTime, ConstantTable.GetInt(117844) != 0);
    }
    // The root is installed only after every skill has been attached, so the machine starts with
    // the complete graph.
    SetAIStateMachine(rootStateGroup);
  }
}
