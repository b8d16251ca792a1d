using UnityEngine;

/// <summary>
/// The stats under the names the screens and logics read them by, and the resets a refresh of the
/// parameters goes through.
/// </summary>
public partial class Parameter : MonoBehaviour
{
    // A partner farther than COME_BACK_HOME_DISTANCE (squared) from its place runs back; an AI
    // walk asks for AI_SPEED_WALK, 0 being the mover's own walk speed.
    public const float COME_BACK_HOME_DISTANCE = 25f;
    public const float AI_SPEED_WALK = 0f;

    public int Level
    {
        get { return GetLV(); }
        set { SetLV(value); }
    }

    public int GetATK(bool byRightHand = false) { return ATK; }
    public int GetTotalATK(bool byRightHand = false) { return ATK; }
    public int GetCurrentCP(bool byRightHand = false) { return ATK; }
    public float GetSpeed() { return RUN; }
    public int GetMaxHP() { return MAX_HP; }
    public int GetMAXHP() { return MAX_HP; }
    public int GetTotalHP() { return MAX_HP; }
    public float GetCritical() { return CRT; }
    public float GetTotalCritical() { return CRT; }
    public float GetHit() { return HIT; }
    public float GetHPRate() { return GetHPRatio(); }
    public float GetTotalHIT() { return HIT; }

    // The resistances by element, as the stat slots F, E, I, P, R and D hold them.
    public float GetResistFire() { return GetRatioResistF(); }
    public float GetResistEarth() { return GetRatioResistE(); }
    public float GetResistIce() { return GetRatioResistI(); }
    public float GetResistPoison() { return GetRatioResistP(); }
    public float GetResistRay() { return GetRatioResistR(); }
    public float GetResistDark() { return GetRatioResistD(); }

    /// <summary>
    /// Back to the defaults (InitOption), HP included: the logic's refresh sets the stats up again
    /// and then the skill effects on top.
    /// </summary>
    public void ResetParameter()
    {
        InitOption();
    }

    /// <summary>
    /// HP worked out again from the new stats: full.
    /// </summary>
    public void RecalcHPMPFromParameter()
    {
        SetCurrentHP(MAX_HP);
    }

    public void SetHPMP(int hp)
    {
        SetCurrentHP(hp);
    }

    /// <summary>
    /// A fixed full HP (blocks, air rooms): the maximum becomes fullHP and the HP is full.
    /// </summary>
    public void RedefineHP(int fullHP)
    {
        SetBASE_MHP(fullHP);
        SetADD_MHP(0);
        SetRatio_MHP(0);
        SetCurrentHP(fullHP, false);
    }

    public void Setting(int maxHP) { RedefineHP(maxHP); }
    public void InitializeAwake(int maxHP) { RedefineHP(maxHP); }
}
