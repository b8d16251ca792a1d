using UnityEngine;
using System;
using System.Security.Cryptography;


/// <summary>
/// Periodic check that the skill target stored under m_sCheckVar carries every bit of m_nCheckFlag.
/// </summary>
public class AIStateTransitionCheckSkillEffect : AIStateTransition
{
	private string m_sCheckVar;
	private int m_nCheckFlag;
	private bool m_cReturnIfTrue;
	private float m_fCheckPeriod;
    private float m_fLastCheckedTime;
	
	public AIStateTransitionCheckSkillEffect(string checkVar, int checkFlag, bool returnIfTrue, float checkPeriod)
	{
		m_sCheckVar = checkVar;
		m_nCheckFlag = checkFlag;
		m_cReturnIfTrue = returnIfTrue;
		m_fCheckPeriod = checkPeriod;
        m_fLastCheckedTime = 0f;
	}

	/// <summary>
	/// The partner's skill builders ask for a cyclic check instead of a period: a cyclic one
	/// checks once per typical skill logic interval, the other on every call.
	/// </summary>
	public AIStateTransitionCheckSkillEffect(string checkVar, int checkFlag, bool returnIfTrue, bool cycle)
		: this(checkVar, checkFlag, returnIfTrue, cycle ? ConstantUtility.CycleTypicalSkillActionLogicIntervalDuration : 0f)
	{
	}

	/// <summary>
	/// Determines whether this transition is triggered.
	/// </summary>
	///<returns>
	/// True if the transition condition is met, otherwise false
	///</returns>
	protected override bool CanTransition()
	{
		float curTime = MainManager.Instance.GetTime();
		// A zero last-check time forces an evaluation on the first call.
		if ((m_fLastCheckedTime == 0) || (curTime - m_fLastCheckedTime > m_fCheckPeriod))
		{
            m_fLastCheckedTime = curTime;
			bool bIsContained = false;
			System.Object cObject = GetMyLogic().GetVariable(m_sCheckVar);
			if (cObject != null)
			{
				// Direct cast: a non-null skill target that is not an AbstractLogic throws.
				AbstractLogic cTarget = (AbstractLogic)cObject;
				// All flag bits must be present, not just any; a destroyed target never matches.
				bIsContained = ((!cTarget.IsDestoryed) && ((cTarget.GetSkillEffectDisplayFlag() & m_nCheckFlag) == m_nCheckFlag));
			}
			
			// With m_cReturnIfTrue false this fires when the effect is absent or there is no
			// target.
			bool bIsDoingIt = (bIsContained == m_cReturnIfTrue);
			if (bIsDoingIt)
			{
				Log("Skill effect check done", "LogicUtility");
			}
			
			return bIsDoingIt;
		}
		return false;
	}
}
