/*
 * Mob skill check that can only pass while the owner is in the FOCUS_HP logic state; outside it
 * CanPerform is always false, so only a check expecting false can fire there.
 */
using UnityEngine;

public class AIStateTransitionCheckMobIllusionSkill : AIStateTransitionCheckMobSkill
{
	public AIStateTransitionCheckMobIllusionSkill(  ActionIndex nSkillID, float rSkillCoolTime, float rTransitionCoolTime,
                                                    float rCounterAttackTime, float rCounterAttackProp, bool bResult, float rCheckCoolTime)
    : base( nSkillID, rSkillCoolTime, rTransitionCoolTime, 
            rCounterAttackTime, rCounterAttackProp, bResult, rCheckCoolTime)
	{
	}

	protected override bool CanPerform(bool bNotFailed = true)
	{
        if(this.Parent.Parent.IsInLogicState(AbstractLogic.LogicState.FOCUS_HP))
        {
            return base.CanPerform(bNotFailed);
        }
		return false;
	}
}
