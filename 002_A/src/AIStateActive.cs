/*
 * Sets the logic's active flag to a fixed value when the state starts and to its opposite when it
 * finishes.
 */
using UnityEngine;

public class AIStateActive : AIState
{
    bool _bActive;

    public AIStateActive(AbstractLogic logic, string name, bool bActive) : base(logic, name)
    {
        _bActive = bActive;
    }

    public override void OnStart()
    {
        logic.SetActive(_bActive);
    }

    public override void OnFinish()
    {
        logic.SetActive(!_bActive);
    }
}
