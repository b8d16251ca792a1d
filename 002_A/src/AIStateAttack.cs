/*
 * On every Do call, passes the logic and the two attack flags fixed at construction to
 * AIStateCommandAttack.TriggerAction, which does all the work.
 */
using UnityEngine;

public class AIStateAttack : AIState
{
    bool _attackContinuous;
    bool _keyReleased;

    public AIStateAttack(AbstractLogic logic, string name, bool attackContinuous = false, bool keyReleased = false) :
        base(logic, name)
    {
        _attackContinuous = attackContinuous;
        _keyReleased = keyReleased;
    }

    public override void Do()
    {
        AIStateCommandAttack.TriggerAction(logic, _attackContinuous, _keyReleased);
    }
}
