/*
 * Moves the logic to a random point near its target, at a set distance from the target and roughly
 * on the side where the logic already stands, by handing that point to FollowTarget.
 */
using UnityEngine;

public class AIStateBattleWalkAround : AIState
{
    public AIStateBattleWalkAround(AbstractLogic logic, string name)
        : base(logic, name)
    {
    }

    public override void Do()
    {
        AbstractLogic target = (AbstractLogic)logic.ParamValue("Target");

        if (target)
        {
            var targetTrans = target.GetMotor();

            Quaternion tLook = Quaternion.LookRotation(logic.GetMotor().position - targetTrans.position, Vector3.up);

            // The target-to-self yaw is shifted by a random angle within plus or minus
            // AutoMoveDegreeRange; for a logic due east of the target and a range of 30, the point
            // lies up to 30 degrees either side of east, AutoMoveDistance from the target.
            Vector3 targetPos = targetTrans.position
                + Quaternion.Euler(0.0f, tLook.eulerAngles.y + Random.Range(-_AIState.Value("AutoMoveDegreeRange"), _AIState.Value("AutoMoveDegreeRange")), 0.0f) * Vector3.forward
                * _AIState.Float("AutoMoveDistance");

            bool ret = logic.FollowTarget(targetPos, _AIState.Value("AutoMoveRunning") != 0, _AIState.Float("AutoMoveSpeed"),
                _AIState.Value("AutoMoveAuto") != 0);
        }
        else
        {
            Logger.Instance.LOG_ERROR("no target!!");
        }
    }
}
