/*
 * Picks a skill for a monster from its distance to the target and sends the logic into the Attack
 * state with that skill. Skill IDs are read from the ActionObject into an array of slots, and each
 * slot is checked against its attack range. One in-range skill is drawn at random; if none is
 * drawn, the longest-range skill is used.
 */
using UnityEngine;
using System.Collections.Generic;

// select skill automatically
public class AIStateSelectSkill : AIState
{
    public AIStateSelectSkill(AbstractLogic logic, string name) : base(logic, name)
    {

    }

    struct SelectInfo
    {
        public SelectInfo(int i, float d)
        {
            index = i;
            distance = d;
        }

        public int index;
        public float distance;
    };
    /// <summary>
    /// Indexed by ActionIndex; only the three attack slots are written, so every other slot keeps 0
    /// and the loop skips it.
    /// </summary>
    int[] _skills = new int[(int)ActionIndex.MaxSkill];
    List<SelectInfo> _availSkills = new List<SelectInfo>();

    public override void Do()
    {
        AbstractLogic target = (AbstractLogic)logic.ParamValue("Target");

        if (target)
        {
            float dist = Vector3.Distance(target.GetMotor().position, logic.GetMotor().position);

            NetworkObject no = logic.GetComponent<NetworkObject>();
            if (no.classType == ComponentType.MONSTER)
            {
                // skill
                ActionObject ao = logic.GetComponent<ActionObject>();

                _skills[(int)ActionIndex.AttackJump] = ao.GetNumberData(ActionIndex.SKILL1);
                _skills[(int)ActionIndex.AttackMagic] = ao.GetNumberData(ActionIndex.SKILL2);
                _skills[(int)ActionIndex.AttackMelee] = ao.GetNumberData(ActionIndex.SKILL3);

                float dMax = 0.0f;
                float mMax = 0.0f;
                int mMaxIndex = 0;
                int dMaxIndex = 0;

                // step-1
                _availSkills.Clear();
                for (int i = 0; i < _skills.Length; i++)
                {
                    var skillID = _skills[i];

                    // A zero ID marks an empty slot; slots without skill data are skipped too.
                    if (skillID == 0)
                    {
                        continue;
                    }

                    GameDB.Skills lpSkill;
                    if (!logic.GetSkillData(skillID, out lpSkill))
                        continue;

                    float ar = lpSkill.AR;
                    float dratio = lpSkill.DamageRatio;

                    // attack distance list
                    if (dist <= ar)
                    {
                        _availSkills.Add(new SelectInfo(i, ar));
                    }

                    // max is within distance
                    if (dist <= ar && dMax < dratio)
                    {
                        mMaxIndex = i;
                        dMax = dratio;
                    }

                    // max 
                    if (mMax < ar)
                    {
                        mMax = ar;
                        dMaxIndex = i;
                    }
                }

                // select skill index and distance
                int skillIdx = 0;
                float fDist = 0.0f;

                if (_availSkills.Count > 0)
                {
                    var index = Random.Range(0, _availSkills.Count);
                    skillIdx = _availSkills[index].index;
                    fDist = _availSkills[index].distance;
                }

                // no available 
                if (skillIdx == 0)
                {
                    skillIdx = dMaxIndex;

                    logic.SetAttackDistance(mMax);
                }
                else
                {
                    logic.SetAttackDistance(fDist);
                }


                // The Attack state argument is AttackSkillBase plus the slot index, so slot 3
                // becomes base + 3.
                var ret = logic.StateGoto("Attack", _AIState.Value("AttackSkillBase") + skillIdx);
            }
        }
        else
        {
            Logger.Instance.LOG_WARNING("no target!!");
        }
    }
}
