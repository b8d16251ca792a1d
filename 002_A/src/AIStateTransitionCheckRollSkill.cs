/*
 * Roll skill check that applies only while the attack target is performing an attacking action.
 */
using UnityEngine;

public class AIStateTransitionCheckRollSkill : AIStateTransitionCheckMobSkill 
{
	public AIStateTransitionCheckRollSkill(  ActionIndex nSkillID, float rSkillCoolTime, float rTransitionCoolTime,
                                                  float rCounterAttackTime, float rCounterAttackProp, bool bResult, float rCheckCoolTime)
	: base( nSkillID, rSkillCoolTime, rTransitionCoolTime, 
			rCounterAttackTime, rCounterAttackProp, bResult, rCheckCoolTime)
	{
	}
	
	protected override bool CanPerform(bool bNotFailed = true)
	{
		AbstractLogic SyncedLogic = this.Parent.Parent.GetAttackTarget();
		if(SyncedLogic != null)
		{
			if(ActionObject.CheckAttackingAction(SyncedLogic.CurrentAction))
			{
				// A Failed current action is allowed only if the skill can be cancelled, and the
				// base is then called with false so its own Failed guard does not reject it.
				if(this.Parent.Parent.CurrentAction != ActionIndex.Failed ||
					this.Parent.Parent.CanCancelSkill())
				{
					return base.CanPerform(false);
				}
			}
		}
		return false;
	}
}
