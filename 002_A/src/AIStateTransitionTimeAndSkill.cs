/*
 * Passes at once while the owner is attacking with a normal attack action. Otherwise it falls back
 * to the timed check, and the immediate pass leaves that timer unchanged.
 */
using UnityEngine;

public class AIStateTransitionTimeAndSkill : AIStateTransitionTime {
    public AIStateTransitionTimeAndSkill(float inspectTime)
        : base(inspectTime)
    {
    }

    protected override bool CanTransition()
    {
        if (parentState.GetOwner().IsInLogicState(AbstractLogic.LogicState.ATTACK))
        {
            if (ActionObject.IsNormalAttack(parentState.GetOwner().GetCurActionID()))
            {
                return true;
            }
        }

        return base.CanTransition();
    }
}
