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

    // A stage's fixed stats (client-only play) under the names the character sets them by: each
    // is the matching part of the stat, so a fixed base with its other parts zeroed is the stat.
    public int FixHP { get { return GetBASE_MHP(); } set { SetBASE_MHP(value); } }
    public int FixMaxHP { get { return GetRatio_MHP(); } set { SetRatio_MHP(value); } }
    public int AddMaxHP { get { return GetADD_MHP(); } set { SetADD_MHP(value); } }
    public int FixATK { get { return GetATK_BASE(); } set { SetATK_BASE(value); } }
    public int FixMinATK { get { return GetATK_Ratio(); } set { SetATK_Ratio(value); } }
    public int FixMaxATK { get { return GetATK_Ratio(); } set { SetATK_Ratio(value); } }
    public int AddMaxATK { get { return GetATK_ADD(); } set { SetATK_ADD(value); } }
    public int FixDEF { get { return GetDEF_BASE(); } set { SetDEF_BASE(value); } }
    public int FixMinDEF { get { return GetDEF_Ratio(); } set { SetDEF_Ratio(value); } }
    public int AddMinDEF { get { return GetDEF_ADD(); } set { SetDEF_ADD(value); } }

    /// <summary>A bind holds the body in place: it is the immunity to being pushed.</summary>
    public const int HAS_BIND_USE_INTERNAL_FIELD = IMMUNE_PUSH_PULL;

    public bool HasBind(int flag) { return IsImmune(flag); }

    /// <summary>The value the network state carries: the current HP.</summary>
    public int ToInt() { return GetHP(); }

    /// <summary>
    /// The damage one hit of the skill does to target (a plain hit, before any roll for critical
    /// or evasion), for the attacker's side and the opposite side alike.
    /// </summary>
    public int GetCalcedSkillAttackPower(Parameter target, ref GameDB.Skills skillData, ParameterRatioCoef.HitType hitType)
    {
        return GetAtkMotionDmg(target, ref skillData, HitType.Normal);
    }

    /// <summary>
    /// The damage attacker's hit does to this character.
    /// </summary>
    public int CalcDamage(Parameter attacker, ref GameDB.Skills skillData, HitType hitType)
    {
        return attacker.GetAtkMotionDmg(this, ref skillData, hitType);
    }

    /// <summary>The attack range the AI keeps to.</summary>
    public float ATTACK => AR;

    /// <summary>A fixed maximum HP; the HP is full.</summary>
    public void SetMaxHP(int maxHP) { RedefineHP(maxHP); }

    public void CalculateHP(int hp, bool refreshHPBar) { SetCurrentHP(hp, refreshHPBar); }

    /// <summary>Where the character stands on the ground plane.</summary>
    public Vector2 Position { get { return new Vector2(transform.position.x, transform.position.z); } }

    public int GetCriticalRate() { return Mathf.RoundToInt(CRT); }
    public float GetResistWater() { return GetRatioResistE(); }
    public float GetResistThunder() { return GetRatioResistI(); }
    public float GetResistWind() { return GetRatioResistP(); }

    // A weapon's damage span as an item shows it: its DPS at attack speed and spread asp and rng.
    public static float ItemDPSOrDefenceMinValue(float asp, float wpnDPS, float rng) { return GetMyMinDMG(asp, wpnDPS, rng); }
    public static float ItemDPSOrDefenceMaxValue(float asp, float wpnDPS, float rng) { return GetMyMaxDMG(asp, wpnDPS, rng); }

    /// <summary>The partner's attack values are taken from these parameters.</summary>
    public void SetDefaultPartnerParameter(ParameterForAttack paramForAttack) { GetParamForAttack(paramForAttack); }

    /// <summary>An equipped item's stats, its three option lists and its enchant rank are added.</summary>
    public void SetBasicItem(int itemID, short[] option1, short[] option2, short[] option3, int rank)
    {
        SetOption(itemID, option1, option2, option3, rank);
    }

    // A mob's added damage per second is its weapon DPS.
    public float GetAddDamagePerSecond() { return GetWpnDPS(); }
    public void SetAddDamagePerSecond(float dps) { SetWpnDPS(dps); }

    public int move;

    // A barricade that cannot die or be destroyed.
    public bool isDeath;
    public bool isDestructible = true;
    public void SetDeath(bool on) { isDeath = on; }
    public void SetDestructible(bool on) { isDestructible = on; }

    /// <summary>A ratio left at its base: it changes nothing.</summary>
    public const int BASE_VALUE_NO_CHANGE = 0;

    /// <summary>
    /// The name the HP bar shows: the character's player name, else the object's.
    /// </summary>
    public string GetPlayerName()
    {
        CharacterLogic character = GetComponent<CharacterLogic>();
        if (character != null && character.GetPlayerData() != null && !string.IsNullOrEmpty(character.GetPlayerData().playername))
        {
            return character.GetPlayerData().playername;
        }
        return name;
    }

    /// <summary>
    /// What skills left on the character (invincibility, stun and element modifiers) is cleared,
    /// as after a revival; keepInvincibleFlag keeps those invincibility bits.
    /// </summary>
    public void ClearStatus(int keepInvincibleFlag)
    {
        int kept = invincibleFlag & keepInvincibleFlag;
        SetInvincible(false);
        if (kept != 0)
        {
            SetInvincible(true, kept);
        }
        addedStunTime = 0f;
        ElementDOTRatio = 0f;
        decreasedStunTimeByAttack = 0f;
    }

    // What the equipment's options add up to (SetOption): attack, critical guard, defence,
    // evasion and the six resistances.
    public float GetSumAtt() { return GetATK_ADD(); }
    public float GetSumInhibitAtt() { return Ratio_AntiCritical; }
    public float GetSumDef() { return GetDEF_ADD(); }
    public float GetSumEvasion() { return Ratio_Evade; }
    public float GetResist()
    {
        return GetRatioResistF() + GetRatioResistE() + GetRatioResistI() + GetRatioResistP() + GetRatioResistR() + GetRatioResistD();
    }

    /// <summary>
    /// The stat changes a skill makes to its caster, by the skill's id (none for an unknown id).
    /// </summary>
    public void ApplySkillParameter(int skillID)
    {
        GameDB.Skills skillData;
        if (skillID != 0 && AbstractSingleton<GameDB>.Instance.GetData(skillID, out skillData))
        {
            SetSkillData(ref skillData, GameDB.Skills.FlagTarget.TO_ME);
        }
    }

    /// <summary>The maximum HP scaled by hpRate; the HP is full.</summary>
    public void SetMaxHP(float hpRate) { RedefineHP(Mathf.RoundToInt(MAX_HP * hpRate)); }

    // The stage's scale rate, as the monster's refresh sets it.
    public float scaleRate = 1f;

    public void SetScaleRate(float rate) { scaleRate = rate; }
}
