/*
 * Adds skill and combat behaviour to MonsterLogic. For one skill, it builds a small AI state
 * graph: a trigger check on an existing state leads into a check group, then an optional chase,
 * then the skill and attack, and finally an end group that returns control to that state. It also
 * retargets a monster when a given position is within its group radius. It rebuilds monster
 * parameters from mob data, stage bonuses and stored option values, adding immunity bits along the
 * way. Afterwards it pushes the attack-speed rate into any timer transitions that exist, and it
 * picks a walk or run animation from the distance moved.
 */
using System;
using static GameDB;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class MonsterLogic : AbstractLogic
{
	/// <summary>
	/// Returns true only when the skill has at least one effect and both bits 1 and 2 of
	/// skillEffectFlags are set. For example, flags 7 gives 7 &amp; 3 = 3, so true; flags 1 gives
	/// false.
	/// </summary>
	private bool IsAoEAndSummonSkill(ref Skills skill)
	{
		if (skill.EffectArray == null ||
		    skill.EffectArray.Length == 0)
		{
			return false;
		}

		return (skill.skillEffectFlags & 3) == 3;
	}

	/// <summary>
	/// The distance test compares squared distance with the squared GroupRadius, which avoids a
	/// square root. With GroupRadius 5, myPosition must lie within a squared distance of 25 of this
	/// monster's transform.
	/// </summary>
	public void RemainNotAttackableTargetUpdaterTick(ref Vector3 myPosition, AbstractLogic myTarget)
	{
		// 타겟 혹은 내 타겟이 없으면 업데이트 시키지 않는다.
		if (attackTarget == null || myTarget == null)
		{
			return;
		}

		// 거리가 그룹 범위안에 들지 않으면 갱신하지 않는다.
		if ((myPosition - GetCachedTransform().position).sqrMagnitude >
		    mobData.GroupRadius * mobData.GroupRadius)
		{
			return;
		}

		SelectTargetObject(myTarget, false);
	}

	/// <summary>
	/// Wiring starts on nextState, which gains a transition into skillCheck. skillCheck sets the
	/// target and either chases or enters skillGroup directly. skillGroup times out into endGroup,
	/// and endGroup reorders nextState's transitions and clears the refresh variable. The method
	/// returns early, building nothing, for summon skills in a story dungeon and for the excluded
	/// skills when isGstar is set.
	/// </summary>
	private void AttachRangeCheckTransitionTransition(
		ActionIndex skillActionIndex,
		AIStateGroup nextState,
		ref Skills skill,
		int currentMobAttack = 0,
		int currentMobCount = 0,
		bool targetArroundCheck = true)
	{
		// 스토리던전이면 소환 스킬은 발동하지 않는다.
		if (stageObject.IsStoryDungeon() &&
		    skill.summonMobID != 0)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("Not Use 'SpecialMoveSkill' : " + name);
			return;
		}

		// 지스타모드일 경우 몬스터 소환 및 서큐버스 몹둥이는 제외
		if (AbstractSingleton<MainManager>.Instance.isGstar)
		{
			if(skill.ID == CarrotsConstants.BIND_VINE_SKILL_ID || 
				skill.summonMobID != 0)
				return;
		}
		
		AIStateGroup skillCheck = new AIStateGroup(this, "Check Skill Parameter");

		float attackRange;
		// The trigger range is 40 while currentMobAttack is positive, and 80 otherwise.
		if (currentMobAttack > 0)
		{
			attackRange = 40.0f;
		}
		else
		{
			attackRange = 80.0f;
		}

		Logger.Instance.DE_LOG("[Skill Name : " + name + "] " + "Skill ID : " +
		                    skillActionIndex + ", " + currentMobAttack + ", " +
		                    currentMobCount + ", " + attackRange);

		// 스킬 발동 조건
		AIStateTransition checkMobSkillTransition = null;
		// Bit 1 is tested before bit 2, so a skill with both bits set takes this branch and passes
		// true.
		if ((skill.skillEffectFlags & 1) != 0)
		{
			checkMobSkillTransition = new AIStateTransitionCheckMobSkillWithDistance(
				skillActionIndex, skill.CoolTime, attackRange, skill.M_Skill_HP,
				skill.M_Skill_Rate,
				true, float.MaxValue, float.MinValue, skill.AR);
		}
		else if ((skill.skillEffectFlags & 2) != 0)
		{
			checkMobSkillTransition = new AIStateTransitionCheckMobSkillWithDistance(
				skillActionIndex, skill.CoolTime, attackRange, skill.M_Skill_HP, skill.M_Skill_Rate,
				false, float.MaxValue, float.MinValue, skill.AR);
		}
		else if (!targetArroundCheck && IsAoE(skill.TargetEffect))
		{
			// 타겟 주변에 사용하는 광역기술 발동 조건
			checkMobSkillTransition = new AIStateTransitionCheckMobSkillWithDistance(
				skillActionIndex, skill.CoolTime, attackRange, skill.M_Skill_HP, skill.M_Skill_Rate,
				false, float.MaxValue, float.MinValue, skill.AR);
		}
		else
		{
			// 일반 스킬 발동 조건
			checkMobSkillTransition = new AIStateTransitionCheckMobSkill(skillActionIndex,
				skill.CoolTime,
				attackRange, skill.M_Skill_HP, skill.M_Skill_Rate, false,
				float.MaxValue);
		}

		// currentMobAttack travels on as the third argument, so it affects the check as well as
		// the range chosen above.
		checkMobSkillTransition.AttachNextStateWhenTransitionSuccess(skillCheck,
			true,
			currentMobAttack);
		nextState.AttachTransition(checkMobSkillTransition);

		// This transition reads NEED_REFRESH_DIRECTION_INTERIOR. When it succeeds, skillCheck
		// hands control back to nextState instead of continuing toward the skill.
		var skillHappenTransition = new AIStateTransitionCheckVariable(
			CarrotsConstants.NEED_REFRESH_DIRECTION_INTERIOR,
			true, false);
		skillHappenTransition.AttachNextStateWhenTransitionSuccess(nextState,
			true,
			0);
		skillCheck.AttachTransition(skillHappenTransition);

		skillCheck.AttachLogic(new AIStateCommandSetAttackTarget(this,
			networkObject,
			false,
			AIStateCommandSetAttackTarget.TargetType.NORMAL,
			CarrotsConstants.NEED_REFRESH_DIRECTION_INTERIOR)); // 타겟 설정

		var skillGroup = new AIStateGroup(this, "Skill");
		skillGroup.AttachLogic(new AIStateCommandSetSkill(this, skillActionIndex));

		var attack = new AIStateAttack(
			this, "Attack", true,
			false);
		// 공격!!
		skillGroup.AttachState(attack);

		AIStateGroup endGroup = new AIStateGroup(this, "EndState");

		// A positive currentMobCount is forwarded to the reorder command; any other value sends 0.
		if (currentMobCount > 0)
		{
			endGroup.AttachLogic(new AIStateCommandMixTransitionOrder(this, nextState,
				AIState.MixType.SET,
				currentMobCount));
		}
		else
		{
			// 다음 상태로 전환
			endGroup.AttachLogic(new AIStateCommandMixTransitionOrder(this, nextState,
				AIState.MixType.SET,
				0));
		}

		endGroup.AttachLogic(new AIStateCommandResetVariable(this,
			CarrotsConstants.NEED_REFRESH_DIRECTION_INTERIOR,
			false)); // 재조정 변수 0으로

		if (targetArroundCheck)
		{
			// The chase stops at 80% of skill.AR, inside the range that the arrival check uses.
			// With AR 10, chasing aims for 8, and skillGroup starts once the target is within 10.
			// A target beyond 10 keeps the monster in chaseAround.
			AIStateChaseTarget chaseAround = new AIStateChaseTarget(this,
				CarrotsConstants.CHASE_NAME,
				CarrotsConstants.NEED_CHANGE_TARGET_INTERIOR, skill.AR * 0.8f, true,
				AIStateChaseTarget.ChaseType.NORMAL);
			skillCheck.AttachState(chaseAround); // 점진 추격으로 이동

			AIStateTransitionDistance arriveAroundTransition =
				new AIStateTransitionDistance(CarrotsConstants.NEED_CHANGE_TARGET_INTERIOR, skill.AR,
					true,
					0.0f);
			arriveAroundTransition.AttachNextStateWhenTransitionSuccess(skillGroup,
				true,
				0);
			chaseAround.AttachTransition(arriveAroundTransition); // 타겟과의 범위가 스킬 공격범위 안으로 진입해있는지 체크

			AIStateTransitionDistance toFarAroundTransition =
				new AIStateTransitionDistance(CarrotsConstants.NEED_CHANGE_TARGET_INTERIOR, skill.AR,
					false,
					0.0f);
			toFarAroundTransition.AttachNextStateWhenTransitionSuccess(chaseAround,
				true,
				0);
			chaseAround.AttachTransition(toFarAroundTransition); // 타겟과의 범위가 스킬 공격범위 밖에 있는 지 체크
		}
		else
		{
			skillCheck.AttachState(skillGroup);
		}

		// The lowest bit of the display flag marks a buff skill.
		bool isBuffSkill = (skill.GetDisplayFlag(GameDB.Skills.FlagTarget.BitInvalidFlagIndex) & 1) == 1;

		// Stiffness is 0 for buff skills or a positive currentMobCount, 0.5 for grade-2 AI and 1.0
		// otherwise. For example, CastTime 1.2 on a grade-2 monster gives a duration of 1.7
		// seconds.
		float stiffness;
		// 버프 스킬은 경직 시간이 없다.
		if (isBuffSkill)
		{
			stiffness = 0.0f;
		}
		else if (currentMobCount > 0)
		{
			stiffness = 0.0f;
		}
		else if (IsRemoteOrMiddleRangeAi())
		{
			stiffness = 0.5f;
		}
		else
		{
			stiffness = 1.0f;
		}

		float totalSkillDuration = skill.CastTime + stiffness;

		// 공격 횟수가 있으면 스킬 전체 시간을 사용한다.
		if (skill.AttackRepeatCount > 0)
		{
			// When the skill repeats attacks, the stored total replaces cast time plus stiffness,
			// so the stiffness is dropped.
			totalSkillDuration = skill.totalSkillDuration;
		}

		// Once this duration has passed, skillGroup moves to endGroup.
		var actionTransition = new AIStateTransitionTime(totalSkillDuration);
		actionTransition.AttachNextStateWhenTransitionSuccess(endGroup, true, 
			0);
		skillGroup.AttachTransition(actionTransition);
	}

	public bool IsRemoteOrMiddleRangeAi()
	{
		return mobData.Grade == 2;
	}

	/// <summary>
	/// These values are only stored here. RefreshParameterBody reads them later as the option info
	/// and as extra DPS and extra HP.
	/// </summary>
	public void SetChangeTargetTypeOrder(int info, int bonusTarget, int saveBonus)
	{
		mobOptionInfo = info;

		bonusAddDPS = bonusTarget;

		bonusAddHP = saveBonus;
	}

	/// <summary>
	/// Nothing is refreshed when classID is 0. Bonuses are added to the values left after
	/// SetMobOption, and the stage scale rate is skipped in story dungeons. Immunity bits are ORed
	/// onto immuneFlag and never cleared here: 1 for hero AI, 2 for taming, 4 for stun, 8 for
	/// knockdown, 16 for knockback and 32 for fear. For example, Stun_Prob 0 and KB_Prob 0 add 4 |
	/// 16 = 20.
	/// </summary>
	protected override void RefreshParameterBody()
	{
		if (networkObject.classID != 0)
		{
			parameter.SetMobOption(networkObject.classID, mobOptionInfo);

			if (!stageObject.IsStoryDungeon())
			{
				parameter.SetScaleRate(stageObject.GetScaleRate());
			}

			parameter.SetAddDamagePerSecond(
				parameter.GetAddDamagePerSecond() + (stageObject.currentInfo.mobAddDPS +
				bonusAddDPS));
			parameter.SetMaxHP(parameter.GetMaxHP() +
			                              stageObject.currentInfo.mobAddHP +
			                              bonusAddHP);

			// 영웅 몬스터의 경우 즉시 면역에 걸리는 플래그 (AI 번호 임시)
			if (mobData.AI_ID == CarrotsConstants.HERO_AI_NUMBER)
			{
				parameter.immuneFlag |= 1;
			}

			//포획 면역
			parameter.Taming_Prob = mobData.Taming_Prob;
			// A monster with Attackable set to 0 also becomes immune to taming, even when its
			// taming chance is non-zero.
			if (parameter.Taming_Prob == 0.0f ||
			    mobData.Attackable == 0)
			{
				parameter.immuneFlag |= 2;
			}

			//기절 면역
			parameter.Stun_Prob = mobData.Stun_Prob;
			if (mobData.Stun_Prob == 0.0f)
			{
				parameter.immuneFlag |= 4;
			}

			//다운 면역
			parameter.KD_Prob = mobData.KD_Prob;
			if (mobData.KD_Prob == 0.0f)
			{
				parameter.immuneFlag |= 8;
			}

			//넉백 면역
			parameter.KB_Prob = mobData.KB_Prob;
			if (mobData.KB_Prob == 0.0f)
			{
				parameter.immuneFlag |= 16;
			}

			//공포 면역
			parameter.Fear_Prob = mobData.Fear_Prob;
			if (mobData.Fear_Prob == 0.0f)
			{
				parameter.immuneFlag |= 32;
			}
		}
	}

	protected override void AfterRefreshParameter()
	{
		// Runs after the base refresh so that parameter.AS is current before it is
		// pushed to each non-null timer.
		base.AfterRefreshParameter();

		// Each timer may be null, so each one is updated only if it exists.
		if (afterAttackDelayTransition != null)
		{
			afterAttackDelayTransition.SetCommonPassTimeRate(parameter.AS);
		}

		if (attackIntervalTransition != null)
		{
			attackIntervalTransition.SetCommonPassTimeRate(parameter.AS);
		}

		if (nearerDistanceTransition != null)
		{
			nearerDistanceTransition.SetCommonPassTimeRate(parameter.AS);
		}

		if (fartherDistanceTransition != null)
		{
			fartherDistanceTransition.SetCommonPassTimeRate(parameter.AS);
		}

		if (resetInitAttackTimeCommand != null)
		{
			resetInitAttackTimeCommand.SetCommonPassTimeRate(parameter.AS);
		}
	}

	protected override void PlayMoveAction(Vector3 targetPosition, bool calledByStateTransition,
		float movingDistance)
	{
		if (actionObject != null)
		{
			// The threshold is the mean of run and walk speed. With run 6 and walk 2 it is 4, so a
			// movingDistance of 3 plays Walk and 5 plays Run.
			float runningDistance =
				(float) (resourceData.runSpeed + resourceData.walkSpeed) * 0.5f;
			ActionIndex selectIndex = movingDistance < runningDistance
				? ActionIndex.Walk
				: ActionIndex.Run;
			var actionResult = actionObject.SetAction(selectIndex, true, false,
				GetMoveActionSpeed(selectIndex, movingDistance), false, 0.0f, null, 0.0f, 0.0f, 0, null, 1.0f);
		}
	}
}
