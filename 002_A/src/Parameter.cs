/*
 * Holds one character's combat stats and turns them into derived values, hit outcomes and damage
 * numbers. Loaders (InitOption, SetPCOption, SetMobOption, SetOption, SetSkillData) fill the raw
 * base, add and ratio fields from GameDB records. The derived properties (ATK, DEF, AS, MAX_HP and
 * others) read those fields, and attack code compares two Parameter instances through them. Many
 * stats are stored twice, in a public field and in a private holder; Get* methods and most
 * formulas read the holder, so values must be written through the matching Set* method.
 * GetParamForAttack and ParameterForAttack.ApplyTo copy the combat subset out to a snapshot and
 * back onto a Parameter.
 */
using System;
using UnityEngine;

public partial class Parameter : MonoBehaviour
{
    /// <summary>
    /// Snapshot of the attack-related stats, filled by Parameter.GetParamForAttack and written back
    /// with ApplyTo. HP, movement speeds, attack radius, resistances, immunity and invincibility
    /// are not part of it, so ApplyTo leaves them unchanged on the target.
    /// </summary>
    public class ParameterForAttack
    {
        public int LV;

        public int BASE_MHP;

        public int ADD_MHP;

        public int Ratio_MHP;

        public int BASE_Attack;

        public int ADD_Attack;

        public int Ratio_Attack;

        public int BASE_Defence;

        public int ADD_Defence;

        public int Ratio_Defence;

        public float BASE_AttackSPD = 1f;

        public float ADD_AttackSPD;

        public float Ratio_AttackSPD;

        public float BASE_Critical;

        public float Ratio_Critical;

        public float BASE_AntiCritical;

        public float Ratio_AntiCritical;

        public float BASE_Hit;

        public float Ratio_Hit;

        public float BASE_Evade;

        public float Ratio_Evade;

        public float WpnDPS;

        public int RatioWpnPower;

        public float WpnDmgRNG;

        public bool hasDamageReductRate;

        public float DamageReductRate;

        public float Total_Added_Defence_Ratio;

        /// <summary>
        /// Copies every snapshot field onto param. Stats that have a private holder go through
        /// their Set* method so that both copies on the target change; plain fields are assigned
        /// directly. A field added here also has to be added to GetParamForAttack, or the round
        /// trip drops it.
        /// </summary>
        public void ApplyTo(Parameter param)
        {
            param.SetLV(LV);
            param.SetBASE_MHP(BASE_MHP);
            param.SetADD_MHP(ADD_MHP);
            param.SetRatio_MHP(Ratio_MHP);
            param.SetATK_BASE(BASE_Attack);
            param.SetATK_ADD(ADD_Attack);
            param.SetATK_Ratio(Ratio_Attack);
            param.SetDEF_BASE(BASE_Defence);
            param.SetDEF_ADD(ADD_Defence);
            param.SetDEF_Ratio(Ratio_Defence);
            param.BASE_AttackSPD = BASE_AttackSPD;
            param.ADD_AttackSPD = ADD_AttackSPD;
            param.Ratio_AttackSPD = Ratio_AttackSPD;
            param.SetBASE_Critical(BASE_Critical);
            param.Ratio_Critical = Ratio_Critical;
            param.SetBASE_AntiCritical(BASE_AntiCritical);
            param.Ratio_AntiCritical = Ratio_AntiCritical;
            param.BASE_Hit = BASE_Hit;
            param.Ratio_Hit = Ratio_Hit;
            param.SetBASE_Evade(BASE_Evade);
            param.Ratio_Evade = Ratio_Evade;
            param.RatioWpnPower = RatioWpnPower;
            param.SetWpnDPS(WpnDPS);
            param.WpnDmgRNG = WpnDmgRNG;
            param.hasDamageReductRate = hasDamageReductRate;
            param.DamageReductRate = DamageReductRate;
            param.Total_Added_Defence_Ratio = Total_Added_Defence_Ratio;
        }
    }

    private const float Cri_BaseAccu = 0f;

    /// <summary>
    /// Starting value of m_slowProb, and the same 2 that InitOption writes back into Slow_Prob.
    /// </summary>
    private const float BASE_SLOW_PROB = 2f;

    public int LV;

    public int HP;

    public int BASE_MHP;

    public int ADD_MHP;

    /// <summary>
    /// Per-mille bonus: MAX_HP multiplies by (1000 + ratio) / 1000, so 200 means +20%.
    /// </summary>
    public int Ratio_MHP;

    public int BASE_Attack;

    public int ADD_Attack;

    /// <summary>
    /// Per-mille bonus used by ATK in the same way as Ratio_MHP. Unlike MAX_HP, ATK keeps the
    /// multiplier at 1/1000 or more.
    /// </summary>
    public int Ratio_Attack;

    public int BASE_Defence;

    public int ADD_Defence;

    public int Ratio_Defence;

    public float BASE_AttackSPD = 1f;

    public float ADD_AttackSPD;

    /// <summary>
    /// Fraction that shortens the AS value: AS multiplies by (1 - ratio), floored at 0.1. A slow
    /// skill pushes it negative, which raises AS.
    /// </summary>
    public float Ratio_AttackSPD;

    public float BASE_WALK_SPD = 1f;

    public float BASE_RUN_SPD = 1f;

    /// <summary>
    /// Fractional change shared by WALK and RUN. Slow effects in SetSkillData lower it, and
    /// SetOption raises it by the item's IncreaseMSPD / 100.
    /// </summary>
    public float Ratio_SPD;

    public float BASE_AttackRadius;

    public float ADD_AttackRadius;

    public float Ratio_AttackRadius;

    public float BASE_Critical;

    public float Ratio_Critical;

    public float BASE_AntiCritical;

    public float Ratio_AntiCritical;

    public float BASE_Hit;

    public float Ratio_Hit;

    public float BASE_Evade;

    public float Ratio_Evade;

    /// <summary>
    /// Probability in [0,1] compared with a random roll in GetAdvancedHitType. A roll above it
    /// turns the result into a NoShake_ hit type.
    /// </summary>
    public float DamageAniProb = 1f;

    public float continuousAttackPeriod = 1f;

    public float SIGHT;

    public float CHASE;

    public float WpnDPS;

    public int RatioWpnPower;

    public float WpnDmgRNG;

    /// <summary>
    /// When true, damage is reduced by the fraction DamageReductRate instead of by subtracting DEF.
    /// SetMobOption always sets it, and skill effect 15 sets it too.
    /// </summary>
    public bool hasDamageReductRate;

    public float DamageReductRate;

    public bool overpowered;

    /// <summary>
    /// Added to 1 and used as a multiplier on the defence ratio in GetAppliedDEF_Ratio. For
    /// example, -0.3 leaves 70% of the reduction. Skill effects 42 and 43 raise and lower it.
    /// </summary>
    public float Total_Added_Defence_Ratio;

    /// <summary>
    /// Distance at or beyond which GetAtkMotionDmg deals no damage to this character. 0 disables
    /// the check, and a positive value here makes GetAtkMotionDmg skip the melee check.
    /// </summary>
    public float ignoreRangedAttackDistance;

    public float ignoreMeleeAttackDistance;

    public float bloodSuckingHealRatio;

    public float reflectDamageRatio;

    /// <summary>
    /// Resistance percentages for attributes 2 to 7, read back through GetAppliedResistPer. Setters
    /// cap each value at GameDB's MAX_RESISTANCE.
    /// </summary>
    public float RatioResistF;

    public float RatioResistE;

    public float RatioResistI;

    public float RatioResistP;

    public float RatioResistR;

    public float RatioResistD;

    private float m_addedStunTime;

    private float m_elementDOTRatio;

    private float m_decreasedStunTimeByAttack;

    public bool ResistSand;

    public bool invincible;

    public const int INVINCIBLE_DAMAGE = 1;

    public const int INVINCIBLE_IGNORE_ROLL_DAMAGE = 2;

    public const int INVINCIBLE_ALL = 255;

    /// <summary>
    /// Bit set built up by SetInvincible and read by IsInvincible. It is cleared only when
    /// invincibility is switched off or InitOption runs.
    /// </summary>
    private int invincibleFlag;

    /// <summary>
    /// Bit mask of the IMMUNE_* constants below, tested by IsImmune. In the code shown, only the
    /// slow effect (TO_OTHER effect 3) consults it.
    /// </summary>
    public int immuneFlag;

    public const int IMMUNE_PUSH_PULL = 1;

    public const int IMMUNE_STUN = 2;

    public const int IMMUNE_SLOW = 4;

    public const int IMMUNE_TAMING = 8;

    public const int IMMUNE_KNOCK_DOWN = 16;

    public const int IMMUNE_FEAR = 32;

    public float Taming_Prob;

    public float Stun_Prob;

    public float KD_Prob;

    public float KB_Prob;

    public float Fear_Prob;

    private float m_slowProb = BASE_SLOW_PROB;

    /// <summary>
    /// Decides which DEF subtraction the damage methods use. Only an attacker of type PLAYER
    /// against a MOB target gets the reduced-DEF formulas.
    /// </summary>
    private ComponentType m_componentType = ComponentType.PLAYER;

    /// <summary>
    /// Each Set* method writes the public field and this holder together. Get* methods and derived
    /// stats read only the holder, so assigning the public field directly is not seen by them.
    /// </summary>
    private ProtectedIntData ProtectedLV = new ProtectedIntData();

    private ProtectedIntData ProtectedHP = new ProtectedIntData();

    private ProtectedIntData ProtectedBASE_MHP = new ProtectedIntData();

    private ProtectedIntData ProtectedADD_MHP = new ProtectedIntData();

    private ProtectedIntData ProtectedRatio_MHP = new ProtectedIntData();

    private ProtectedIntData ProtectedATK_BASE = new ProtectedIntData();

    private ProtectedIntData ProtectedATK_ADD = new ProtectedIntData();

    private ProtectedIntData ProtectedATK_Ratio = new ProtectedIntData();

    private ProtectedIntData ProtectedDEF_BASE = new ProtectedIntData();

    private ProtectedIntData ProtectedDEF_ADD = new ProtectedIntData();

    private ProtectedIntData ProtectedDEF_Ratio = new ProtectedIntData();

    private ProtectedFloatData ProtectedBASE_Critical = new ProtectedFloatData();

    private ProtectedFloatData ProtectedBASE_AntiCritical = new ProtectedFloatData();

    private ProtectedFloatData ProtectedBASE_Evade = new ProtectedFloatData();

    private ProtectedFloatData ProtectedWpnDPS = new ProtectedFloatData();

    private ProtectedFloatData ProtectedRatioResistF = new ProtectedFloatData();

    private ProtectedFloatData ProtectedRatioResistE = new ProtectedFloatData();

    private ProtectedFloatData ProtectedRatioResistI = new ProtectedFloatData();

    private ProtectedFloatData ProtectedRatioResistP = new ProtectedFloatData();

    private ProtectedFloatData ProtectedRatioResistR = new ProtectedFloatData();

    private ProtectedFloatData ProtectedRatioResistD = new ProtectedFloatData();

    public ComponentType GetComponentType()
    {
        return m_componentType;
    }

    public void SetComponentType(ComponentType pType)
    {
        m_componentType = pType;
    }

    public int GetLV()
    {
        return ProtectedLV.GetValue();
    }

    public void SetLV(int pValue)
    {
        LV = pValue;
        ProtectedLV.SetValue(pValue);
    }

    public int GetHP()
    {
        return ProtectedHP.GetValue();
    }

    public void SetHP(int pValue)
    {
        HP = pValue;
        ProtectedHP.SetValue(pValue);
    }

    public int GetBASE_MHP()
    {
        return ProtectedBASE_MHP.GetValue();
    }

    public void SetBASE_MHP(int pValue)
    {
        BASE_MHP = pValue;
        ProtectedBASE_MHP.SetValue(pValue);
    }

    public int GetADD_MHP()
    {
        return ProtectedADD_MHP.GetValue();
    }

    public void SetADD_MHP(int pValue)
    {
        ADD_MHP = pValue;
        ProtectedADD_MHP.SetValue(pValue);
    }

    public int GetRatio_MHP()
    {
        return ProtectedRatio_MHP.GetValue();
    }

    public void SetRatio_MHP(int pValue)
    {
        Ratio_MHP = pValue;
        ProtectedRatio_MHP.SetValue(pValue);
    }

    public int GetATK_BASE()
    {
        return ProtectedATK_BASE.GetValue();
    }

    public void SetATK_BASE(int pValue)
    {
        BASE_Attack = pValue;
        ProtectedATK_BASE.SetValue(pValue);
    }

    public int GetATK_ADD()
    {
        return ProtectedATK_ADD.GetValue();
    }

    public void SetATK_ADD(int pValue)
    {
        ADD_Attack = pValue;
        ProtectedATK_ADD.SetValue(pValue);
    }

    public int GetATK_Ratio()
    {
        return ProtectedATK_Ratio.GetValue();
    }

    public void SetATK_Ratio(int pValue)
    {
        Ratio_Attack = pValue;
        ProtectedATK_Ratio.SetValue(pValue);
    }

    public int GetDEF_BASE()
    {
        return ProtectedDEF_BASE.GetValue();
    }

    public void SetDEF_BASE(int pValue)
    {
        BASE_Defence = pValue;
        ProtectedDEF_BASE.SetValue(pValue);
    }

    public int GetDEF_ADD()
    {
        return ProtectedDEF_ADD.GetValue();
    }

    public void SetDEF_ADD(int pValue)
    {
        ADD_Defence = pValue;
        ProtectedDEF_ADD.SetValue(pValue);
    }

    public int GetDEF_Ratio()
    {
        return ProtectedDEF_Ratio.GetValue();
    }

    public void SetDEF_Ratio(int pValue)
    {
        Ratio_Defence = pValue;
        ProtectedDEF_Ratio.SetValue(pValue);
    }

    public float GetBASE_Critical()
    {
        return ProtectedBASE_Critical.GetValue();
    }

    public void SetBASE_Critical(float pValue)
    {
        BASE_Critical = pValue;
        ProtectedBASE_Critical.SetValue(pValue);
    }

    public float GetBASE_AntiCritical()
    {
        return ProtectedBASE_AntiCritical.GetValue();
    }

    public void SetBASE_AntiCritical(float pValue)
    {
        BASE_AntiCritical = pValue;
        ProtectedBASE_AntiCritical.SetValue(pValue);
    }

    public float GetBASE_Evade()
    {
        return ProtectedBASE_Evade.GetValue();
    }

    public void SetBASE_Evade(float a_param)
    {
        BASE_Evade = a_param;
        ProtectedBASE_Evade.SetValue(a_param);
    }

    public float GetWpnDPS()
    {
        return ProtectedWpnDPS.GetValue();
    }

    public void SetWpnDPS(float a_param)
    {
        WpnDPS = a_param;
        ProtectedWpnDPS.SetValue(a_param);
    }

    public float GetRatioResistF()
    {
        return ProtectedRatioResistF.GetValue();
    }

    /// <summary>
    /// Caps a resistance at GameDB's MAX_RESISTANCE. There is no lower bound, so negative
    /// resistances pass through and later give a multiplier above 1 only if GetResistPerByAtribute
    /// allows it, which it does not (it clamps to 0).
    /// </summary>
    private static float _GetRatioResist(float a_param)
    {
        return Mathf.Min(AbstractSingleton<GameDB>.Instance.MAX_RESISTANCE, a_param);
    }

    /// <summary>
    /// Every resistance setter runs its value through the cap first, then stores the capped value
    /// in both copies. Adding several bonuses therefore saturates at the cap instead of overflowing
    /// it.
    /// </summary>
    public void SetRatioResistF(float a_param)
    {
        a_param = _GetRatioResist(a_param);
        RatioResistF = a_param;
        ProtectedRatioResistF.SetValue(a_param);
    }

    public float GetRatioResistE()
    {
        return ProtectedRatioResistE.GetValue();
    }

    public void SetRatioResistE(float a_param)
    {
        a_param = _GetRatioResist(a_param);
        RatioResistE = a_param;
        ProtectedRatioResistE.SetValue(a_param);
    }

    public float GetRatioResistI()
    {
        return ProtectedRatioResistI.GetValue();
    }

    public void SetRatioResistI(float a_param)
    {
        a_param = _GetRatioResist(a_param);
        RatioResistI = a_param;
        ProtectedRatioResistI.SetValue(a_param);
    }

    public float GetRatioResistP()
    {
        return ProtectedRatioResistP.GetValue();
    }

    public void SetRatioResistP(float a_param)
    {
        a_param = _GetRatioResist(a_param);
        RatioResistP = a_param;
        ProtectedRatioResistP.SetValue(a_param);
    }

    public float GetRatioResistR()
    {
        return ProtectedRatioResistR.GetValue();
    }

    public void SetRatioResistR(float a_param)
    {
        a_param = _GetRatioResist(a_param);
        RatioResistR = a_param;
        ProtectedRatioResistR.SetValue(a_param);
    }

    public float GetRatioResistD()
    {
        return ProtectedRatioResistD.GetValue();
    }

    public void SetRatioResistD(float a_param)
    {
        a_param = _GetRatioResist(a_param);
        RatioResistD = a_param;
        ProtectedRatioResistD.SetValue(a_param);
    }

    /// <summary>
    /// Returns true only if invincibility is on, the skill's TO_ME display flag has the
    /// INVINCIBLE_DAMAGE bit, and bit 0x40 of invincibleFlag is clear. Because INVINCIBLE_ALL (255)
    /// includes 0x40, a flag set with it makes this return false. GetSkillDamage, which reads
    /// invincible directly, still returns 0 in that case.
    /// </summary>
    public bool IsInvincible(ref GameDB.Skills skillData)
    {
        if (invincible)
        {
            return (skillData.GetDisplayFlag(GameDB.Skills.FlagTarget.TO_ME) & INVINCIBLE_DAMAGE) != 0 && (invincibleFlag & 0x40) == 0;
        }

        return false;
    }

    /// <summary>
    /// Turning invincibility on ORs flag into the existing bits, so several skills accumulate.
    /// Turning it off clears every bit at once, whatever flag is passed.
    /// </summary>
    public void SetInvincible(bool invincible, int flag = 255)
    {
        this.invincible = invincible;
        if (invincible)
        {
            invincibleFlag |= flag;
        }
        else
        {
            invincibleFlag = 0;
        }
    }

    public float addedStunTime
    {
        get
        {
            return m_addedStunTime;
        }
        set
        {
            m_addedStunTime = value;
        }
    }

    public float ElementDOTRatio
    {
        get
        {
            return m_elementDOTRatio;
        }
        set
        {
            m_elementDOTRatio = value;
        }
    }

    public float decreasedStunTimeByAttack
    {
        get
        {
            return m_decreasedStunTimeByAttack;
        }
        set
        {
            m_decreasedStunTimeByAttack = value;
        }
    }

    public float Slow_Prob
    {
        get
        {
            return m_slowProb;
        }
        set
        {
            m_slowProb = value;
        }
    }

    /// <summary>
    /// True if any bit of flag is set in immuneFlag, so a combined mask matches on any one
    /// immunity.
    /// </summary>
    public bool IsImmune(int flag)
    {
        return (immuneFlag & flag) != 0;
    }

    /// <summary>
    /// Sum of base and add floored at 0, times the per-mille ratio, using integer division. For
    /// example, base 100, add 20 and ratio 150 give 120 * 1150 / 1000 = 138. A ratio of -1200 hits
    /// the floor of 1 and gives 120 / 1000 = 0.
    /// </summary>
    public int ATK => Mathf.Max(0, GetATK_BASE() + GetATK_ADD()) * Mathf.Max(1, 1000 + GetATK_Ratio()) / 1000;

    public int DEF => Mathf.Max(0, GetDEF_BASE() + GetDEF_ADD()) * Mathf.Max(1, 1000 + GetDEF_Ratio()) / 1000;

    /// <summary>
    /// Attack speed multiplier. Base minus add is floored at 0.2, and (1 - ratio) is floored at
    /// 0.1. For example, base 1, add 0.3 and ratio 0.2 give 0.7 * 0.8 = 0.56.
    /// </summary>
    public float AS => Mathf.Max(0.2f, BASE_AttackSPD - ADD_AttackSPD) * Mathf.Max(0.1f, 1f - Ratio_AttackSPD);

    /// <summary>
    /// Ratio_SPD -1 (skill effect 39 on others) gives max(0.5, 0), so walking drops to half of
    /// BASE_WALK_SPD. Running has a floor of 0.9.
    /// </summary>
    public float WALK => BASE_WALK_SPD * Mathf.Max(0.5f, 1f + Ratio_SPD);

    public float RUN => BASE_RUN_SPD * Mathf.Max(0.9f, 1f + Ratio_SPD);

    public float AR => (BASE_AttackRadius + ADD_AttackRadius) * (1f + Ratio_AttackRadius);

    /// <summary>
    /// Same per-mille rule as ATK but without floors. For example, (500 + 100) * (1000 + 200) /
    /// 1000 = 720.
    /// </summary>
    public int MAX_HP => (GetBASE_MHP() + GetADD_MHP()) * (1000 + GetRatio_MHP()) / 1000;

    public float CRT => GetBASE_Critical() + Ratio_Critical;

    public float ANTI_CRT => GetBASE_AntiCritical() + Ratio_AntiCritical;

    public float EVD => GetBASE_Evade() + Ratio_Evade;

    public float HIT => BASE_Hit + Ratio_Hit;

    /// <summary>
    /// Resets every stat to defaults, including invincibility and the accumulated skill values. The
    /// loaders and SetOption add onto current values, so this is needed before re-applying
    /// equipment or skills, or bonuses stack twice.
    /// </summary>
    public void InitOption()
    {
        SetLV(1);
        SetHP(1);
        SetBASE_MHP(1);
        SetADD_MHP(0);
        SetRatio_MHP(0);
        SetATK_BASE(0);
        SetATK_ADD(0);
        SetATK_Ratio(0);
        SetDEF_BASE(0);
        SetDEF_ADD(0);
        SetDEF_Ratio(0);
        BASE_AttackSPD = 1f;
        ADD_AttackSPD = 0f;
        Ratio_AttackSPD = 0f;
        BASE_WALK_SPD = 1f;
        BASE_RUN_SPD = 1f;
        Ratio_SPD = 0f;
        BASE_AttackRadius = 2f;
        ADD_AttackRadius = 0f;
        Ratio_AttackRadius = 0f;
        SetBASE_Critical(5f);
        Ratio_Critical = 0f;
        SetBASE_AntiCritical(5f);
        Ratio_AntiCritical = 0f;
        BASE_Hit = 20f;
        Ratio_Hit = 0f;
        SetBASE_Evade(0f);
        Ratio_Evade = 0f;
        SIGHT = 0f;
        CHASE = 0f;
        RatioWpnPower = 100;
        SetWpnDPS(1.07f);
        WpnDmgRNG = 0.08f;
        hasDamageReductRate = false;
        DamageReductRate = 0f;
        Total_Added_Defence_Ratio = 0f;
        ignoreRangedAttackDistance = 0f;
        ignoreMeleeAttackDistance = 0f;
        bloodSuckingHealRatio = 0f;
        reflectDamageRatio = 0f;
        SetRatioResistF(0f);
        SetRatioResistE(0f);
        SetRatioResistI(0f);
        SetRatioResistP(0f);
        SetRatioResistR(0f);
        SetRatioResistD(0f);
        ResistSand = false;
        immuneFlag = 0;
        Taming_Prob = 0f;
        Stun_Prob = 0f;
        Slow_Prob = 2f;
        KD_Prob = 0f;
        KB_Prob = 0f;
        Fear_Prob = 0f;
        invincible = false;
        invincibleFlag = 0;
        addedStunTime = 0f;
        ElementDOTRatio = 0f;
        decreasedStunTimeByAttack = 0f;
    }

    /// <summary>
    /// Fills the caller's snapshot from this instance. Protected stats are read through their
    /// getters so the snapshot holds the holder values.
    /// </summary>
    public void GetParamForAttack(ParameterForAttack paramForAttack)
    {
        paramForAttack.LV = GetLV();
        paramForAttack.BASE_MHP = GetBASE_MHP();
        paramForAttack.ADD_MHP = GetADD_MHP();
        paramForAttack.Ratio_MHP = GetRatio_MHP();
        paramForAttack.BASE_Attack = GetATK_BASE();
        paramForAttack.ADD_Attack = GetATK_ADD();
        paramForAttack.Ratio_Attack = GetATK_Ratio();
        paramForAttack.BASE_Defence = GetDEF_BASE();
        paramForAttack.ADD_Defence = GetDEF_ADD();
        paramForAttack.Ratio_Defence = GetDEF_Ratio();
        paramForAttack.BASE_AttackSPD = BASE_AttackSPD;
        paramForAttack.ADD_AttackSPD = ADD_AttackSPD;
        paramForAttack.Ratio_AttackSPD = Ratio_AttackSPD;
        paramForAttack.BASE_Critical = GetBASE_Critical();
        paramForAttack.Ratio_Critical = Ratio_Critical;
        paramForAttack.BASE_AntiCritical = GetBASE_AntiCritical();
        paramForAttack.Ratio_AntiCritical = Ratio_AntiCritical;
        paramForAttack.BASE_Hit = BASE_Hit;
        paramForAttack.Ratio_Hit = Ratio_Hit;
        paramForAttack.BASE_Evade = GetBASE_Evade();
        paramForAttack.Ratio_Evade = Ratio_Evade;
        paramForAttack.RatioWpnPower = RatioWpnPower;
        paramForAttack.WpnDPS = GetWpnDPS();
        paramForAttack.WpnDmgRNG = WpnDmgRNG;
        paramForAttack.hasDamageReductRate = hasDamageReductRate;
        paramForAttack.DamageReductRate = DamageReductRate;
        paramForAttack.Total_Added_Defence_Ratio = Total_Added_Defence_Ratio;
    }

    /// <summary>
    /// Refills HP to MAX_HP and always refreshes the HP bar.
    /// </summary>
    public void RecoverFullHP()
    {
        SetCurrentHP(MAX_HP, true);
    }

    /// <summary>
    /// Clamps to [0, MAX_HP] before storing. For example, 900 with MAX_HP 720 stores 720, and -5
    /// stores 0. The bar refresh looks for an AbstractLogic on the same GameObject and is skipped
    /// if there is none.
    /// </summary>
    public void SetCurrentHP(int pValue, bool refreshHPBar = true)
    {
        SetHP(Mathf.Max(0, Mathf.Min(MAX_HP, pValue)));
        if (refreshHPBar)
        {
            AbstractLogic logic = GetComponent<AbstractLogic>();
            if (logic != null)
            {
                logic.RefreshHPBar();
            }
        }
    }

    /// <summary>
    /// Player stats are base plus per-level slope times level. For example, BASE_MHP 100 with a
    /// slope of 20 at level 5 gives 200. If the PC_Status record is missing, nothing changes, not
    /// even LV. Attack and defence are truncated to int.
    /// </summary>
    public void SetPCOption(int inCODE, int inLevel)
    {
        if (AbstractSingleton<GameDB>.Instance.GetData(inCODE, out GameDB.PC_Status pcStatus))
        {
            SetLV(inLevel);
            SetBASE_MHP(pcStatus.BASE_MHP + pcStatus.BASE_MHP_Slv * inLevel);
            SetATK_BASE((int)(pcStatus.BASE_Attack + pcStatus.BASE_Attack_Slv * inLevel));
            SetDEF_BASE((int)(pcStatus.BASE_Defence + pcStatus.BASE_Defence_Slv * inLevel));
            BASE_AttackSPD = pcStatus.BASE_AttackSPD + pcStatus.BASE_AttackSPD_Slv * inLevel;
            BASE_AttackRadius = pcStatus.BASE_AttackRadius + pcStatus.BASE_AttackRadius_Slv * inLevel;
            SetBASE_Critical(pcStatus.BASE_Critical + pcStatus.BASE_Critical_Slv * inLevel);
            SetBASE_AntiCritical(pcStatus.BASE_AntiCritical + pcStatus.BASE_AntiCritical_Slv * inLevel);
            BASE_RUN_SPD = pcStatus.BASE_SPD + pcStatus.BASE_SPD_Slv * inLevel;
            // Walk speed is always derived as half the run speed for players.
            BASE_WALK_SPD = BASE_RUN_SPD * 0.5f;
            BASE_Hit = pcStatus.BASE_Hit + pcStatus.BASE_Hit_Slv * inLevel;
            SetBASE_Evade(pcStatus.BASE_Evade + pcStatus.BASE_Evade_Slv * inLevel);
        }
    }

    /// <summary>
    /// Adds an item's option bonuses onto current stats, so equipping several items means calling
    /// this once per item after InitOption. Code 0 and unknown items do nothing. The costume and
    /// extra arrays are processed only when the item record exists, even when the item has no
    /// option.
    /// </summary>
    public void SetOption(int inCODE, short[] partsCostume = null, short[] rideCostume = null, short[] etcData = null, int __Mix_FinalLV = 0)
    {
        if (inCODE == 0)
        {
            return;
        }
        if (AbstractSingleton<GameDB>.Instance.GetData(inCODE, out GameDB.Items outData))
        {
            if (outData.I_OptionID != 0 && AbstractSingleton<GameDB>.Instance.GetData(outData.I_OptionID, out GameDB.ItemOption outData2))
            {
                // Runs before the bonuses are read, because it receives the item and option
                // records by ref and may rewrite them from the enchant level.
                GameDB.Item_Enchant.ExecuteStatusBonusFormula(__Mix_FinalLV, ref outData, ref outData2);
                SetWpnDPS(GetWpnDPS() + outData2.WpnDPS);
                WpnDmgRNG += outData2.WpnDmgRng;
                BASE_AttackSPD += outData2.WpnAttackSpd;
                Ratio_Critical += outData2.RatioCritical;
                Ratio_Hit += outData2.Ratiohit;
                // Fractional defence, attack, power and MHP-ratio bonuses are rounded up to whole
                // numbers. For example, 2.1 adds 3.
                SetDEF_ADD(GetDEF_ADD() + Mathf.CeilToInt(outData2.AddDefense));
                SetATK_ADD(GetATK_ADD() + Mathf.CeilToInt(outData2.AddAttackPower));
                SetADD_MHP(GetADD_MHP() + outData2.AddMaxHP);
                RatioWpnPower += Mathf.CeilToInt(outData2.RatioWpnPower);
                SetRatio_MHP(GetRatio_MHP() + Mathf.CeilToInt(outData2.RatioMaxHP));
                SetRatioResistF(GetRatioResistF() + outData2.RatioResistF);
                SetRatioResistE(GetRatioResistE() + outData2.RatioResistE);
                SetRatioResistI(GetRatioResistI() + outData2.RatioResistI);
                SetRatioResistP(GetRatioResistP() + outData2.RatioResistP);
                SetRatioResistR(GetRatioResistR() + outData2.RatioResistR);
                SetRatioResistD(GetRatioResistD() + outData2.RatioResistD);
                Ratio_SPD += outData2.IncreaseMSPD * 0.01f;
                if (outData2.ResistSand > 0)
                {
                    ResistSand = true;
                }
            }
            _SetOption(partsCostume);
            _SetOption(rideCostume);
            _SetOption(etcData);
        }
    }

    /// <summary>
    /// Reads only the even indices (0, 2, 4 …) as Combine_Data ids, stepping by 2, so odd entries
    /// are not used here. Zero ids, unknown ids and unlisted Option values are ignored. Each value
    /// adds to the stat picked by Option, and resistances are re-capped through their setters.
    /// </summary>
    private void _SetOption(short[] arr)
    {
        if (arr != null && arr.Length != 0)
        {
            for (int i = 0; i < arr.Length; i += 2)
            {
                short combineId = arr[i];
                if (combineId != 0 && AbstractSingleton<GameDB>.Instance.GetData(combineId, out GameDB.Combine_Data data))
                {
                    switch (data.Option)
                    {
                        case 0:
                            Ratio_Hit += data.Value;
                            break;
                        case 1:
                            Ratio_Critical += data.Value;
                            break;
                        case 2:
                            SetDEF_ADD(GetDEF_ADD() + data.Value);
                            break;
                        case 3:
                            SetADD_MHP(GetADD_MHP() + data.Value);
                            break;
                        case 4:
                            SetATK_ADD(GetATK_ADD() + data.Value);
                            break;
                        case 5:
                            RatioWpnPower += data.Value;
                            break;
                        case 6:
                            SetRatio_MHP(GetRatio_MHP() + data.Value);
                            break;
                        case 7:
                            SetRatioResistF(GetRatioResistF() + data.Value);
                            break;
                        case 8:
                            SetRatioResistE(GetRatioResistE() + data.Value);
                            break;
                        case 9:
                            SetRatioResistI(GetRatioResistI() + data.Value);
                            break;
                        case 10:
                            SetRatioResistP(GetRatioResistP() + data.Value);
                            break;
                        case 11:
                            SetRatioResistR(GetRatioResistR() + data.Value);
                            break;
                        case 12:
                            SetRatioResistD(GetRatioResistD() + data.Value);
                            break;
                        case 13:
                            Ratio_AntiCritical += data.Value;
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills mob stats from a Mobs record and one Mobs_Battle row chosen by difficulty. A missing
    /// Mobs record leaves everything unchanged. A missing battle row leaves only level, sight,
    /// chase and speeds set.
    /// </summary>
    public void SetMobOption(int inCODE, int _observerID = 0)
    {
        if (AbstractSingleton<GameDB>.Instance.GetData(inCODE, out GameDB.Mobs outData))
        {
            SetLV(outData.Level);
            SIGHT = outData.AggroRadius;
            // Chase range is always 1.5 times the aggro radius. For example, aggro 10 gives CHASE
            // 15.
            CHASE = outData.AggroRadius * 1.5f;
            BASE_WALK_SPD = outData.Walk_SPD;
            BASE_RUN_SPD = outData.Chase_SPD;
            // Difficulty starts from the manager's hard level, is replaced by the stage object's
            // difficulty when one exists, and is forced to 1 in local PVP.
            int difficulty = AbstractSingleton<MainManager>.Instance.stageHardLevel;
            if (AbstractSingleton<MainManager>.Instance.stageObject != null)
            {
                difficulty = AbstractSingleton<MainManager>.Instance.stageObject.GetStageDifficulty();
            }
            if (AbstractSingleton<MainManager>.Instance.stageObject != null && AbstractSingleton<MainManager>.Instance.stageObject.IsLocalPVP())
            {
                difficulty = 1;
            }
            // Out-of-range difficulty falls back to index 0. For example, with 3 battle ids,
            // difficulty 5 or -1 uses Battle_IDs[0].
            int index = ((difficulty >= 0 && difficulty < outData.Battle_IDs.Length) ? difficulty : 0);
            // A non-zero _observerID is used directly as the Mobs_Battle id and bypasses the
            // difficulty choice.
            if (AbstractSingleton<GameDB>.Instance.GetData((_observerID == 0) ? outData.Battle_IDs[index] : _observerID, out GameDB.Mobs_Battle outData2))
            {
                SetBASE_MHP(outData2.BASE_MHP);
                SetWpnDPS(outData2.MobDPS);
                WpnDmgRNG = outData2.MobDmgRNG;
                BASE_AttackRadius = outData2.MobAttackRadius;
                // Mobs always use the reduction-rate path in the damage formulas, so DEF is not
                // subtracted when they are hit.
                hasDamageReductRate = true;
                DamageReductRate = outData2.MobDamageReductRate;
                BASE_AttackSPD = outData2.MobAttackSPD;
                SetBASE_Critical(outData2.BASE_Critical);
                SetBASE_AntiCritical(outData2.BASE_AntiCritical);
                BASE_Hit = outData2.BASE_Hit;
                SetBASE_Evade(outData2.BASE_Evade);
            }
        }
    }

    /// <summary>
    /// Applies a skill's effects to this character according to who it targets. Effect numbers mean
    /// different things in each mode; for example, 39 slows in TO_OTHER but adds DEF in EXCEPT_ME.
    /// Most values are param0 + param1 * S_Level, and a trailing 0.01 turns percent into a
    /// fraction. For example, params {20, 5} at level 3 give 35, or 0.35. Effects add onto current
    /// values, so applying the same skill twice stacks.
    /// </summary>
    public void SetSkillData(ref GameDB.Skills skillData, GameDB.Skills.FlagTarget targetMode)
    {
        if (skillData.EffectArray == null)
        {
            return;
        }
        if (targetMode == GameDB.Skills.FlagTarget.TO_ME && skillData.ChangeParameterToMe)
        {
            for (int i = 0; i < skillData.EffectArray.Length; i++)
            {
                GameDB.Skills_Ability skills_Ability = skillData.EffectArray[i];
                switch (skills_Ability.Effect)
                {
                    case 0:
                        // Here the level term is subtracted. For example, {50, 5} at level 2 gives
                        // 0.40.
                        ignoreRangedAttackDistance = (skills_Ability.EffectParam[0] - skills_Ability.EffectParam[1] * skillData.S_Level) * 0.01f;
                        break;
                    case 1:
                        bloodSuckingHealRatio = (skills_Ability.EffectParam[0] + skills_Ability.EffectParam[1] * skillData.S_Level) * 0.01f;
                        break;
                    case 2:
                        reflectDamageRatio = (skills_Ability.EffectParam[0] + skills_Ability.EffectParam[1] * skillData.S_Level) * 0.01f;
                        break;
                    case 3:
                        SetATK_ADD(GetATK_ADD() + skills_Ability.EffectParam[0] + skills_Ability.EffectParam[1] * skillData.S_Level);
                        break;
                    case 4:
                        ADD_AttackSPD += (skills_Ability.EffectParam[0] + skills_Ability.EffectParam[1] * skillData.S_Level) * 0.01f;
                        break;
                    case 5:
                        SetADD_MHP(GetADD_MHP() + skills_Ability.EffectParam[0] + skills_Ability.EffectParam[1] * skillData.S_Level);
                        break;
                    case 6:
                        Ratio_Critical += skills_Ability.EffectParam[0] + skills_Ability.EffectParam[1] * skillData.S_Level;
                        break;
                    case 7:
                        Ratio_Evade += skills_Ability.EffectParam[0] + skills_Ability.EffectParam[1] * skillData.S_Level;
                        break;
                    case 8:
                        Ratio_Hit += skills_Ability.EffectParam[0] + skills_Ability.EffectParam[1] * skillData.S_Level;
                        break;
                    case 11:
                        SetDEF_ADD(GetDEF_ADD() + skills_Ability.EffectParam[0] + skills_Ability.EffectParam[1] * skillData.S_Level);
                        break;
                    case 15:
                        hasDamageReductRate = true;
                        // Uses only param0, so the reduction does not scale with skill level. It
                        // replaces, rather than adds to, any earlier rate.
                        DamageReductRate = skills_Ability.EffectParam[0] * 0.01f;
                        break;
                    case 17:
                        {
                            int atkRatio = GetATK_Ratio();
                            int baseValue = skills_Ability.EffectParam[0];
                            // When only one parameter is given, the per-level step defaults to 1.
                            // This guard exists only in effects 17, 21, 22, 42 and 43; the other
                            // effects read EffectParam[1] directly.
                            int perLevel = ((skills_Ability.EffectParam.Length >= 2) ? skills_Ability.EffectParam[1] : 1);
                            SetATK_Ratio(atkRatio + (baseValue + perLevel * skillData.S_Level));
                            break;
                        }
                    case 18:
                        ignoreRangedAttackDistance = skills_Ability.EffectParam[0] * 0.01f;
                        break;
                    case 19:
                        ignoreMeleeAttackDistance = skills_Ability.EffectParam[0] * 0.01f;
                        break;
                    case 20:
                        SetInvincible(true, INVINCIBLE_ALL);
                        break;
                    case 21:
                        {
                            int defRatio = GetDEF_Ratio();
                            int baseValue = skills_Ability.EffectParam[0];
                            int perLevel = ((skills_Ability.EffectParam.Length >= 2) ? skills_Ability.EffectParam[1] : 1);
                            SetDEF_Ratio(defRatio + (baseValue + perLevel * skillData.S_Level));
                            break;
                        }
                    case 22:
                        {
                            int mhpRatio = GetRatio_MHP();
                            int baseValue = skills_Ability.EffectParam[0];
                            int perLevel = ((skills_Ability.EffectParam.Length >= 2) ? skills_Ability.EffectParam[1] : 1);
                            SetRatio_MHP(mhpRatio + (baseValue + perLevel * skillData.S_Level));
                            break;
                        }
                    case 23:
                        SetInvincible(true, INVINCIBLE_DAMAGE);
                        break;
                    case 24:
                        SetInvincible(true, INVINCIBLE_IGNORE_ROLL_DAMAGE);
                        break;
                }
            }
        }
        else if (targetMode == GameDB.Skills.FlagTarget.TO_OTHER && skillData.ChangeParameterToOther)
        {
            for (int i = 0; i < skillData.EffectArray.Length; i++)
            {
                GameDB.Skills_Ability skills_Ability2 = skillData.EffectArray[i];
                switch (skills_Ability2.Effect)
                {
                    case 39:
                        // Sets the ratio to -1 outright. The floors in WALK and RUN then keep
                        // movement at 0.5 and 0.9 of the base speed.
                        Ratio_SPD = -1f;
                        break;
                    case 41:
                        {
                            float slowRatio = (skills_Ability2.EffectParam[0] + skills_Ability2.EffectParam[1] * skillData.S_Level) * 0.01f;
                            Ratio_SPD -= slowRatio;
                            break;
                        }
                    case 43:
                        {
                            int perLevel = ((skills_Ability2.EffectParam.Length >= 2) ? skills_Ability2.EffectParam[1] : 1);
                            int value = skills_Ability2.EffectParam[0] + perLevel * skillData.S_Level;
                            Total_Added_Defence_Ratio -= value * 0.01f;
                            break;
                        }
                    case 3:
                        if (!IsImmune(IMMUNE_SLOW))
                        {
                            float slowRatio = (skills_Ability2.EffectParam[0] + skills_Ability2.EffectParam[1] * skillData.S_Level) * 0.01f;
                            // The Max keeps the total slow from this effect at no more than its
                            // own amount. For example, starting at 0 with a 0.3 slow gives -0.3,
                            // and applying it again gives max(-0.6, -0.3) = -0.3. A positive ratio
                            // of 0.2 becomes -0.1.
                            Ratio_SPD = Mathf.Max(Ratio_SPD - slowRatio, -slowRatio);
                            Ratio_AttackSPD = Mathf.Max(Ratio_AttackSPD - slowRatio, -slowRatio);
                        }
                        break;
                    case 42:
                        {
                            int perLevel = ((skills_Ability2.EffectParam.Length >= 2) ? skills_Ability2.EffectParam[1] : 1);
                            int value = skills_Ability2.EffectParam[0] + perLevel * skillData.S_Level;
                            Total_Added_Defence_Ratio += value * 0.01f;
                            break;
                        }
                    case 9:
                        {
                            float slowRatio = (skills_Ability2.EffectParam[0] + skills_Ability2.EffectParam[1] * skillData.S_Level) * 0.01f;
                            Ratio_SPD -= slowRatio;
                            break;
                        }
                }
            }
        }
        else if (targetMode == GameDB.Skills.FlagTarget.EXCEPT_ME)
        {
            for (int i = 0; i < skillData.EffectArray.Length; i++)
            {
                GameDB.Skills_Ability skills_Ability3 = skillData.EffectArray[i];
                switch (skills_Ability3.Effect)
                {
                    case 40:
                        SetATK_ADD(GetATK_ADD() + skills_Ability3.EffectParam[0] + skills_Ability3.EffectParam[1] * skillData.S_Level);
                        break;
                    case 38:
                        SetADD_MHP(GetADD_MHP() + skills_Ability3.EffectParam[0] + skills_Ability3.EffectParam[1] * skillData.S_Level);
                        break;
                    case 39:
                        SetDEF_ADD(GetDEF_ADD() + skills_Ability3.EffectParam[0] + skills_Ability3.EffectParam[1] * skillData.S_Level);
                        break;
                    case 41:
                        {
                            int slowValue = skills_Ability3.EffectParam[0] + skills_Ability3.EffectParam[1] * skillData.S_Level;
                            // Subtracts whole points, with no 0.01 scaling, from Slow_Prob
                            // (starting at 2) and stops at 0.
                            Slow_Prob = Mathf.Max(0f, Slow_Prob - slowValue);
                            break;
                        }
                    case 42:
                        {
                            int stunValue = skills_Ability3.EffectParam[0] + skills_Ability3.EffectParam[1] * skillData.S_Level;
                            addedStunTime += stunValue * 0.01f;
                            break;
                        }
                    case 43:
                        {
                            int dotValue = skills_Ability3.EffectParam[0] + skills_Ability3.EffectParam[1] * skillData.S_Level;
                            // Lowers the DOT ratio by the percent value, floored at 0. From the
                            // InitOption default of 0 it therefore stays 0.
                            ElementDOTRatio = Mathf.Max(0f, ElementDOTRatio - dotValue * 0.01f);
                            break;
                        }
                    case 44:
                        {
                            int stunValue = skills_Ability3.EffectParam[0] + skills_Ability3.EffectParam[1] * skillData.S_Level;
                            decreasedStunTimeByAttack += stunValue * 0.01f;
                            break;
                        }
                    case 47:
                        {
                            float speedRatio = (skills_Ability3.EffectParam[0] + skills_Ability3.EffectParam[1] * skillData.S_Level) * 0.01f;
                            Ratio_SPD += speedRatio;
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Current HP as a fraction clamped to [0,1]. For example, 360 of 720 gives 0.5. A non-positive
    /// MAX_HP returns 0 instead of dividing.
    /// </summary>
    public float GetHPRatio()
    {
        if (MAX_HP > 0)
        {
            return Mathf.Max(0f, Mathf.Min(1f, (float)GetHP() / MAX_HP));
        }
        return 0f;
    }

    /// <summary>
    /// Milliseconds between hits relative to the unmodified speed. For example, BASE_AttackSPD 1
    /// with AS 0.56 gives round(1 / 0.56 * 1000) = 1786.
    /// </summary>
    public int GetHitIntervalTime()
    {
        return Mathf.RoundToInt(BASE_AttackSPD / AS * 1000f);
    }

    /// <summary>
    /// Both level arguments are this character's own level, so the level term cancels. The result
    /// is EVD minus the table's basic mob HIT, rounded and clamped to 0–100. For example, EVD 40
    /// against HIT 30 gives 10.
    /// </summary>
    public int GetHitPercent()
    {
        return Mathf.Max(0, Mathf.Min(100, Mathf.RoundToInt(_GetBalanceWithLevel(GetLV(), AbstractSingleton<GameDB>.Instance.GetOtherData().basicMobHIT, GetLV(), EVD))));
    }

    /// <summary>
    /// Likewise level-neutral: CRT minus the table's basic mob ANTI_CRT, clamped to 0–100. For
    /// example, 15 against 5 gives 10.
    /// </summary>
    public int GetCriPercent()
    {
        return Mathf.Max(0, Mathf.Min(100, Mathf.RoundToInt(_GetBalanceWithLevelCri(GetLV(), CRT, GetLV(), AbstractSingleton<GameDB>.Instance.GetOtherData().basicMobANTI_CRT))));
    }

    public int GetJumHitPercent()
    {
        return (int)HIT;
    }

    /// <summary>
    /// Left-pads the current HP with one padding character per digit it is shorter than the max.
    /// For example, HP 45 with max 720 gets one pad character before "45/720".
    /// </summary>
    public string GetHPstr()
    {
        string hpText = Mathf.Max(0, Mathf.FloorToInt(GetHP())).ToString();
        string maxHpText = Mathf.Max(0, Mathf.FloorToInt(MAX_HP)).ToString();
        int length = hpText.Length;
        if (length < maxHpText.Length)
        {
            for (int i = 0; i < maxHpText.Length - length; i++)
            {
                hpText = "　" + hpText;
            }
        }
        return hpText + "/" + maxHpText;
    }

    /// <summary>
    /// Evade chance in points for an attack by my on other: the target's value minus the
    /// attacker's, minus one per level the attacker has above the target, floored at 0. For
    /// example, EVD 30 at level 8 against HIT 20 at level 10 gives 30 - 20 - 2 = 8.
    /// </summary>
    public static float _GetBalanceWithLevel(int mylv, float my, int otherlv, float other)
    {
        return Mathf.Max(0f, other - my - (mylv - otherlv) * 1f);
    }

    /// <summary>
    /// Critical chance in points: attacker value minus target value plus the level difference,
    /// floored at 0. For example, CRT 5 against ANTI 5 with a 2-level lead gives 2.
    /// </summary>
    public static float _GetBalanceWithLevelCri(int mylv, float my, int otherlv, float other)
    {
        return Mathf.Max(0f, my - other + (mylv - otherlv) * 1f);
    }

    /// <summary>
    /// Only target invincibility for this skill is checked here. Evasion and critical rolls are
    /// added by GetAdvancedHitType.
    /// </summary>
    public HitType GetBasicHitType(Parameter pTarget, ref GameDB.Skills my_skillData)
    {
        if (pTarget.IsInvincible(ref my_skillData))
        {
            return HitType.InGuard;
        }
        return HitType.Normal;
    }

    public HitType GetAdvancedHitType(Parameter pTarget, ref GameDB.Skills my_skillData)
    {
        HitType basicHitType = GetBasicHitType(pTarget, ref my_skillData);
        if (basicHitType == HitType.InGuard)
        {
            return HitType.InGuard;
        }
        // One roll in [0,100) is used for both bands. The first evadeChance points mean Evade, and
        // the next criticalChance points mean Critical. For example, evade 8 and crit 2 with a
        // roll of 9 leaves 1 after evasion, then -1, so the result is Critical.
        float roll = UnityEngine.Random.Range(0f, 100f);
        float evadeChance = _GetBalanceWithLevel(GetLV(), HIT, pTarget.GetLV(), pTarget.EVD);
        roll -= evadeChance;
        if (roll <= 0f)
        {
            return HitType.Evade;
        }
        float shakeRoll = UnityEngine.Random.Range(0f, 1f);
        // A second, independent roll decides the no-shake variants. With DamageAniProb 1, the
        // InitOption default, noShake is false for every roll in the range.
        bool noShake = !(shakeRoll <= pTarget.DamageAniProb);
        float criticalChance = _GetBalanceWithLevelCri(GetLV(), CRT, pTarget.GetLV(), pTarget.ANTI_CRT);
        roll -= criticalChance;
        if (roll <= 0f)
        {
            if (noShake)
            {
                return HitType.NoShake_Critical;
            }
            return HitType.Critical;
        }
        if (noShake)
        {
            return HitType.NoShake_Normal;
        }
        return HitType.Normal;
    }

    /// <summary>
    /// Returns the fraction of damage removed, in [0,1]. A fixed rate is used if the character has
    /// one. Otherwise DEF / (DEF + 10 * attackerLV + 100); for example, DEF 100 against level 10
    /// gives 100 / 300 = 0.333. Either value is then scaled by 1 + Total_Added_Defence_Ratio
    /// (floored at 0); a ratio of 0.5 turns 0.333 into 0.5.
    /// </summary>
    public float GetAppliedDEF_Ratio(int attackerLV)
    {
        float ratio = 0f;
        if (hasDamageReductRate)
        {
            ratio = DamageReductRate;
        }
        else
        {
            float levelFactor = 10f;
            float baseValue = 100f;
            ratio = DEF / (DEF + levelFactor * attackerLV + baseValue);
        }
        float addedRatio = Mathf.Max(0f, 1f + Total_Added_Defence_Ratio);
        return Mathf.Min(1f, Mathf.Max(0f, ratio * addedRatio));
    }

    public float MinDMG => GetMyMinDMG(AS, GetWpnDPS(), WpnDmgRNG);

    public float MaxDMG => GetMyMaxDMG(AS, GetWpnDPS(), WpnDmgRNG);

    /// <summary>
    /// Lower end of the spread, halved. For example, DPS 1.07, AS 1 and RNG 0.08 give 1.07 * 0.92 /
    /// 2 ≈ 0.492; the max form gives ≈ 0.578.
    /// </summary>
    public static float GetMyMinDMG(float _as, float _wpnDmg, float _DmgRNG)
    {
        return _wpnDmg * _as * (1f - _DmgRNG) / 2f;
    }

    public static float GetMyMaxDMG(float _as, float _wpnDmg, float _DmgRNG)
    {
        return _wpnDmg * _as * (1f + _DmgRNG) / 2f;
    }

    /// <summary>
    /// Deterministic value, because useBasicAttackAS is true, truncated to int. Unlike the other
    /// method, it defaults to ignoring AS.
    /// </summary>
    public int GetMyWpnHalfDmg(bool customAttackSPD = false)
    {
        return (int)GetToalWpnHalfDmg(true, customAttackSPD);
    }

    /// <summary>
    /// (ATK + speed * weapon DPS) scaled by the per-mille weapon power. For example, ATK 138, AS
    /// 0.56, DPS 1.07 and power 100 give (138 + 0.599) * 1.1 ≈ 152.46. With useBasicAttackAS false,
    /// a random value between the halved min and max spread of that is returned; for RNG 0.08 that
    /// is about 70.1 to 82.3.
    /// </summary>
    public float GetToalWpnHalfDmg(bool useBasicAttackAS = false, bool customAttackSPD = true)
    {
        float powerRatio = (1000 + RatioWpnPower) / 1000f;
        float attackSpeed = (customAttackSPD ? AS : 1f);
        float halfDmg = (ATK + attackSpeed * GetWpnDPS()) * powerRatio;
        if (useBasicAttackAS)
        {
            return halfDmg;
        }
        return UnityEngine.Random.Range(GetMyMinDMG(1f, halfDmg, WpnDmgRNG), GetMyMaxDMG(1f, halfDmg, WpnDmgRNG));
    }

    /// <summary>
    /// Damage for a normal attack motion. It returns 0 for guard, invincible targets and distance
    /// immunity. Then either DEF is subtracted or the reduction rate is applied, and the result is
    /// scaled by skill ratio and attribute resistance and doubled on a critical. The result is
    /// truncated to int.
    /// </summary>
    public int GetAtkMotionDmg(Parameter pTarget, ref GameDB.Skills skillData, HitType hitType)
    {
        if (hitType == HitType.InGuard || pTarget.IsInvincible(ref skillData))
        {
            return 0;
        }
        // Only one distance rule is checked. If a ranged-ignore distance is set, the melee-ignore
        // distance is not consulted.
        if (pTarget.ignoreRangedAttackDistance > 0f)
        {
            float distance = Vector3.Distance(base.transform.position, pTarget.transform.position);
            if (distance >= pTarget.ignoreRangedAttackDistance)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Is In Ranged Skill Range, Do Not Damage" + pTarget.name);
                return 0;
            }
        }
        else if (pTarget.ignoreMeleeAttackDistance > 0f)
        {
            float distance = Vector3.Distance(base.transform.position, pTarget.transform.position);
            if (distance <= pTarget.ignoreMeleeAttackDistance)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Is In Melee Skill Range, Do Not Damage" + pTarget.name);
                return 0;
            }
        }
        float halfDmg = GetToalWpnHalfDmg();
        float defRatio = pTarget.GetAppliedDEF_Ratio(GetLV());
        float resist = pTarget.GetResistPerByAtribute(skillData.Attribute1);
        // Without a fixed rate, DEF is subtracted instead of using the ratio, and defRatio is
        // reused to hold DEF for the log line. DEF / 4 is integer division.
        if (!pTarget.hasDamageReductRate)
        {
            halfDmg = GetToalWpnHalfDmg();
            defRatio = pTarget.DEF;
            if (m_componentType == ComponentType.PLAYER && pTarget.GetComponentType() == ComponentType.MOB)
            {
                // Player against mob: for example, half damage 152.46 against DEF 100 gives
                // (152.46 - 25) / 2 = 63.73.
                halfDmg = (halfDmg - pTarget.DEF / 4) / 2f;
            }
            else
            {
                halfDmg -= pTarget.DEF / 4;
            }
            if (halfDmg < 0f)
            {
                // Damage below 0 becomes a random int from 1 to 4, because the int Range excludes
                // its max. A Normal hit is relabelled SuperShort; this changes only the local
                // hitType used for the critical check and the log.
                halfDmg = UnityEngine.Random.Range(1, 5);
                if (hitType == HitType.Normal)
                {
                    hitType = HitType.SuperShort;
                }
            }
        }
        else
        {
            halfDmg *= 1f - defRatio;
        }
        float netDmg = halfDmg * skillData.DamageRatio * resist;
        if (Definitions.IsCritical(hitType))
        {
            netDmg *= 2f;
        }
        if (Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[] { "[Attack Name : ", base.name, " DEF : ", defRatio, " MinDMG : ", MaxDMG, " HalfDmg : ", halfDmg, " NetDmg : ", netDmg, " HitType : ", hitType, " Attribute : ", resist }));
        }
        return (int)netDmg;
    }

    /// <summary>
    /// Skill-hit variant. It checks only the target's invincible field, not the skill-specific
    /// IsInvincible rule, and uses the deterministic half damage. Player-against-mob subtracts DEF
    /// / 8 instead of DEF / 4. The result is floored at 0, so a fully blocked hit deals 0 rather
    /// than the random 1–4 used by GetAtkMotionDmg.
    /// </summary>
    public int GetSkillDamage(Parameter pTarget, HitType hitType, float DamageRatio, int ATTR_ID = 0)
    {
        if (hitType == HitType.InGuard)
        {
            return 0;
        }
        if (pTarget.invincible)
        {
            return 0;
        }
        float halfDmg = GetToalWpnHalfDmg(useBasicAttackAS: true);
        float defRatio = pTarget.GetAppliedDEF_Ratio(GetLV());
        float resist = pTarget.GetResistPerByAtribute(ATTR_ID);
        if (!pTarget.hasDamageReductRate)
        {
            halfDmg = GetToalWpnHalfDmg(useBasicAttackAS: true);
            defRatio = pTarget.DEF;
            if (m_componentType == ComponentType.PLAYER && pTarget.GetComponentType() == ComponentType.MOB)
            {
                halfDmg = Mathf.Max(0f, halfDmg - pTarget.DEF / 8);
            }
            else
            {
                halfDmg = Mathf.Max(0f, halfDmg - pTarget.DEF / 4);
            }
        }
        else
        {
            halfDmg *= 1f - defRatio;
        }
        float netDmg = halfDmg * DamageRatio * resist;
        if (Definitions.IsCritical(hitType))
        {
            netDmg *= 2f;
        }
        return (int)netDmg;
    }

    /// <summary>
    /// Converts a resistance percent into a damage multiplier clamped to [0,1]. For example, 25
    /// gives 0.75, and 150 gives 0, so no damage.
    /// </summary>
    public float GetResistPerByAtribute(int pAttribute)
    {
        return 1f - Mathf.Max(0f, Mathf.Min(1f, GetAppliedResistPer(pAttribute) * 0.01f));
    }

    /// <summary>
    /// Attributes 0 and 1 have no resistance, so their multiplier is 1. Unknown ids log an error
    /// and also count as 0 resistance.
    /// </summary>
    public float GetAppliedResistPer(int pAttribute)
    {
        switch (pAttribute)
        {
            case 0:
            case 1:
                return 0f;
            case 2:
                return GetRatioResistF();
            case 3:
                return GetRatioResistE();
            case 4:
                return GetRatioResistI();
            case 5:
                return GetRatioResistP();
            case 6:
                return GetRatioResistR();
            case 7:
                return GetRatioResistD();
            default:
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Unknown Attribute !!!! " + pAttribute);
                return 0f;
        }
    }
}
