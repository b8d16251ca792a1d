/*
 * Wanders around the stored origin. Random points inside a square of half-width AutoMoveDistance
 * around OriginPosition are tried until one lies at least AutoMoveMinDistanceSqr (squared) from
 * the current position, and the logic then follows that point.
 */
using UnityEngine;

public class AIStateWalkAround : AIState
{
    public AIStateWalkAround(AbstractLogic logic, string name)
        : base(logic, name)
    {

    }

    public override void Do()
    {
        float fMaxDir = _AIState.Value("AutoMoveDistance");
        Vector3 oriPos = (Vector3)logic.ParamValue("OriginPosition");
        Vector3 targetPos = Vector3.zero;

        int iTryCount = _AIState.Value("AutoMoveMaxTry");
        while (true)
        {
            targetPos = oriPos +
               new Vector3(Random.Range(-fMaxDir, fMaxDir),
                        _AIState.Float("AutoMoveHeight"),
                        Random.Range(-fMaxDir, fMaxDir));

            if ((logic.GetMotor().position - targetPos).sqrMagnitude >= _AIState.Float("AutoMoveMinDistanceSqr"))
                break;

            // Each miss lowers the try budget by AutoMoveTryStep, and once the budget falls below
            // AutoMoveTryMin the call returns without moving; a start of 10, a step of 3 and a
            // minimum of 0 allow four tries.
            iTryCount -= _AIState.Value("AutoMoveTryStep");
            if (iTryCount < _AIState.Value("AutoMoveTryMin"))
                return;
        }

        bool ret = logic.FollowTarget(targetPos, _AIState.Value("AutoMoveRunning") != 0, _AIState.Float("AutoMoveSpeed"),
           _AIState.Value("AutoMoveAuto") != 0);
    }
}
