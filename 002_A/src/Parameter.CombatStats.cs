using UnityEngine;

/// <summary>
/// Immunities a hit checks, and the HP setters the logics call.
/// </summary>
public partial class Parameter : MonoBehaviour
{
    public bool isImmuneGroup(AbnormalStateFlag state)
    {
        return (immuneFlag & (int)state) != 0;
    }

    public float GetCurrentHPRatio()
    {
        return MAX_HP > 0 ? (float)GetHP() / MAX_HP : 0f;
    }

    // The stage ready screen's party power by the stat a stage asks for: a character has one attack
    // (ATK) and one defence (DEF), which stand for both the physical and the magic kind.
    public float GetAttackPhysic() { return ATK; }
    public float GetAttackMagic() { return ATK; }
    public float GetPhysiceDefence() { return DEF; }
    public float GetMagicDefence() { return DEF; }
}
