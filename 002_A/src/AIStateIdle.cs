/*
 * Idle behaviour run on each Do call. Depending on the constructor flags, it applies the
 * configured auto-move directions to the MovableObject, triggers a fixed action and steers toward
 * a found target; it stops the attack on every call.
 */
using UnityEngine;

public class AIStateIdle : AIState
{
    bool _extractMotion;
    ActionIndex _action;
    bool _findPath = false;

    public AIStateIdle(AbstractLogic logic, string name, bool extractMotion = true, ActionIndex action = ActionIndex.None, bool findPath = false) : base(logic, name)
    {
        _extractMotion = extractMotion;
        _action = action;

        _findPath = findPath;
    }

    public override void Do()
    {
        MovableObject mo = logic.GetComponent<MovableObject>();
        if (mo != null)
        {
            if (_extractMotion)
            {
                mo.ApplyMove(_AIState.Value("AutoMoveForward") != 0,
                                _AIState.Value("AutoMoveBackward") != 0,
                                _AIState.Value("AutoMoveLeft") != 0,
                                _AIState.Value("AutoMoveRight") != 0
                           );        
            }
            
        }

        // Runs even when there is no MovableObject, so any attack is cancelled before the optional
        // action below is triggered.
        logic.StopAttack();

        if (_action != ActionIndex.None)
        {
            AIStateCommandAction.TriggerAction(logic, _action);
        }

        if (_findPath)
        {
            AbstractLogic targetLogic = logic.FindTarget();
            if (targetLogic != null)
            {
                // Path following goes through the MovableObject, so without one a found target is
                // ignored.
                if (mo != null)
                {
                    mo.FollowTarget(targetLogic.GetMotor().position, _AIState.Value("AutoFindFarDistance") != 0);
                }
            }

        }
    }
}
