/*
 * Adds a range gate to the mob skill check. The attack target's distance from the owner must lie
 * between the configured minimum and maximum, inclusive, before the base cooldown and HP logic
 * runs. With no target it fails.
 */
using UnityEngine;

public class AIStateTransitionCheckMobSkillWithDistance : AIStateTransitionCheckMobSkill
{
    private float _rMinDistance;
    private float _rMaxDistance;

    public AIStateTransitionCheckMobSkillWithDistance(  ActionIndex nSkillID, float rSkillCoolTime, float rTransitionCoolTime,
                                                        float rCounterAttackTime, float rCounterAttackProp, bool bResult, float rCheckCoolTime,
                                                        float rMinDist, float rMaxDist)
    : base( nSkillID, rSkillCoolTime, rTransitionCoolTime, 
            rCounterAttackTime, rCounterAttackProp, bResult, rCheckCoolTime)
    {
        _rMinDistance = rMinDist;
        _rMaxDistance = rMaxDist;
    }

    protected override bool CanPerform(bool bNotFailed = true)
    {
        AbstractLogic SyncedLogic = this.Parent.Parent.GetAttackTarget();
        if (SyncedLogic != null)
        {
            Vector3 vPosDist = SyncedLogic.GetTransform().position - this.Parent.Parent.GetTransform().position;
            // Squared distances avoid a square root, and the bounds are squared to match: min 2
            // and max 5 accept squared distances from 4 to 25.
            float rCurrentDist = vPosDist.sqrMagnitude;
            if (_rMinDistance * _rMinDistance <= rCurrentDist)
            {   
                if(rCurrentDist <= _rMaxDistance * _rMaxDistance)
                {
                    return base.CanPerform(bNotFailed);
                }
            }
        }
        return false;
    }
}
