/*
 * Fires once a set time has passed since the timestamp stored in the TIME_TO_HOLE shared variable,
 * but only while the owner has the moving flag and is in the BLOCK_ATTACK logic state.
 */
using UnityEngine;

public class AIStateTransitionCheckCanMoveHole : AIStateTransition
{
	private float _rVirtualMoveHole;

	private float _rPrevMoveToHole;

    public AIStateTransitionCheckCanMoveHole(float rVirtualMoveHole)
    {
		_rVirtualMoveHole = rVirtualMoveHole;
		_rPrevMoveToHole = 0.0f;
    }

    public override void OnStart()
	{
		base.OnStart();
		// Reset so each start re-reads the shared timestamp instead of keeping the previous run's
		// value.
		_rPrevMoveToHole = 0.0f;
	}

	protected override bool CanTransition()
	{
		if( _rPrevMoveToHole == 0.0f )
		{
			object objValue = this.Parent.Parent.GetStateVariable(AISharedVariableName.TIME_TO_HOLE);
			if( objValue != null )
			{
				_rPrevMoveToHole = (float)objValue;
			}
		}

		if( _rPrevMoveToHole > 0.0f )
		{
			// Example: timestamp 10.0, current time 13.5 and a limit of 3.0 give a delta of 3.5,
			// which passes.
			float rDelta = MainManager.Instance.GetTime() - _rPrevMoveToHole;
			if( rDelta >= _rVirtualMoveHole )
			{
				if( this.Parent.Parent.HasAIFlag(AbstractLogic.AI_FLAG_MOVING) == true )
				{
					if( this.Parent.Parent.IsInLogicState(AbstractLogic.LogicState.BLOCK_ATTACK) == true )
					{
						Logger.Instance.LOG_WARNING( "Debug del out" + rDelta );
						return true;
					}
				}
			}
		}
		return false;
	}
}
