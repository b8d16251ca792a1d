/*
 * Decides, at most once per check period, whether an AI state should move on because of its
 * defence action. Each check reads the cooldown value for m_eTransitDefenceIDX, decides whether
 * the owner is defending (DEFENCE state with no selected target), and answers according to
 * m_eCheckType. m_cLogic comes only from the constructor and is dereferenced on every check, so it
 * must not be null.
 */
using UnityEngine;
using System.Security.Cryptography;


public class AIStateTransitionCheckDefencePC : AIStateTransition
{
	public enum CheckType
	{
		/// <summary>
	    /// Checks if can;
	    /// </summary>
		CHECK_CAN,
		/// <summary>
	    /// Checks if defending (is defending);
	    /// </summary>
		CHECK_DEFENDING,
		/// <summary>
	    /// Checks if cooling down but can;
	    /// </summary>
		CHECK_COOLDOWN,
	}
	private AbstractLogic m_cLogic;
	private float m_fConsiderDefenceDurration;
	private float m_fNextUseTime;
	private CheckType m_eCheckType;
	private float m_fCheckPeriod;
	private ActionIndex m_eTransitDefenceIDX;
    private float m_fLastCheckedTime;

	public AIStateTransitionCheckDefencePC(AbstractLogic cLogic, float fConsiderDefenceDurration, float fNextUseTime, 
		ActionIndex eTransitDefenceIDX, CheckType eCheckType, float fCheckPeriod)
	{
		m_cLogic = cLogic;
		m_fConsiderDefenceDurration = fConsiderDefenceDurration;
		m_fNextUseTime = fNextUseTime;
		m_eCheckType = eCheckType;
        m_eTransitDefenceIDX = eTransitDefenceIDX;
		m_fCheckPeriod = fCheckPeriod;
        m_fLastCheckedTime = 0f;
        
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
		// Between checks this returns false rather than the last result.
		if (curTime - m_fLastCheckedTime > m_fCheckPeriod)
		{
            m_fLastCheckedTime = curTime;
			float m_fCoolDown = m_cLogic.getCoolTime(m_eTransitDefenceIDX);
			float m_fCDTime = curTime - m_fCoolDown;
			
			AbstractLogic.LogicState eLogicState = m_cLogic.CurLogicState;
			bool bIsDefending = false;
			if (eLogicState == AbstractLogic.LogicState.DEFENCE)
			{
				// DEFENCE with a selected target does not count as defending.
				if (m_cLogic.SelectedTargetObject == null)
				{
					bIsDefending = true;
				}
				else 
				{
					bIsDefending = false;
				}
			}
			else
			{
				bIsDefending = false;
			}
			// True when the window test and bIsDefending agree; for example, with a duration of 2,
			// curTime 10 and a cooldown value of 9, m_fCDTime is 1, so the result is true only
			// while defending.
			bool bCanUseDefence = ((m_fCDTime <= m_fConsiderDefenceDurration ) == (bIsDefending));
			// This default is kept only if m_eCheckType is none of the three cases.
			bool bOnCoolDown = true;

			switch (m_eCheckType)
			{
			case CheckType.CHECK_CAN:
				bOnCoolDown = bCanUseDefence;
				break;
			case CheckType.CHECK_DEFENDING:
				bOnCoolDown = bIsDefending;
				break;
			case CheckType.CHECK_COOLDOWN:
				// Since bIsDefending is false here, bCanUseDefence needs m_fCDTime >
				// m_fConsiderDefenceDurration; for example, 3 > 2 passes.
				bOnCoolDown = ((!bIsDefending) && bCanUseDefence);
				break;
			}

            if (bOnCoolDown)
            {
				Log("PC defence check done", "LogicUtility");
			}

			return bOnCoolDown;
		}

		return false;
	}

}
