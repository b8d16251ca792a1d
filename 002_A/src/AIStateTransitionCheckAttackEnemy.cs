using UnityEngine;
using System;
using System.Security.Cryptography;


/// <summary>
/// Periodic check for an attackable enemy in range; the result is compared with m_cReturnIfTrue, so
/// it can fire on having or on lacking a target.
/// </summary>
public class AIStateTransitionCheckAttackEnemy : AIStateTransition
{
	public enum CheckType
	{
		/// <summary>
		/// Check target's target
		/// </summary>
		CHECK_TARGETS_TARGET,
		/// <summary>
		/// Check skill target
		/// </summary>
		CHECK_SKILL_TARGET,
	}
	/// <summary>
	/// No constructor sets this, so it stays CHECK_TARGETS_TARGET unless changed elsewhere in the
	/// class.
	/// </summary>
	private AIStateTransitionCheckAttackEnemy.CheckType m_eCheckType = CheckType.CHECK_TARGETS_TARGET;
	private AbstractLogic m_cLogic;
	private float m_fConsiderAttack;
	private bool m_cReturnIfTrue;
	private float m_fCheckPeriod;
	private float m_fSeekingRange;
	private ActionIndex m_eAttackIDX;
    private float m_fLastCheckedTime;
    private bool m_NeedFilterInvaidClass;
    
	public AIStateTransitionCheckAttackEnemy(AbstractLogic cLogic, float fConsiderAttack, float fSeekingRange, ActionIndex eAttackIDX,
        bool bReturnIfTrue, float fCheckPeriod)
	{
		m_cLogic = cLogic;
		m_fConsiderAttack = fConsiderAttack;
		m_fSeekingRange = fSeekingRange;
		m_cReturnIfTrue = bReturnIfTrue;
		m_eAttackIDX = eAttackIDX;
		m_fCheckPeriod = fCheckPeriod;
        m_fLastCheckedTime = 0f;
	}
    
	/// <summary>
	/// This overload leaves m_cLogic null; CanTransition then checks for the state's owner.
	/// </summary>
	public AIStateTransitionCheckAttackEnemy(float fConsiderAttack, float fSeekingRange, ActionIndex eAttackIDX,
		bool bReturnIfTrue, float fCheckPeriod)
	{
		m_fConsiderAttack = fConsiderAttack;
		m_fSeekingRange = fSeekingRange;
		m_cReturnIfTrue = bReturnIfTrue;
		m_eAttackIDX = eAttackIDX;
		m_fCheckPeriod = fCheckPeriod;
        m_fLastCheckedTime = 0f;
		
	}

	/// <summary>
	/// The partner's skill builders name the check and its skill instead of giving ranges: an
	/// enemy is sought within the AI's find range, and the cooldown is not weighed.
	/// </summary>
	public AIStateTransitionCheckAttackEnemy(string checkName, string skillName, ActionIndex eAttackIDX, bool bReturnIfTrue, UpdateInterval checkPeriod)
		: this(0f, AIState.FIND_RANGE, eAttackIDX, bReturnIfTrue, checkPeriod)
	{
	}

	/// <summary>
	/// Target filter; subclasses narrow it but should keep the null check, since callers
	/// dereference the target after it passes.
	/// </summary>
	protected virtual bool CanApply(AbstractLogic cTarget)
	{
        return cTarget != null;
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
		// A zero last-check time forces an evaluation on the first call regardless of the period.
		if ((m_fLastCheckedTime == 0) || (curTime - m_fLastCheckedTime > m_fCheckPeriod))
		{
            m_fLastCheckedTime = curTime;
			if (m_cLogic == null) m_cLogic = GetMyLogic();
			AbstractLogic.LogicState eLogicState = m_cLogic.CurLogicState;
			// Already defending or attacking counts as having a target without seeking, and is
			// compared with m_cReturnIfTrue.
			if ((eLogicState == AbstractLogic.LogicState.DEFENCE) || (eLogicState == AbstractLogic.LogicState.ATTACK)) 
			{
				// do not need to seek target if already in defence or attack state
				return m_cReturnIfTrue;
			}
			float m_fCoolDown = m_cLogic.getCoolTime(m_eAttackIDX);
			float m_fCDTime = curTime - m_fCoolDown;
			
			// Computed but not used in the decision below.
			bool bInCoolDown = (m_fCDTime < m_fConsiderAttack);
			bool bHasTarget = false;
			AbstractLogic cTarget = null;

			if (m_eCheckType == CheckType.CHECK_TARGETS_TARGET)
			{
				// Prefers the selected target, falling back to the current attack target.
				cTarget = m_cLogic.SelectedTargetObject;

				if (cTarget == null)
				{
					cTarget = m_cLogic.AttackTargetObject;
				}

				if (CanApply(cTarget))
				{
					// Is having target already? yes go attack
					if (m_cLogic.CanGiveTargetEffect(cTarget.GetNetworkObject(), m_eAttackIDX) != AbstractLogic.LogicState.INVALID)
					{
						Vector3 vDist = m_cLogic.GetTransform().position - cTarget.GetTransform().position;
						// Compares squared distances to avoid a square root; range 5 means
						// sqrMagnitude up to 25.
						if (vDist.sqrMagnitude <= m_fSeekingRange * m_fSeekingRange)
						{
							bHasTarget = true;
						}
					}
				}

				if (!CanApply(cTarget))
				{
					// Only when no usable target exists does it pick the closest one and make it
					// the selected target.
					NetworkObject cNetworkObject = Network.Instance.GetClosestTarget(
						m_cLogic.GetNetworkObject(), m_fSeekingRange, 
						CommonDefine.TargetEffectTypeCode.ENEMY, null, null, m_NeedFilterInvaidClass);
					if (cNetworkObject != null)
					{
						cTarget = cNetworkObject.CurLogic as AbstractLogic;
						m_cLogic.SelectTargetObject(cTarget, false);
					}
				}

				// Re-tests so a freshly found target gets the same effect and range checks.
				if (CanApply(cTarget))
				{
					if (m_cLogic.CanGiveTargetEffect(cTarget.GetNetworkObject(), m_eAttackIDX) != AbstractLogic.LogicState.INVALID)
					{
						Vector3 vDist = m_cLogic.GetTransform().position - cTarget.GetTransform().position;
						if (vDist.sqrMagnitude <= m_fSeekingRange * m_fSeekingRange)
						{
							bHasTarget = true;
						}
					}
				}
			}
            else if (m_eCheckType == CheckType.CHECK_SKILL_TARGET)
			{
				// A lure skill target needs only a valid effect; range is not checked.
				System.Object cSkillTarget = m_cLogic.GetVariable("lure");
				if (cSkillTarget != null)
				{
					cTarget = cSkillTarget as AbstractLogic;
				}

				if (CanApply(cTarget))
				{
					// Is having target already? yes go attack
					if (m_cLogic.CanGiveTargetEffect(cTarget.GetNetworkObject(), m_eAttackIDX) != 
						AbstractLogic.LogicState.INVALID)
					{
						bHasTarget = true;
					}
				}
			}

			bool bIsDoingIt = (bHasTarget == m_cReturnIfTrue);
			if (bIsDoingIt)
			{
				Log("Target enemy check done", "LogicUtility");
			}
			return bIsDoingIt;
		}
		return false;
    }
}
