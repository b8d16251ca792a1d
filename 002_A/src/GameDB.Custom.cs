/*
 * Adds helper methods to GameDB's table-row structs: classifying items by their type fields,
 * building display names and descriptions from the singleton's text and skill tables, and
 * computing enchant costs, melt experience and stat bonuses. Every lookup goes through
 * AbstractSingleton<GameDB>.Instance. The cost and experience formulas scale a table row by a list
 * from GetOtherData and divide by a TamperingLimitValues constant. A failed lookup or an
 * out-of-range index is logged through Logger and yields zero. ExecuteStatusBonusFormula adds into
 * the ItemOption it is given instead of returning a value.
 */
using UnityEngine;
using System.Collections.Generic;
using tlv = ProjectH.Sanitize.TamperingLimitValues;
using System;

public partial class GameDB : AbstractSingleton<GameDB>
{
/// <summary>
///  아이템 이넘
/// </summary>
    public partial struct Items
    {
        /// <summary>
        /// Skill items take their description from the skill table via I_Skill1ID. If that skill
        /// row is missing, or the item is not a skill item, the plain text entry ItemDescID is
        /// used.
        /// </summary>
        public string GetItemDesc()
        {
            if (IsItemTypeSkill())
            {
                // 파트너라면 스킬ID를 읽어 와서 설명부에 어떤스킬인가 기록해 준다.
                GameDB.Skills stSkill;

                if (AbstractSingleton<GameDB>.Instance.GetData(I_Skill1ID, out stSkill))
                {
                    return stSkill.GetDescription();
                }
            }

            // 아이템ID가 아니라 텍스트 ID로 처리한다.
			return AbstractSingleton<GameDB>.Instance.GetText(ItemDescID);
        }

		public bool IsItemTypeSkill()
		{
			return this.I_Type2 == CONSTANTS.ITEM_TYPE2_SKILL;
        }

		public bool IsItemTypeUI()	// 아이템 타입 기준
		{
			return this.I_Type1 == (int)ITEM.UI;
		}

		public bool IsItemTypeUIPart() // UI 타입에서 파츠
		{
			return this.IsItemTypeUI() && this.I_Type2 == (int)ITEM_SUB_TYPE.UI_TYPE2_SLOT_PARTS;
		}

        /// <summary>
        /// Only the five equipment types can pass. Req_Class 0 means the item has no class
        /// restriction; otherwise the partner's Class must match it exactly. csPC_Status is only
        /// read.
        /// </summary>
        public bool IsItemTypeCostume(ref PC_Status csPC_Status)
        {
            if (this.I_Type1 == (int)ITEM.WEAPON
                || this.I_Type1 == (int)ITEM.HAT
                || this.I_Type1 == (int)ITEM.OUTER
                || this.I_Type1 == (int)ITEM.GLOVES
                || this.I_Type1 == (int)ITEM.SHOES)
            {
                //특정 무기 또는 옷은 파트너ID가 아닌 Req_class에 세팅하여 사용하는 경우가 있음.
                //이 경우는 착용하려는 파트너가 테이블의 Req_class와 일치하지 않으면 장착할수 없도록 해야함.
                return this.Req_Class == 0
                    || csPC_Status.Class == this.Req_Class;

            }


            return false;
        }

        public bool IsItemTypeMaterial()
		{
			return this.I_Type1 == (int)ITEM.MATERIAL;
		}

        // 장비 판매 아이템인지 체크 한다.
        // GameDB에서 해당 아이템과 연결된 일치되는 장비정보
        // 테이블에 데이터가 존재하는지 체크한다.
        public bool IsEquipmentSell(CommonItem csCommonItem = null)
        {
            // A null argument skips the rank check, so the result then depends on I_Type1 alone. A
            // real item (nonzero itemid) at E_RANK or above is never sellable, even if it is
            // equipment.
            if(csCommonItem != null)
            {
            if(csCommonItem.itemid != 0 
                && csCommonItem.rank >= CONSTANTS.ITEM_SYSTEM.E_RANK )
                {
                    return false;
                }
            }

            if(this.I_Type1 == (int)ITEM.WEAPON 
                || this.I_Type1 == (int)ITEM.HAT 
                || this.I_Type1 == (int)ITEM.OUTER 
                || this.I_Type1 == (int)ITEM.GLOVES 
                || this.I_Type1 == (int)ITEM.SHOES)
            {
                return true;
        }

            return false;
        }


        // 장비 합성 아이템인지 체크 한다.
        // STATUS_ITEM에서 초기 구매 아이템의 경우
        // GameDB에서 해당 아이템과 연결된 일치되는 합성정보의  NextID를 가져온다
        // STATUS_ITEM에서 해당합성 진행 중해금된 해당 아이템ID로 연결된 NextID 데이터가 존재하는지 체크
        public bool IsEquipmentMix(CommonItem csCommonItem)
        {
            // csCommonItem must not be null because its fields are read unconditionally. Mixing
            // needs a real item below MAX_RANK, a grade no higher than UR, and a nonzero NextID to
            // mix into.
            if(csCommonItem.itemid != 0
                && csCommonItem.rank < CONSTANTS.ITEM_SYSTEM.MAX_RANK
                && this.I_Grade <= CONSTANTS.ITEM_SYSTEM.UR 
                && this.NextID != 0)
            {
                return true;
            }


            return false;
        }

        public string GetItemNameColor(bool bLvDisplay = false)
        {
            string level = String.Empty;

            // The level prefix appears only when requested and I_Level is positive. For example,
            // I_Level 3 prepends the tagged text "Lv.3" plus a space to the name.
            if (bLvDisplay)
            {
                // 레벨 표시
                if (I_Level > 0)
                {
                    level = "[888888]" + "Lv." + I_Level + "[-] ";
                }
            }

            //등급 표기
            // R.G 등급에 해당하지 않는 U 등급도 등급표기를 할 수 있도록 클램프 적용
            int ilIdx = Mathf.Min((CONSTANTS.ITEM_GRADE_COLOR_FORMAT.Length-1), Mathf.Max(0, this.I_Grade));

            return string.Format(CONSTANTS.ITEM_GRADE_COLOR_FORMAT[ilIdx], level + AbstractSingleton<GameDB>.Instance.GetText(this.ItemNameID));
        }

		public string GetItemNameRankColor()
		{
			//등급 표기
			int ilIdx = Mathf.Min((CONSTANTS.ITEM_GRADE_COLOR_FORMAT.Length-1), Mathf.Max(0, this.I_Grade));
			
			// The text ID is the clamped grade offset from ITEM_GRADE_NAME_TEXT_ID. For example,
			// grade 2 reads text base+2, so this shows the grade's name rather than the item's
			// name.
			return string.Format(CONSTANTS.ITEM_GRADE_COLOR_FORMAT[ilIdx], AbstractSingleton<GameDB>.Instance.GetText(ilIdx + CONSTANTS.ITEM_GRADE_NAME_TEXT_ID));
		}

		public string GetItemName()
		{
			//등급 표기
			int ilIdx = Mathf.Min((CONSTANTS.ITEM_GRADE_COLOR_FORMAT.Length-1), Mathf.Max(0, this.I_Grade));

			// Returns the same grade-name text as GetItemNameRankColor without the color format;
			// ItemNameID is not used.
			return AbstractSingleton<GameDB>.Instance.GetText(ilIdx + CONSTANTS.ITEM_GRADE_NAME_TEXT_ID);
		}
    }

/// <summary>
///  아이템 강화 이넘
/// </summary>
    public partial struct Partner_Enchant
    {
        /// <summary>
        /// Enchant cost row looked up by partner grade; GetCost reads its Enchant_PEB and
        /// Enchant_GEM fields.
        /// </summary>
        public int ID;
		public int Enchant_PEB;
		public int Enchant_GEM;
        public int ExpRate;
        public int BaseExp;


        public static bool GetCost(ref PC_Status csPC_Status, out int piEnchantPeb, out int piEnchantGem)
        {
            // Both outputs are zeroed first, so callers get defined zero costs when the grade has
            // no row and false is returned.
            piEnchantPeb = 0;
            piEnchantGem = 0;

            GameDB.Partner_Enchant stPartner_Enchant;
            if (AbstractSingleton<GameDB>.Instance.GetEqpEnchantItemData(csPC_Status.Grade, out stPartner_Enchant))
            {
                piEnchantPeb = stPartner_Enchant.Enchant_PEB;
                piEnchantGem = stPartner_Enchant.Enchant_GEM;

                return true;
            }

            return false;
        }
    }

/// <summary>
///  아이템 융합 강화 정보
/// </summary>
    public partial struct Item_Enchant
    {
        public int ID;
		public int Enchant_PEB;
        /// <summary>
        /// Per-grade melt experience weights; GetMeltExp picks one by the item's I_Grade.
        /// </summary>
        public int N_Melt_Exp;
        public int R_Melt_Exp;
        public int SR_Melt_Exp;
        public int UR_Melt_Exp;


        public static int GetMeltExp(ref GameDB.Items stItems, int enchantValue)
        {
            // Zero enchant returns 0 without any table access. A negative value goes on to fail
            // the range check below.
            if (enchantValue == 0)
            {
                return 0;
            }

            GameDB.Item_Enchant stItem_Enchant;
            if (AbstractSingleton<GameDB>.Instance.GetItemEnchantData(stItems.I_Level, out stItem_Enchant))
            {
                int requiredExp = 0;

                List<int> requiredMeltExpList = AbstractSingleton<GameDB>.Instance.GetOtherData().requiredMeltExpPerRank;
                // enchantValue indexes requiredMeltExpPerRank directly. When it is out of range,
                // requiredExp stays 0, so each grade branch below also yields 0.
                if (0 <= enchantValue && enchantValue < requiredMeltExpList.Count)
                {
                    requiredExp = requiredMeltExpList[enchantValue];
                }
                else
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("ERROR Item_Enchant::GetMeltExp Invalid enchantValue=" + enchantValue + " requiredMeltExpPerRank.size=" + requiredMeltExpList.Count);
                }

                if (stItems.I_Grade == (int)ITEM_GRADE.GRADE_NORMAL)
                {
                    // Multiplies before the integer division so truncation happens once. For
                    // example, weight 200 × requiredExp 50 / divisor 100 = 100.
                    return stItem_Enchant.N_Melt_Exp * requiredExp / tlv.UPGRADE_MATERIAL_CUR_MAX;
                }
                if (stItems.I_Grade == (int)ITEM_GRADE.GRADE_RARE)
                {
                    return stItem_Enchant.R_Melt_Exp * requiredExp / tlv.UPGRADE_MATERIAL_CUR_MAX;
                }
                if (stItems.I_Grade == (int)ITEM_GRADE.GRADE_SUPERRARE)
                {
                    return stItem_Enchant.SR_Melt_Exp * requiredExp / tlv.UPGRADE_MATERIAL_CUR_MAX;
                }
                if (stItems.I_Grade == (int)ITEM_GRADE.GRADE_ULTRARARE)
                {
                    return stItem_Enchant.UR_Melt_Exp * requiredExp / tlv.UPGRADE_MATERIAL_CUR_MAX;
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("ERROR GameDB::GetItemEnchant == none I_Level=" + stItems.I_Level);
            }

            // Reached when the level row is missing or I_Grade is none of the four known grades.
            return 0;
        }


		public static int GetRequiredPeb(ref GameDB.Items stItems, int enchantValue, int count = 1)
        {
            if (enchantValue == 0)
            {
                return 0;
            }

            // A count of zero or below is treated as 1, so the price is never scaled to zero by
            // count.
            count = Mathf.Max(1, count);
            GameDB.Item_Enchant stItem_Enchant;
            if (AbstractSingleton<GameDB>.Instance.GetItemEnchantData(stItems.I_Level, out stItem_Enchant))
            {
                if (stItems.I_Grade == (int)ITEM_GRADE.GRADE_NORMAL)
                {
					// The cost is count × row PEB × the grade's multiplier from
					// requiredMeltPEBPerGrade, divided by ITEM_UPGRADE_PEB_MAX. The grade enum
					// value is the list index.
					return  count * stItem_Enchant.Enchant_PEB * AbstractSingleton<GameDB>.Instance.GetOtherData().requiredMeltPEBPerGrade[(int)ITEM_GRADE.GRADE_NORMAL] / tlv.ITEM_UPGRADE_PEB_MAX;
                }
                if (stItems.I_Grade == (int)ITEM_GRADE.GRADE_RARE)
                {
					return  count * stItem_Enchant.Enchant_PEB * AbstractSingleton<GameDB>.Instance.GetOtherData().requiredMeltPEBPerGrade[(int)ITEM_GRADE.GRADE_RARE] / tlv.ITEM_UPGRADE_PEB_MAX;
                }
                if (stItems.I_Grade == (int)ITEM_GRADE.GRADE_SUPERRARE)
                {
					return  count * stItem_Enchant.Enchant_PEB *AbstractSingleton<GameDB>.Instance.GetOtherData().requiredMeltPEBPerGrade[(int)ITEM_GRADE.GRADE_SUPERRARE] / tlv.ITEM_UPGRADE_PEB_MAX;
                }
                if (stItems.I_Grade == (int)ITEM_GRADE.GRADE_ULTRARARE)
                {
					return  count * stItem_Enchant.Enchant_PEB * AbstractSingleton<GameDB>.Instance.GetOtherData().requiredMeltPEBPerGrade[(int)ITEM_GRADE.GRADE_ULTRARARE] / tlv.ITEM_UPGRADE_PEB_MAX;
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("ERROR GameDB::GetItemEnchant == none I_Level=" + stItems.I_Level);
            }

            return 0;
        }

        /// <summary>
        /// 템 랭크에 따른 능력치 적용 비율을 얻어온다 (0.0f ~ 1.0f)
        /// </summary>
        /// <param name="rank"> 템 랭크 (1 ~ ) </param>
        /// <returns> 템 랭크에 따른 능력치 적용 비율 </returns>
        public static float GetEquipmentAbilityRate(int rank)
        {
            if (rank <= 0)
            {
                return 0.0f;
            }

            // Rank is one-based while the list is zero-based: rank 1 reads index 0, and a stored
            // 80 returns 0.8f.
            int abilityRateIndex = rank - 1;


            List<int> itemAbilityRatePerEnchantRank = AbstractSingleton<GameDB>.Instance.GetOtherData().abilityRatePerRank;

            if (0 <= abilityRateIndex && abilityRateIndex < itemAbilityRatePerEnchantRank.Count)
            {
                return ((float)itemAbilityRatePerEnchantRank[abilityRateIndex] / 100.0f);
            }

            // A rank past the end of the list is logged and contributes no ability.
            AbstractSingleton<Logger>.Instance.DE_LOG("ERROR Item_Enchant::GetItemAbilityRate Invalid rank=" + abilityRateIndex + " requiredMeltPerRank.size=" + itemAbilityRatePerEnchantRank.Count);

            return 0.0f;
        }

        /// <summary>
        /// 체력 보너스가 적용되는 슬롯 타입인지 체크한다.
        /// </summary>
        public static bool IsSlotTypeHP(ref GameDB.Items stItems)
        {
            // Hat, outer and shoes slots feed max HP in ExecuteStatusBonusFormula. Gloves are not
            // in this set, so they fall through to defense.
            return stItems.I_Slot_Type == (int)ITEM_SLOT_TYPE.SLOT_HAT
                || stItems.I_Slot_Type == (int)ITEM_SLOT_TYPE.SLOT_OUTER
                || stItems.I_Slot_Type == (int)ITEM_SLOT_TYPE.SLOT_SHOES;
        }

        /// <summary>
        /// 스탯 보너스 공식을 실행한다.
        /// 기획서 용어 :  스텟x((훈련장 아이템 랭크+에픽 아이템 등급)*방어구/무기 장착별 가산율 합)
        /// </summary>
        /// <param name="baseValue">기본 값</param>
        /// <param name="stItems">아이템 정보 구조체 참조자</param>
        /// <param name="pOption">결과 최종 값</param>
        public static void ExecuteStatusBonusFormula(int baseValue, ref GameDB.Items stItems, ref GameDB.ItemOption pOption)
        {
            // The multiplier is Enchant_Value + I_Grade minus the numeric value of
            // SLOT_SWORD_WEAPON. With baseValue 10, enchant 3, grade 2 and that value written as
            // S, the bonus is 10 × (5 − S). Each call adds with +=, so the caller must reset
            // pOption before summing several items.
            if (stItems.I_Slot_Type == (int)ITEM_SLOT_TYPE.SLOT_SWORD_WEAPON)
            {
				pOption.WpnDPS += baseValue * (stItems.Enchant_Value + stItems.I_Grade - (int)ITEM_SLOT_TYPE.SLOT_SWORD_WEAPON);
            }
			else if(IsSlotTypeHP(ref stItems))
            {
				pOption.AddMaxHP += baseValue * (stItems.Enchant_Value + stItems.I_Grade - (int)ITEM_SLOT_TYPE.SLOT_SWORD_WEAPON);
            }
            else
            {
				// Every slot that is neither the sword weapon nor an HP slot lands here as
				// defense.
				pOption.AddDefense += baseValue * (stItems.Enchant_Value + stItems.I_Grade - (int)ITEM_SLOT_TYPE.SLOT_SWORD_WEAPON);
            }
        }
    }
}
