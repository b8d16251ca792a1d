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
}
