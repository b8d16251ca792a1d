/*
 * Decides whether a mob may use a skill by combining cooldowns, a low-HP gate and a random roll,
 * and limits how often that decision is made. CanTransition runs CanPerform at most once per
 * _rCheckCoolTime and fires when the outcome equals _bResult. Subclasses override CanPerform to
 * add their own conditions before delegating here. A failed roll still makes the owner perform the
 * skill directly through DoAction.
 */
using UnityEngine;

public class AIStateTransitionCheckMobSkill : AIStateTransition
{
	private float _rSkillCoolTime;

	private float _rTransitionCoolTime;

	private bool _bResult;

	private float _rCheckCoolTime;

	private float _rCounterAttackTime;
	private float _rCounterAttackProp;

	private ActionIndex _nSkillID;

	private float _rPrevCheckTime;

	public AIStateTransitionCheckMobSkill( ActionIndex nSkillID, float rSkillCoolTime, float rTransitionCoolTime, 
                                           float rCounterAttackTime, float rCounterAttackProp, bool bResult, float rCheckCoolTime)
	{
		_nSkillID = nSkillID;
		_rSkillCoolTime = rSkillCoolTime;
		_rTransitionCoolTime = rTransitionCoolTime;
		_rCounterAttackTime = rCounterAttackTime;
		_rCounterAttackProp = rCounterAttackProp;
		_bResult = bResult;
		_rCheckCoolTime = rCheckCoolTime;
		_rPrevCheckTime = 0.0f;
	}

	protected virtual bool CanPerform( bool bNotFailed = true )
	{
		bool bResult = false;
		if( this.Parent.Parent.Parent != null )
		{
			// Passing false skips the guard against a Failed current action, as the roll subclass
			// does.
			if( bNotFailed == false ||
				this.Parent.Parent.CurrentAction != ActionIndex.Failed )
			{
				// Any stored knockdown time blocks the skill.
				if( this.Parent.Parent.GetStateVariable(AISharedVariableName.KNOCKDOWN_TIME) == null )
				{
					float rCurTime = MainManager.Instance.GetTime();
					float rActionTime = Parent.Parent.getCoolTime(_nSkillID);

					float rTransitionActionTime = this.Parent.Parent.getCoolTime(ActionIndex.Transition);

					Parameter param = this.Parent.Parent.GetComponent<Parameter>();
					// A recorded time of 0 is treated as ready regardless of the cooldown.
					if( rTransitionActionTime == 0 || rCurTime - rTransitionActionTime >= _rTransitionCoolTime )
					{
						if( rActionTime == 0 || rCurTime - rActionTime >= _rSkillCoolTime )
						{
							// Example: MAX_HP 300 and _rCounterAttackTime 0.5 give floor(100) =
							// 100, so HP must be 100 or less.
							if( param.GetHP() <= Mathf.FloorToInt(param.MAX_HP * _rCounterAttackTime * 2 / 3) )
							{
								// The int overload returns 0 to 3, so _rCounterAttackProp 2 passes
								// on 0, 1 or 2, about three times in four.
								float rRate = Random.Range(0,4);
								if( rRate <= _rCounterAttackProp )
								{
									bResult = true;
                                }
								else
								{
									Parent.Parent.DoAction(_nSkillID, false, true);
								}

                                if (Logger.ENABLE_LOG)
                                {
                                    Logger.Instance.DE_LOG("Debug del get out", _nSkillID, " Rand number: ", rRate, " - CounterAttackProp: ",
                                                        _rCounterAttackProp, " success: ", bResult,
                                                        " - Time from transition: ", (rCurTime - rTransitionActionTime),
                                                        " - time from skill: ", (rCurTime - rActionTime));
                                }
						   	}
						}
					}
				}
			}
		}
		return bResult;
	}

	protected override bool CanTransition ()
	{
		float rCheckTime = MainManager.Instance.GetTime();
		if (rCheckTime - _rPrevCheckTime > _rCheckCoolTime) 
		{
			_rPrevCheckTime = rCheckTime;

			bool bCanPerformStun = CanPerform();
			bool bResult = bCanPerformStun == _bResult;
			return bResult;
		}
		return false;
	}
}
