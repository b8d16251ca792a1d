/*
 * Tightens the attack-enemy check's virtual CanApply, so keeping the current target and accepting
 * the closest one found both skip targets that already show Fear or whose Taming_Prob is above
 * 0.5.
 */
using UnityEngine;
using System.Security.Cryptography;


public class AIStateTransitionCheckFearEnemy : AIStateTransitionCheckAttackEnemy
{
	public AIStateTransitionCheckFearEnemy(AbstractLogic cLogic, float fConsiderAttack, float fSeekingRange, ActionIndex eAttackIDX,
		bool bReturnIfTrue, float fCheckPeriod)
		: base (cLogic, fConsiderAttack, fSeekingRange, eAttackIDX, bReturnIfTrue, fCheckPeriod)
	{
	}

	/// <summary>
	/// checkName and skillName are not used; the base gets a consider-attack of 0 and
	/// AIState.FIND_RANGE.
	/// </summary>
	public AIStateTransitionCheckFearEnemy(AbstractLogic cLogic, string checkName, string skillName, ActionIndex eAttackIDX,
		bool bReturnIfTrue, UpdateInterval checkPeriod)
		: base (cLogic, 0f, AIState.FIND_RANGE, eAttackIDX, bReturnIfTrue, checkPeriod)
	{
	}
	
	protected override bool CanApply(AbstractLogic cTarget)
	{
		// The base check rejects null before the target is dereferenced.
		if (!base.CanApply(cTarget))
		{
			return false;
		}

		AbstractLogic cLogic = cTarget as AbstractLogic;
        return ((cLogic.GetSkillEffectDisplayFlag() & (int)AbnormalStateFlag.Fear) == 0)
            && (cLogic.GetParameter().Taming_Prob <= 0.5f);
	}

}
