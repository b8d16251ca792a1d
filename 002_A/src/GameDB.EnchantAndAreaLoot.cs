/*
 * Computes the experience an ingredient item yields, and filters an area's loot item ids by
 * character class and looting option. CalcIngredientReward adds a rank-based base value and a
 * doctor-rank bonus, both read from the shared other-data tables. It then uses that sum as a
 * percentage of the item's Melt_Exp. The Items_Area filters look up each id in the game data
 * singleton and drop ids that are not found. GetFilteredReward picks one of the three filters by
 * option.
 */
using System.Collections.Generic;

public partial class GameDB
{
    // 재료 사용해서 얻을 수 있는 exp
    public partial struct Item_Enchant
    {
        /// <summary>
        /// Returns 0 for an unknown item id. rank and doctorRank are 1-based indexes into their
        /// tables, and an out-of-range index logs a warning and adds nothing. For example, Melt_Exp
        /// 50 with a rank entry of 120 and a doctor bonus of 30 gives 50 * 150 / 100 = 75.
        /// </summary>
        public static int CalcIngredientReward(CommonItem ingredient, int doctorRank)
        {
            Items itemData;
            if (!Instance.GetData(ingredient.itemid, out itemData, false))
            {
                Logger.Instance.LOG_WARNING("Can not find item id : " + ingredient.itemid);
                return 0;
            }
            int evolveExp = 0;

            #region 재료 아이템 rank에 따른 보상 exp

            // A rank of 0 or below adds no base exp and logs nothing.
            if (0 < ingredient.rank)
            {
                int rank = ingredient.rank;
                int index = rank - 1;
                List<int> itemTypeExpTable = Instance.GetOtherData().ingredientExpPerRank;

                if (0 <= index && index < itemTypeExpTable.Count)
                {
                    evolveExp = itemTypeExpTable[index];
                }
                else
                {
                    Logger.Instance.LOG_WARNING(string.Format("재료 아이템 보상 경험치 갯수 부족 : itemRank({0}), 정의된rank({1})", index, itemTypeExpTable.Count));
                }
            }
            #endregion

            #region 근간 훈련

            // Unlike the rank check, a doctorRank below 1 falls into the else branch and logs a
            // warning.
            int deltaLevel = doctorRank - 1;
            List<int> ingredientTypeAddedExpTable = Instance.GetOtherData().addedIngredientExpPerDoctorLevel;
            if (0 <= deltaLevel && deltaLevel < ingredientTypeAddedExpTable.Count)
            {
                evolveExp += ingredientTypeAddedExpTable[deltaLevel];
            }
            else
            {
                Logger.Instance.LOG_WARNING(string.Format("재료 아이템 보상(근간훈련) 갯수 부족 : deltaLevel({0}), 추가된exp 정의({1})", deltaLevel, ingredientTypeAddedExpTable.Count));
            }
            #endregion

            var meltExp = itemData.Melt_Exp;
            // Multiplying before dividing keeps small products from truncating to 0 early. The
            // integer division drops any remainder.
            return meltExp * evolveExp / 100;
        }
    }


    public partial struct Items_Area
    {
        public int Area;
        public int Level;

        public List<int> items;

		// means ItemLevel which will be create from normal monster.
		public static int GetItemLevelByMapId(int mapId)
        {
            Maps viewMap;

            if (Instance.GetData(mapId, out viewMap) == true)
            {
				return viewMap.AreaItemLevel;
            }

			return 0;
        }

        /// <summary>
        /// Any option other than the three handled returns null, so callers must check the result
        /// for null.
        /// </summary>
        public List<int> GetFilteredReward(int charClass, int lootingOption)
        {
            switch (lootingOption)
            {
                case Constants.LooteringOption.ALL: return GetAll(charClass);
                case Constants.LooteringOption.EXCEPT_LEGEND: return GetExceptLegend(charClass);
                case Constants.LooteringOption.COMMON: return GetCommon(charClass);
            }
            return null;
        }
        /// <summary>
        /// Keeps weapons and armor whose Req_Class equals charClass or is 0. The result follows the
        /// order of items.
        /// </summary>
        public List<int> GetAll(int charClass)
        {
            List<int> filtered = new List<int>();
            for(int i = 0; i < items.Count; i++)
            {                
                Items item;
               if(Instance.GetData(items[i], out item, false))
                {
                    if((charClass == item.Req_Class || item.Req_Class == 0) &&  // 사용해야할 클래스와 일치하지 않으면 패스
                        (item.I_Type1 == Constants.ItemType.ARMOR || item.I_Type1 == Constants.ItemType.WEAPON) ) // 무기와 방어구만 남긴다.
                        filtered.Add(items[i]);
                }                
            }
            return filtered;
        }

        /// <summary>
        /// Uses the same filter as GetAll and also leaves out legend-grade items (grade 5,
        /// ITEM_GRADE_ULTRARAREPLUS).
        /// </summary>
        public List<int> GetExceptLegend(int charClass)
        {
            List<int> filtered = new List<int>();
            for (int i = 0; i < items.Count; i++)
            {
                Items item;
                if (Instance.GetData(items[i], out item, false))
                {
                    if ((charClass == item.Req_Class || item.Req_Class == 0) &&  // 사용해야할 클래스와 일치하지 않으면 패스
                        (item.I_Type1 == Constants.ItemType.ARMOR || item.I_Type1 == Constants.ItemType.WEAPON) && // 무기와 방어구만 남긴다.
                        item.I_Grade != SERVERCONSTANTS.ITEM_GRADE_ULTRARAREPLUS) // legend grade is left out
                        filtered.Add(items[i]);
                }
            }
            return filtered;
        }

        /// <summary>
        /// Narrower than GetAll: only armor passes, so this filter never returns weapons.
        /// </summary>
        public List<int> GetCommon(int charClass)
        {
            List<int> filtered = new List<int>();
            for (int i = 0; i < items.Count; i++)
            {
                Items item;
                if (Instance.GetData(items[i], out item, false))
                {
                    if ((charClass == item.Req_Class || item.Req_Class == 0) &&  // 사용해야할 클래스와 일치하지 않으면 패스
                        item.I_Type1 == Constants.ItemType.ARMOR)
                        filtered.Add(items[i]);
                }
            }
            return filtered;
        }
    }
}
