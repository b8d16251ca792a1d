/*
 * Drives an object's logic state and ties it to movement, skill cancelling and auto-play. Awake
 * caches scene references and starts in move. TransitState consults a transition table before
 * changing state and adjusts the rigidbody on entering or leaving skill. MovingByRigidBody
 * switches the action between moving and combat idle. The auto-play pair remembers whether input
 * stopped auto-attack so it can be restored.
 */
using UnityEngine;

public partial class AbstractLogic : MonoBehaviour {
	
	protected virtual void Awake()
	{
		stageObject = MainManager.Instance.stageObject;
			
		networkObject = GetComponent<NetworkObject>();
		CacheComponents();
		inGameUIControl = MainManager.Instance.gameUI;
		
		state = LogicState.move;
	}
    
	public LogicState GetState()
	{
		return state;
	}
	
	public bool CanTransit(LogicState eState)
	{
		// Rows are the current state and columns the target, so whether re-entering the same state
		// is allowed depends on the table's diagonal.
		return stateTransitionTable[(int)state,(int)eState];
	}
	
	public bool TransitState(LogicState eState)
	{
		if(!CanTransit(eState))
		{
			if(Logger.ENABLE_LOG)
			{
				Logger.Instance.DE_LOG(time.Current + " " + name + " Transit failed : " + state + " -> " + eState);
			}
			return false;
		}
		
		// A permitted same-state transit returns true without touching the rigidbody.
		if(state != eState)
		{
			LogicState logicstate = state;
			state = eState;

			if(logicstate == LogicState.skill)
			{
				if(movableObject != null)
					movableObject.FixRigidBody(true);
			}
			
			if(state == LogicState.skill)
			{
				if(movableObject != null)
					movableObject.FixRigidBody(false);
			}
		}
		
		return true;
	}	
	
	public bool MovingByRigidBody(bool moving)
	{
		if(actionObject)
		{
			if(state != LogicState.skill && state != LogicState.jump && state != LogicState.transit)
			{
				ActionIndex index = actionObject.GetActionIndex();
				if (index == ActionIndex.action_none || index == ActionIndex.action_moving)
				{
					if(moving)
					{
						actionObject.RequestMoving(ActionIndex.action_moving, false, false, ActionPriority.high, true, ActionPriority.high);
						return true;
					}
				}
				// Dropping to combat idle also waits until the movable object itself reports it
				// has stopped.
				if(!moving && index == ActionIndex.action_moving)
				{
					if(movableObject.IsMoving() == false)
					{
						SetCombatIdle();
						return true;
					}
				}
			}
		}
		return false;
	}
	
	virtual protected void SetCombatIdle()
	{
		if(actionObject)
		{
			actionObject.RequestMoving(ActionIndex.action_combatidle, false, false, ActionPriority.high, true, ActionPriority.high);
		}
	}
	
	public virtual void CancelByInput(bool useSkillIfAvailable = false) 
	{
	
	}

	public void OnStopAutoPlayByInput()
	{
		if (stageObject.isAutoAttack == false) return;

		// Set only when auto-attack was on, so the restart call re-enables it once, then clears
		// the flag.
		prevAutoPlay = true;
		inGameUIControl.SetAutoPlay(false);
	}

	public void OnRestartAutoPlayByInput()
	{	
		if (prevAutoPlay == true)
		{
			inGameUIControl.SetAutoPlay(stageObject.isAutoAttack == true);
		}

		prevAutoPlay = false;
	}

	virtual protected bool CanCancelByInput() { return true; }

	public bool CanCancelSkill()
	{
		if (state == LogicState.skill)
		{
			if(isSkillCancel == false)
			{
				// A canCancelTime of zero or less means no cancel unless isSkillCancel is set;
				// with 0.5 and mSetTime 10.0, time 10.6 gives true.
				if(mShootingSkillData.attackData.canCancelTime > 0)
				{
					return (MainManager.Instance.GetTime() - mSetTime) > mShootingSkillData.attackData.canCancelTime;
				}
			}
			else
			{
				return true;
			}
		}
		return false;
	}

	bool CanCancelNormalAttack()
	{
		if (beginCancelNormalAttack && mAttackMode == AttackButtonMode.normal)
		{
			return true;
		}	 
		return false;
	}
}
