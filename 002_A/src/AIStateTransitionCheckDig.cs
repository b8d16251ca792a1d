/*
 * Triggers when the owner's selected target is a prop logic of class type 116 that reports itself
 * targetable by the owner, checked at most once per m_fCheckPeriod. CanApply is public and static,
 * so it can run without an instance.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;


public class AIStateTransitionCheckDig : AIStateTransition
{
	private AbstractLogic m_cLogic;
	private float m_fCheckPeriod;
	private float m_fLastCheckedTime;
	private string m_strPropVar;

	public AIStateTransitionCheckDig(AbstractLogic cLogic, float fCheckPeriod, string strPropVar)
	{
		m_cLogic = cLogic;
		m_fCheckPeriod = fCheckPeriod;
		m_strPropVar = strPropVar;
		m_fLastCheckedTime = 0f;
	}

	public static bool CanApply(AbstractLogic cTarget)
	{
		if (cTarget != null)
		{
			// A target of any other class type gives false without a cast.
			if ((int)cTarget.GetNetworkObject().classType == 116)
			{
				PropLogic cPropLogic = (PropLogic)cTarget;
				if (cPropLogic)
				{
                    return cPropLogic.IsTargetableByMe();
				}
			}
		}

		return false;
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
		if ((curTime - m_fLastCheckedTime > m_fCheckPeriod))
		{
			m_fLastCheckedTime = curTime;

			bool bCanApply = CanApply(m_cLogic.SelectedTargetObject);
			if(bCanApply)
			{
				// A skill target stored under m_strPropVar that is the selected target returns
				// true at once.
				System.Object cSkillTarget = BattleManager.Instance.GetSkillTarget(m_strPropVar);
				if (cSkillTarget != null)
				{
					AbstractLogic cSkillTargetLogic = cSkillTarget as AbstractLogic;

					if (cSkillTargetLogic ==  m_cLogic.SelectedTargetObject)
					{
						return true;
					}
				}
			}

			// Otherwise the answer is the CanApply result alone.
			return bCanApply;
		}
		return false;
	}
}
