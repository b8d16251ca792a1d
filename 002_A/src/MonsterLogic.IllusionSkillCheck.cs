/*
 * Builds a monster's illusion-skill behaviour as a chain of AI state groups hung off the caller's
 * group. The caller's group gets a transition that checks the skill's cooldown, HP and rate. It
 * leads into a group that resets the attack target and plays SKILL_A. After 2 seconds the chain
 * opens spawn holes and runs the illusion command. After 0.2 more seconds it reorders the caller's
 * group transitions and resets "ENV.SKILL_MOB_ILLUSION".
 */
using System.Collections.Generic;
using UnityEngine;
using static GameDB;

public
partial class MonsterLogic : AbstractLogic
{
	/// <summary>
	/// 몬스터 환상 사용 체크
	/// </summary>
	/// <param name="skillAction">확인하는 액션</param>
	/// <param name="originCalculateGroup">AI State 그룹</param>
	/// <param name="skillData">스킬에 대한 정보</param>
	/// <param name="originTransitionPriority">돌아갈 계산식에서의 패스</param>
	/// <param name="orderMixType">돌아갈 종류(기본 : 직접)</param>
	/// <param name="orderMixIndexList">돌아갈적 다음 스테이트 번호</param>
	void CheckMonsterIllusionSkill( ActionIndex skillAction , AIStateGroup originCalculateGroup , ref Skills skillData , int originTransitionPriority = 0 , int orderMixType
		= 0 , List< int > orderMixIndexList = null )
	{
		var illusionCheckGroup = new AIStateGroup( this , "ENV.CHECK_MONSTER_ILLUSION_SKILL" );
		float disangular_value ;
		// A caller priority above STATE is capped to STATE; anything else, including the default
		// 0, gives SKILL. For example, passing STATE+1 yields STATE.
		if ( originTransitionPriority > ( int )TRANSITION_PRIORITY.STATE )
			disangular_value = ( float )TRANSITION_PRIORITY.STATE ;
		else
			disangular_value = ( float )TRANSITION_PRIORITY.SKILL ;
		Logger.Instance.DE_LOG( "ENV.CHECK_MONSTER_ILLUSION_SKILL" + " TRANSITION_PRIORITY : " + this.name + " ACTION_INDEX : " + skillAction + " CoolTime : " + skillData.CoolTime ) ;
		var checkSkillTransition = new AIStateTransitionCheckMobIllusionSkill( skillAction , skillData.CoolTime , disangular_value , skillData.M_Skill_HP , skillData.
		M_Skill_Rate , false , 0.0f ) ;
		// The check's target group uses the caller's priority, while the float value above goes
		// into the check itself.
		checkSkillTransition.DoConnectTo( illusionCheckGroup , false , originTransitionPriority ) ;
		originCalculateGroup.Add( checkSkillTransition ) ;
		var checkIllustionTransition = new AIStateTransitionCheckVariable( "ENV.SKILL_MOB_ILLUSION" , true , false ) ;
		// Exit from the illusion group back to the caller's group, keyed on
		// "ENV.SKILL_MOB_ILLUSION".
		checkIllustionTransition.DoConnectTo( originCalculateGroup , false , ( int )TRANSITION_PRIORITY.STATE ) ;
		illusionCheckGroup.Add( checkIllustionTransition ) ;
		illusionCheckGroup.Add( new AIStateCommandSetAttackTarget( this , indexOfSelectedTarget_ , true , AIStateCommandSetAttackTarget
		.TargetType.RESET , "ENV.SKILL_MOB_ILLUSION" ) ) ;
		var skillAppearHoleGroup = new AIStateGroup( this , "ENV.SKILL_MOB_APPEAR_HOLE" ) ;
		skillAppearHoleGroup.Add( new AIStateCommandAction( this , ActionIndex.SKILL_A , false ) ) ;
		skillAppearHoleGroup.Add( new AIStateCommandRemoveAttackerTarget( this ) ) ;
		var waitingHoleGroup = new AIStateGroup( this , "ENV.MONSTER_WAIT_WILL_APPEAR_TARGET_HOLE" ) ;
		waitingHoleGroup.Add( new AIStateCommandAppearHole( this , spawnHoles , orderMixIndexList ) ) ;
		waitingHoleGroup.Add( new AIStateCommandIllusion( this , skillData.illusionCount , skillAction ) ) ;
		var returnDefaultGroup = new AIStateGroup( this , "ENV.RETURN_CORE_ANIMATION_STATE" ) ;
		// Both branches pass SELECT_CHANGEABLE_STATE; a zero or negative orderMixType, such as -1,
		// sends 0 instead.
		if ( orderMixType > 0 )
			returnDefaultGroup.Add( new AIStateCommandMixTransitionOrder( this , originCalculateGroup , AIState.MixType.SELECT_CHANGEABLE_STATE ,
				orderMixType ) ) ;
		else
			returnDefaultGroup.Add( new AIStateCommandMixTransitionOrder( this , originCalculateGroup , AIState.MixType.SELECT_CHANGEABLE_STATE
			, 0 ) ) ;
		returnDefaultGroup.Add( new AIStateCommandResetVariable( this , "ENV.SKILL_MOB_ILLUSION" , true ) ) ;
		// The hole group is added after the target reset, so it runs once the target is reset.
		illusionCheckGroup.Add( skillAppearHoleGroup ) ;
		
		// The hole animation gets 2 seconds before the holes appear.
		var waitHoleTransition = new AIStateTransitionTime( 2.0f ) ;
		waitHoleTransition.DoConnectTo( waitingHoleGroup , false , ( int )TRANSITION_PRIORITY.TIME_ELAPES ) ;
		skillAppearHoleGroup.Add( waitHoleTransition ) ;
		// The illusion gets 0.2 seconds before control returns.
		var activeSkillTransition = new AIStateTransitionTime( 0.2f ) ;
		activeSkillTransition.DoConnectTo( returnDefaultGroup , false , ( int )TRANSITION_PRIORITY.TIME_ELAPES ) ;
		waitingHoleGroup.Add( activeSkillTransition ) ;
	}
}
