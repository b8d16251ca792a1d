/*
 * Fires whenever the owner's current action is neither Right nor Left. No state is kept between
 * checks.
 */
using UnityEngine;

public class AIStateTransitionCheckMoved : AIStateTransition
{
    public AIStateTransitionCheckMoved()
    {
    }

	protected override bool CanTransition()
	{
		return (this.Parent.Parent.CurrentAction != ActionIndex.Right) &&
            (this.Parent.Parent.CurrentAction != ActionIndex.Left) == true;
	}
}
