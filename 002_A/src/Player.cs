/*
 * Holds one character's account, currency, inventory, partner, skill, potion and content-mode
 * state, and answers questions about it by joining these fields with rows read from the
 * AbstractSingleton<GameDB> tables. Partners are themselves Player objects kept in partners, and
 * the partner methods walk that array by each partner's status and battleslot. Potion slots store
 * inventory slot numbers in potion_invenslot; SetPotionBySlot writes one and rebuilds usingPotions
 * through RefreshUsingPotions, which GetAvailablePotions also calls before subtracting those
 * counts from the inventory. Skill tiers form chains through each skill's NextID and are gated by
 * Req_Level against level, while equipped skills are reached through 1-based indexes in
 * usingSkillIdxs. The constructor runs Init, which resets most fields but leaves others at their
 * declared values.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player {

    /// <summary>
    /// Init sets this to -1, while most other numeric fields reset to 0.
    /// </summary>
    public int uuid;				// uuid == player_id

    /// <summary>
    /// DB에 배치된 유저아이디, 변경될수 있음.
    /// </summary>
	public long		uuiddb;			// uuiddb

    // 무조건 고정
	public string	userid;			// 계정에 딸린 유니크 아이디(config)

    /// <summary>
    /// 유저의 닉네임.
    /// </summary>
	public string	playername;		// 게임상의 유니크 아이디
	public byte		byClass;		// 직업
	public int		level ;			// 레벨	

	public int		exp;			// 경험치

	public int		gold;			// 2-3.캐릭터 정보DB_참조.gold
	public int		cash;			// 2-3.캐릭터 정보DB_참조.cash
	public int		heart;			// 2-3.캐릭터 정보DB_참조.heart
    public int      ticket;			// 2-3.캐릭터 정보DB_참조.ticket

	public long		lastusedate;	// 2-3.캐릭터 정보DB_참조.lastusedate
    public long     offsetservertime;   // 2-3.캐릭터 정보DB_참조.offsetservertime
	// 이어하기 
	public int		lastStage
	{
		get
		{
            return m_lastChapter;
		}
		set
		{
            // The setter clamps to the table's lastStageIndex: with lastStageIndex 50, assigning
            // 60 stores 50 and assigning 12 stores 12; values below the limit, negatives included,
            // pass through unchanged. Every assignment reads GameDB, so the table has to be loaded
            // before this property is set.
            GameDB.OtherData otherData = AbstractSingleton<GameDB>.Instance.GetOtherData();

            if (value > otherData.lastStageIndex)
                m_lastChapter = otherData.lastStageIndex;
            else
			    m_lastChapter = value;
		}
    }
    /// <summary>
    /// Backing field for lastStage; Init writes it directly, which skips both the clamp and the
    /// GameDB read.
    /// </summary>
    private int     m_lastChapter;	// 2-3.캐릭터 정보DB_참조.chapter

	// 10,000 IG = 1 PEB
	public int		PEB;		//	= Perfect Eternal B?
	
	public byte 	face;		// DB는 newFace를 리턴함
	public byte 	hair;		// DB는 newHair를 리턴함

	public byte		slot;		// 전체 Slot, for Rank


	public GameMode	gameMode;		// 아직 미사용

	public byte 	invensize;		// 2-5.인벤토리에 보관할 수 있는 아이템의 갯수
	public CommonItem[] items = null;	// 2-3.캐릭터 정보DB_참조.item[20]
	public CommonItem[] oldItems;

    public ushort partner_active_skill;
    public ushort partner_passive_skill;

    /// <summary>
    /// SortSkills reorders this array in place, and GetSkillList can hand back this same array
    /// rather than a new one, so callers holding its result see later changes.
    /// </summary>
    public ushort[] skillIDs = null;    // 초기값은 null이어서, 레벨에 따른 ID 리스트가 구해진다.
    /// <summary>
    /// activeSkillIDs and passiveSkillIDs are the lists that usingSkillIdxs points into with
    /// 1-based indexes.
    /// </summary>
    public ushort[] activeSkillIDs;
    public ushort[] passiveSkillIDs;
	public bool		gainNewPartner;		// 신규 파트너 획득
	/// <summary>
	/// Each element is a full Player; the partner methods read only its status (SELECT_PARTNER or
	/// NOT_SELECT_PARTNER) and battleslot.
	/// </summary>
	public Player[]	partners = null;	// 파트너
    public Player[] oldPartners = null;  // 마지막 파트너 정보 (유저정보 조회시만 쓰임)
	public bool		isNewPartner = true;	// 신규 파트너 채용


	public byte		status;			// 2-3.캐릭터 정보DB_참조.status

    public long skillTransCompleteTime; //스킬 트랜스 완료 시간.

	public int		fusion_id;		// 황제퍼즐 장착 ID	
	public int		fusion_exp;		// 황제퍼즐 경험치
	public int[]	doctor_ids;		// 박사 장착 ID
	public int[]	doctor_exps;	// 박사들 경험치
    public long[]   doctor_cooltimes;  // 박사들 쿨타임 정보 (음수이거나 0이면 쿨타임 정보 없음)
	public string	accountname;	// 2-3.캐릭터 정보DB_참조.accountname
	public int		promotevalue;	// 프로모션 계산(퍼펙폴레이션은?)
	
	public byte		inventorySlotLevel;	// 캐릭터 인벤토리 슬롯 레벨
	public byte		partnerSlotLevel;	// 파트너 슬롯 레벨
	public byte		partnerMaxslot;	// 파트너 슬롯 갯수
    public int      partnerAP;      // (파트너 관련된 총 파워)

    public long RefreshTime;//갱신 시간

    public byte battleslot;//캐릭터 파트너 장착 슬롯.[5]

    // 포션 관련 --> 가변 확장 필요
    public byte                 potionMaxSlot;      // 포션슬롯의 최대한도(현재는 5개로 고정)
    public byte[]               potion_slot = null; // 포션슬롯 - (현재 사용안함함)
    /// <summary>
    /// Indexed by potion slot number, from 0 to potionMaxSlot - 1; each value is an inventory slot
    /// number that GetItemBySlot resolves, so the potion itself lives in items.
    /// </summary>
    public byte[]               potion_invenslot = null;  // 포션이 장착한 INVEN slot index (0값은 빈공간)
    /// <summary>
    /// After RefreshUsingPotions this has exactly potionMaxSlot entries, each a new CommonItem or
    /// null.
    /// </summary>
    public CommonItem[]         usingPotions = null;  // 포션슬롯에 있는 포션 + 갯수 (GamePlayerInfoAdd에서 set하므로 SetData시에는 초기값은 null임)

    public byte[]			tutorialList;		// 튜토리얼 강의 완료 리스트 (Default None)
    public byte				partnerGachaLevel;	// 채용 뽑기 최대 단계
    public string[]			partnerGachaData;   // 채용 뽑기 시도한 결과 목록 (파트너의 templateID값을 String형으로 %10만큼 저장함)

    public byte				dungeonUnlimitedPlayCount;  // 일 TD 플레이 가능 횟수
    public int				dungeonUnlimitedResetPlayCount; // 재화 지불하고 초기화 시킨 횟수.
    public int				dungeonUnlimitedBestScore;  // 일 TD 최고 점수 랭킹
    public int				dungeonUnlimitedRanking;    // 일 TD 최고 점수 랭킹 순위
    public int				dungeonUnlimitedTotalRanking;   // 전체 랭킹에 몇 등
    public long				dungeonUnlimitedEndTime;    // 일 TD 남은 초기화 시간 (오프셋이 포함되있음)
    //04.01 추가
    public bool				dungeonUnlimitedCanReward;	// TD 보상 받을 수 있는지?
    public byte				arenaPlayCount;     // 아레나 일일 플레이 가능 횟수
    public int				arenaResetPlayCount;// 아레나 초기화한 횟수
    public int              arenaBestScore;     // 일 아레나 최고 점수 랭킹
    public int              arenaRanking;       // 일 아레나 최고 점수 랭킹 순위
    public int              arenaTotalRanking;  // 아레나 전체 랭킹
    public long             arenaEndTime;       // 아레나 남은 초기화 시간 (오프셋이 포함되있음) (보상 기간이기도 함)
    public bool             arenaCanReward;     // 아레나 보상 받을 수 있는지
    //--
    public List<GameDB.Skills>  learningList;   // 로그인 시점에 로그인으로 배운 스킬 리스트 (로그인의 로그 전송을 위해 사용됨)
    public long                 attendanceEndTime;  // 출석 이벤트 남은 시간 (오프셋이 포함되있음)
    public int                  attendCount;        // 현재 출석 횟수

    public int                  todayFriendDeleteCount; // 오늘 내가 친구 목록에서 삭제한 횟수 (리붓해도 계속 유지되어야함)
    
    /// <summary>
    /// Each array position is an equip slot and each value a 1-based index into activeSkillIDs or
    /// passiveSkillIDs; a stored 0 or -1 becomes a negative index after the subtraction and reads
    /// as an empty slot.
    /// </summary>
    public int[] usingSkillIdxs;    // null값도 포함 (C#의 null값은 스트링으로 변경되는데 Array-ClientSO에서 string을 byte로 Cast하다가 에러나서 강제로 -1처리)

    public Player()
    {
        // Every new Player starts from the same reset state that Init produces.
        Init();
    }

	/// <summary>
	/// Resets identity, currency, inventory, partner, potion and content-mode fields. It does not
	/// touch uuiddb, face, hair, offsetservertime, oldItems, oldPartners, activeSkillIDs,
	/// passiveSkillIDs, usingSkillIdxs, doctor_cooltimes, the reset play counts, byState or
	/// playerPartnerGacha, so those keep any earlier values when a Player is reused.
	/// </summary>
	public void Init ()
	{
        m_lastChapter = 0;
        slot = 0;
		uuid = -1;
		userid = string.Empty;
		playername = string.Empty;
		byClass = 0;

        level = 0;

        exp = 0;

		gold = 0;
		cash = 0;
		heart = 0;
        ticket = 0;

        PEB = 0;

        invensize = 0;

		gameMode = GameMode.NONE;

		items = null;

        partner_active_skill = 0;
        partner_passive_skill = 0;

        skillIDs = null;

		partners = null; 

        status = 0;

		// Unlike the other timestamps, which reset to 0, this one resets to -1.
		lastusedate = -1;

        fusion_id = 0;
		fusion_exp = 0;
		doctor_ids = null; 
		doctor_exps = null;

        skillTransCompleteTime = 0;
		accountname = string.Empty;
		
		promotevalue = 0;

		inventorySlotLevel = 0;
		partnerSlotLevel = 0;

		battleslot = 0;
		partnerMaxslot = 0;
        partnerAP = 0;

        RefreshTime = 0;

        // With 0 here RefreshUsingPotions sets usingPotions to null, and the potion loops in
        // GetAvailablePotions run no iterations.
        potionMaxSlot = 0;      // have to be 0
		potion_slot = null;
        potion_invenslot = null;
        usingPotions = null;

        tutorialList = null;

		partnerGachaLevel = 0;
		partnerGachaData = null;

		dungeonUnlimitedPlayCount = 0;
		dungeonUnlimitedBestScore = 0;
		dungeonUnlimitedRanking = 0;
		dungeonUnlimitedTotalRanking = 0;
		dungeonUnlimitedEndTime = 0;
		//04.01
		dungeonUnlimitedCanReward = false;
		arenaPlayCount = 0;
		arenaBestScore = 0;
		arenaRanking = 0;
		arenaTotalRanking = 0;
		arenaEndTime = 0;
		arenaCanReward = false;

		learningList = null;

		attendanceEndTime = 0;
		attendCount = 0;

		todayFriendDeleteCount = 0;
}

    public bool IsNoneClearFirstStage()
    {
        // True only for a novice-class character whose stored lastStage is still 0.
        return (lastStage == 0 && byClass == Definitions.PC_CLASS_ID_NOVICE);
    }

    public bool IsAlreadyTutorialDone(int doctorPosition)
    {
        if (tutorialList == null)
            return false;
        else
        {
            // doctorPosition is cast to byte, so only its low 8 bits are compared: a position of
            // 257 matches a stored 1. A null list means no tutorial is done.
            foreach (byte pos in tutorialList)
            {
                if (pos == (byte)doctorPosition)
                    return true;
            }

            return false;
        }
    }

    public bool     IsInventorySlotFull()
    {
        // Returns false at the first item whose slot is at or above INVENTORY_SLOT_COUNT and whose
        // itemid is 0, which is an empty slot; if no such item exists, an empty array included,
        // the result is true.
        foreach (CommonItem item in items)
        {
            if (item.slot >= Const.INVENTORY_SLOT_COUNT && item.itemid == 0)
                return false;
        }

        return true;
    }

    public bool     IsPartnerFull()
    {
        // Compares the slot limit with the partner count truncated to a byte; with partnerMaxslot
        // 5 and 5 partners the result is true.
        return (partnerMaxslot <= (byte)partners.Length);
    }

    public void    RefreshUsingPotions()
    {
		// Rebuilds usingPotions from potion_invenslot and the current inventory. Several potion
		// slots can point at the same inventory stack, so each slot takes at most
		// Const.SMALLEST_MULTIPLICATOR from whatever that stack still has left after the earlier
		// slots.
		if (potionMaxSlot > 0) 
		{
			usingPotions = new CommonItem[potionMaxSlot];

			// Maps inventory slot number to the count already handed to earlier potion slots that
			// point at the same stack.
			Dictionary<byte, int> temp_slot = new Dictionary<byte, int> ();
			
			for (int i = 0 ; i < potionMaxSlot ; ++i) 
			{
				CommonItem tempItem = GetPotionBySlot (i);
				
				if (tempItem != null) 
				{
					int itemCount = tempItem.count;
					int decrement = 0;

					if (temp_slot.TryGetValue (tempItem.slot, out decrement)) 
					{
						itemCount -= decrement;
					} 
					else 
					{
						decrement = 0;
					}

					// A stack of 5 with a cap of 3 gives 3 to the first slot pointing at it and 2
					// to the second, and leaves the third with count 0, which stores null.
					int count = (itemCount >= Const.SMALLEST_MULTIPLICATOR) ? Const.SMALLEST_MULTIPLICATOR : itemCount;

					decrement += count;
					temp_slot [tempItem.slot] = decrement;

                    if (count > 0)
                    {
                        CommonItem copyItem = new CommonItem ();
						copyItem.itemid = tempItem.itemid;
                        copyItem.slot = tempItem.slot;
                        copyItem.count = (short)count;
                        // A new object holds the capped count, so the inventory item's own count
                        // is left unchanged.
                        usingPotions [i] = copyItem;
                    }
                    else
                    {
                        usingPotions[i] = null;
                    }
				}
				else
				{
					usingPotions[i] = null;
				}
                    
			}
		}
		else
		{
			usingPotions = null;
		}
    }
    
    private CommonItem GetPotionBySlot(int index)
    {
        // Resolves a potion slot to its inventory item. It returns null for a stored 0, a missing
        // or empty item, or an item whose GameDB row fails isSkill; only an out-of-range index or
        // a null potion_invenslot is logged.
        if (0 <= index && index < potionMaxSlot && potion_invenslot != null)
        {
            byte inventorySlot = potion_invenslot[index];
            if (inventorySlot == 0)
                return null;

            CommonItem item = GetItemBySlot(inventorySlot);
            if (item != null && item.itemid != 0)
            {
                GameDB.Items itemData;
                AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData);

                // Potions are recognised by the item table's isSkill flag, the same test that
                // SetPotionBySlot and GetAvailablePotions apply.
                if (itemData.isSkill())
                    return item;
            }
            return null;
        }

        AbstractSingleton<Logger>.Instance.DE_LOG("GetPotionBySlot : wrong index : " + index);

        return null;
    }
    
    public bool SetPotionBySlot(int index, CommonItem item)
    {
        // A non-null item must pass isSkill and have a nonzero count before anything is written. A
        // null item is allowed and clears the slot.
        if(item != null)
        {
            GameDB.Items itemData;
            AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData);

            if(itemData.isSkill() == false)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("SetPotionBySlot : not potion item, itemID : " + item.itemid);
                return false;
            }

            if(item.count == 0)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("SetPotionBySlot : invalid item count, itemID : " + item.itemid);
                return false;
            }
        }

        if (0 <= index && index < potionMaxSlot && potion_invenslot != null)
        {
            // Stores the item's inventory slot number, not the item object; 0 is the empty marker
            // that GetPotionBySlot checks for.
            potion_invenslot[index] = (item == null) ? (byte)0 : item.slot;

            // usingPotions is rebuilt right away so the capped per-slot counts match the new
            // assignment.
            RefreshUsingPotions();

            return true;
        }

        // The log line carries the index, potionMaxSlot and whether potion_invenslot is null,
        // which tells apart the two ways of reaching this point.
        bool result = (potion_invenslot == null);

        AbstractSingleton<Logger>.Instance.DE_LOG
            (
                "SetPotionBySlot : wrong index : " + index + "<->" + potionMaxSlot + "<->" + result.ToString()
            );

        return false;
    }

    public List<CommonItem> GetAvailablePotions()
    {
        RefreshUsingPotions (); //아이템목록내에 포션갯수가 다를수 있음 -> 갱신 (Slot state에서 invalide되면서 체크됨으로 안전함)

        List<CommonItem> result = new List<CommonItem> ();

        if (items != null) 
		{
            // Sums, per inventory slot, the counts that the refreshed usingPotions already hold.
            // The refresh above guarantees usingPotions has potionMaxSlot entries whenever this
            // loop runs.
            Dictionary<byte, short> map = new Dictionary<byte, short>();
            
            for (int i = 0 ; i < potionMaxSlot ; ++i) 
			{
                CommonItem used = usingPotions[i];
                if (used != null) 
				{
                    if (map.ContainsKey(used.slot) == false)
                        map[used.slot] = 0;

                    map[used.slot] += used.count;
                }
            }

            foreach(CommonItem item in items)
            {
                if(item.itemid == 0 || item.count == 0)
                    continue;

                GameDB.Items itemData;
                AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData);

                if (itemData.isSkill())
                {
                    short occupied;
                    if (map.TryGetValue(item.slot, out occupied) == false)
                        occupied = 0;
                    
                    // A stack of 5 with 3 + 2 already equipped gives occupied 5, so nothing is
                    // listed; with only 3 equipped, a new item with count 2 is added. Items not
                    // referenced by any potion slot are listed with their full count.
                    if(occupied < item.count)
                    {
                        CommonItem newItem = new CommonItem();
						newItem.itemid = item.itemid;
                        newItem.slot = item.slot;
                        newItem.count = (short)(item.count - occupied);

                        result.Add(newItem);
                    }
                }
            }
        }

        return result;
    }

    #region Partner Linker

    public int GetTotalSelectedPartners()
    {
        if(partners == null)
        {
            return 0;
        }

        // Counts the main character plus every partner with status SELECT_PARTNER; a non-null
        // empty array gives 1, while null gives 0.
        int result = 1; //주인공 포함

        foreach (Player partner in partners)
        {
            if (partner.status == Const.SELECT_PARTNER)
            {
                ++result;
            }
        }

        return result;
    }

    public Player GetSlotPartner(byte slot)
    {
        if (partners == null)
        {
            return null;
        }

        foreach (Player partner in partners)
        {
            // Returns the first partner holding the slot. Passing Const.BATTLE_SLOT_NONE returns
            // the first partner with no slot.
            if (partner.battleslot == slot)
            {
                return partner;
            }
        }

        return null;
    }

    public bool AdjustPartnerBattleSlot()
    {
        bool result = false;

        if (partners == null)
        {
            return result;
        }

        // Repairs battle slots so that only selected partners hold them and no two share one,
        // returning true if any battleslot changed. The map holds only partners already visited,
        // so conflicts are settled in array order.
        Dictionary<byte, Player> map = new Dictionary<byte, Player>();

        foreach (Player partner in partners)
        {
            if (partner.battleslot != Const.BATTLE_SLOT_NONE)
            {
                // A partner that is not selected loses its slot.
                if (partner.status != Const.SELECT_PARTNER)
                {
                    partner.battleslot = Const.BATTLE_SLOT_NONE;
                    result = true;
                }
                else
                {
                    Player before;
                    // On a duplicate the partner visited later keeps the slot, and the one stored
                    // earlier is reset to BATTLE_SLOT_NONE.
                    if (map.TryGetValue(partner.battleslot, out before))
                    {
                        AbstractSingleton<Logger>.Instance.LOG_ERROR("*** duplicated partner battle slot : " + partner.battleslot + "<->" + before.uuiddb + "<->" + partner.uuiddb);

                        if (partner.status == Const.SELECT_PARTNER)
                        {
                            map[partner.battleslot] = partner;
                            before.battleslot = Const.BATTLE_SLOT_NONE;
                        }
                        else
                        {
                            partner.battleslot = Const.BATTLE_SLOT_NONE;
                        }

                        result = true;
                    }
                    else
                    {
                        map[partner.battleslot] = partner;
                    }
                }
            }
            else
            {
                if (partner.status == Const.SELECT_PARTNER)
                {
                    // search new slot
                    byte slot = Const.MIN_BATTLE_SLOT;
                    // A selected partner with no slot takes MIN_BATTLE_SLOT when no earlier
                    // partner holds it. For example, two selected partners with no slot end with
                    // MIN_BATTLE_SLOT and MAX_BATTLE_SLOT, in array order.
                    if (map.ContainsKey(slot) == false)
                    {
                        partner.battleslot = slot;
                        map[partner.battleslot] = partner;
                    }
                    else
                    {
                        // When MIN_BATTLE_SLOT is taken the partner goes to MAX_BATTLE_SLOT, and
                        // any earlier holder of that slot is cleared; the slots in between are
                        // never tried.
                        slot = Const.MAX_BATTLE_SLOT;
                        partner.battleslot = slot;

                        Player before;
                        if (map.TryGetValue(slot, out before))
                        {
                            AbstractSingleton<Logger>.Instance.LOG_ERROR("*** duplicated partner battle slot : " + partner.battleslot + "<->" + before.uuiddb + "<->" + partner.uuiddb);
                            before.battleslot = Const.BATTLE_SLOT_NONE;
                        }

                        map[partner.battleslot] = partner;
                    }
                    result = true;
                }
            }
        }

        return result;
    }

    public Player[] GetJoinCombatPartners()
    {
        List<Player> partnerList = new List<Player>();

        if (partners != null)
        {
            foreach (Player partner in partners)
            {
                // Partners in any status other than SELECT_PARTNER are left out. The result is
                // never null: a null partners array gives an empty array.
                if (partner.status == Const.SELECT_PARTNER)
                {
                    partnerList.Add(partner);
                }
            }
        }

        return partnerList.ToArray();
    }

    public Player[] GetCanJoinCombatPartners()
    {
        List<Player> partnerList = new List<Player>();

        if (partners != null)
        {
            foreach (Player partner in partners)
            {
                // Only NOT_SELECT_PARTNER partners are listed, so partners in other statuses
                // appear in neither this list nor the selected one.
                if (partner.status == Const.NOT_SELECT_PARTNER)
                {
                    partnerList.Add(partner);
                }
            }
        }

        return partnerList.ToArray();
    }
    #endregion
    
    #region Skill Related
    public int GetSkillTransTimeInSecond()
    {
        GameDB.PC_Status status;
        // A class with no PC_Status row falls back to 5 seconds; otherwise Trans_Time is truncated
        // to whole seconds.
        if(AbstractSingleton<GameDB>.Instance.GetData(byClass, out status) == false)
        {
            return 5; // 기본값 5초.
        }

        return (int)(status.Trans_Time);
    }

    public SkillTransResult GetSkillTransResult(int skillType, Player guruInfo, out int resultSkillID)
    {
        // Works out what taking one skill of type skillType from guruInfo would give. Both
        // characters must map to the same PC_Status Class, and each side uses the first skill in
        // its skillIDs whose Type2 equals skillType. resultSkillID is set only for Success and
        // NewSkill, and stays 0 for every other result.
        resultSkillID = 0;
        
        GameDB.PC_Status myStatus;
        AbstractSingleton<GameDB>.Instance.GetData(this.byClass, out myStatus);

        GameDB.PC_Status guruStatus;
        AbstractSingleton<GameDB>.Instance.GetData(guruInfo.byClass, out guruStatus);

        // Each side's Class comes from the PC_Status row for its byClass. If a row is missing, the
        // default struct is compared instead.
        if(myStatus.Class != guruStatus.Class)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("different job type:" + this.byClass + "<->" + guruInfo.byClass);
            return SkillTransResult.DiffType;
        }

        #region get skill id and skill data

        int mySkillID = 0;
		GameDB.Skills mySkillData = new GameDB.Skills();
        if (this.skillIDs != null)
        {
            // Skill IDs with no GameDB row are skipped. A null or unmatched list leaves mySkillID
            // at 0, which the checks below treat as not having that skill.
            foreach (ushort skillID in this.skillIDs)
            {
                GameDB.Skills skillData;
                if (AbstractSingleton<GameDB>.Instance.GetData(skillID, out skillData) && skillData.Type2 == skillType)
                {
                    mySkillID = skillID;
                    mySkillData = skillData;
                    break;
                }
            }
        }

        int guruSkillID = 0;
		GameDB.Skills guruSkillData = new GameDB.Skills();
        if (guruInfo.skillIDs != null)
        {
            foreach (ushort skillID in guruInfo.skillIDs)
            {
                GameDB.Skills skillData;
                if (AbstractSingleton<GameDB>.Instance.GetData(skillID, out skillData) && skillData.Type2 == skillType)
                {
                    guruSkillID = skillID;
                    guruSkillData = skillData;
                    break;
                }
            }
        }

        #endregion

        if (mySkillID != 0 && guruSkillID != 0)
        {
            // Walks up to the guru's S_Level steps along the NextID chain from the character's own
            // skill. For example, with own skill 101 whose NextID is 102, and S_Level 2, the first
            // step yields 102; if 102's NextID is 103, the second step yields 103. The walk stops
            // early at a NextID of 0 or a missing row.
            if (mySkillData.NextID != 0)
            {
                int addCount = guruSkillData.S_Level;
                int nextID = mySkillData.NextID;

                for (int i = 0; i < addCount; ++i)
                {
                    resultSkillID = nextID;

                    GameDB.Skills nextSkillData;
                    if (AbstractSingleton<GameDB>.Instance.GetData(resultSkillID, out nextSkillData))
                    {
                        nextID = nextSkillData.NextID;

                        if (nextID == 0)
                        {
                            // MAX
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                return SkillTransResult.Success;
            }
            else
            {
                return SkillTransResult.MaxLevel;
            }
        }
        else if (mySkillID != 0 && guruSkillID == 0)
        {
            // no have skill
            return SkillTransResult.NoneGuruSkill;
        }
        else if (mySkillID == 0 && guruSkillID != 0)
        {
            // new skill
            resultSkillID = guruSkillID;
            return SkillTransResult.NewSkill;
        }
        else // mySkillID == 0 && guruSkillID == 0
        {
            // no skill class
            return SkillTransResult.NoSkillClass;
        } 
    }
    #endregion

    #region Doctor Related

    private void GetSmeltItemsByType2(ref GameDB.Plasma_Doctor doctorData, int type2, ref List<CommonItem> result)
    {   
        // Adds every non-empty inventory item whose table I_Type2 equals type2 to result, in
        // inventory order. A null items array adds nothing.
        if (items != null)
        {
			foreach (CommonItem item in items)
			{
                if (item.itemid == 0)
                    continue;

                GameDB.Items itemData;
				if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData) && itemData.I_Type2 == type2) 
				{
					result.Add (item);
				}
			}
        }
    }


	public List<CommonItem> GetAvailableItemsByDoctor(int doctorID, ItemPart specificPart = ItemPart.NONE, bool ingredient = false)
	{
		List<CommonItem> candidates = new List<CommonItem>();

		GameDB.Plasma_Doctor doctorData;
        if (AbstractSingleton<GameDB>.Instance.GetData(doctorID, out doctorData) == false)
        {
            return candidates;
        }

		// Picks the candidate items by the doctor's Position. An unknown doctorID, or a Position
		// not handled below, returns an empty list. The list holds the inventory's own CommonItem
		// objects, not copies.
		switch (doctorData.Position)
		{
		case Const.RIGHT_HAND:
		{
            if (ingredient)
            {
                foreach (CommonItem item in items)
                {
                    // In ingredient mode only items at or above INVENTORY_SLOT_COUNT qualify, and
                    // only when their I_Type1 is one of the right-hand weapon or armour types
                    // listed here.
                    if (item.itemid == 0 || item.slot < Const.INVENTORY_SLOT_COUNT)
                        continue;

                    GameDB.Items itemData;
                    if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData))
                    {
                        if (itemData.I_Type1 == Const.RIGHT_HAND_WEAPON_KNIFE ||
                            itemData.I_Type1 == Const.RIGHT_HAND_WEAPON_ARMOR ||
                            itemData.I_Type1 == Const.RIGHT_HAND_WEAPON_GUN ||
                            itemData.I_Type1 == Const.RIGHT_HAND_WEAPON_STAFF ||
                            itemData.I_Type1 == Const.RIGHT_HAND_WEAPON_XBOW ||
                            itemData.I_Type1 == Const.RIGHT_HAND_PIELD)
                        {
                            candidates.Add(item);
                        }
                    }
                }
            }
            else
            {
                foreach (CommonItem item in items)
                {
                    if (item.itemid == 0)
                        continue;

                    GameDB.Items itemData;
                    if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData))
                    {
                        // Outside ingredient mode, qualification is decided entirely by the item
                        // table's calculateDoctorRight44_Validty for this item.
                        if (itemData.calculateDoctorRight44_Validty(item))
                            candidates.Add(item);
                    }
                }
            }
		}
		break;
		case Const.LEFT_HAND:
		{	  
			// The left-hand doctor needs specificPart; NONE, or any part not handled here, returns
			// an empty list.
			switch (specificPart)
			{
			case ItemPart.ARMOR:
			{   
				foreach (CommonItem item in items)
				{
                    if (item.itemid == 0)
                        continue;

					GameDB.Items itemData;
					if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData) && itemData.I_Type1 == Const.LEFT_HAND_ARMO)
					{
						candidates.Add(item);
					}
				}
			}
			break;
			case ItemPart.SHIRTS:
			{
				GetSmeltItemsByType2 (ref doctorData, Const.LEFT_HAND_ARMO_SHIRTS, ref candidates);
			}
			break;
			case ItemPart.SHOES:
			{
				GetSmeltItemsByType2 (ref doctorData, Const.LEFT_HAND_ARMO_SHOSE, ref candidates);
			}
			break;
			case ItemPart.PANTS:
			{
				GetSmeltItemsByType2 (ref doctorData, Const.LEFT_HAND_ARMO_PANTS, ref candidates);
			}
			break;
			}
		}
		break;
		case Const.SMELT:
		{
			foreach (CommonItem item in items)
			{
                // Items ranked below MIN_SMELT_RANK are dropped before any table lookup, and the
                // rest must pass checkDoctorSmeltValidty.
                if (item.itemid == 0 || item.rank < Const.MIN_SMELT_RANK)
                    continue;

				GameDB.Items itemData;
				if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData))
				{
					if (itemData.checkDoctorSmeltValidty(item))
					{
						candidates.Add(item);
					}
				}
			}
		}
		break;
		case Const.STAR:
		{
			foreach (CommonItem item in items)
			{
                if (item.itemid == 0)
                    continue;

				GameDB.Items itemData;
				if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData))
				{
					// Any non-empty item whose table row passes isItemStar qualifies.
					if (itemData.isItemStar())
					{
						candidates.Add(item);
					}
				}
			}
		}
		break;
		}

		return candidates;
	}    
	#endregion

    #region Utils
    
    
    public int GetDoctorID(int position)
    {
        if(doctor_ids != null)
        {
            // Returns the first equipped doctor whose table Position matches, or 0 when none
            // matches or doctor_ids is null.
            foreach(int id in doctor_ids)
            {
                GameDB.Plasma_Doctor doctorData;
                if(AbstractSingleton<GameDB>.Instance.GetData(id, out doctorData) && doctorData.Position == position)
                {
                    return id;
                }
            }
        }
        
        return 0;
    }

    public void SetItemData(CommonItem item)
    {
        if (items == null)
        {
			AbstractSingleton<Logger>.Instance.DE_LOG("SetItemData : items is null");
            return;
        }

        // Replaces the first entry whose slot matches. When no entry matches, the item is only
        // logged and is never appended.
        for (int i = 0; i < items.Length; ++i)
        {
			if (items[i].slot == item.slot) {
				items [i] = item;
				return;
			}
        }

		AbstractSingleton<Logger>.Instance.DE_LOG("SetItemData : no find slot in player inven : " + item.slot);
    }

    public CommonItem GetItemBySlot(byte slot)
    {
        if (items == null)
        {
            return null;
        }

        for (int i = 0; i < items.Length; ++i)
        {
            // Returns the first item with a matching slot, or null. The returned object is the one
            // stored in items, so changes to it change the inventory.
            if (items[i].slot == slot)
            {
                return items[i];
            }
        }

        return null;
    }
    #endregion

    #region Skill list

    public ushort[] GetSkillList(bool all = false)
    {
        // Returns the stored array itself when it is null, when all is true, or for monster
        // classes; otherwise it builds a new array with only the skills whose Req_Level the
        // current level meets, and drops IDs with no row.
        if (this.skillIDs == null || all == true || Definitions.IsMonsterClass(this.byClass))
        {
            return this.skillIDs;
        }

        List<ushort> skillList = new List<ushort>();

        foreach (ushort skillID in this.skillIDs)
        {
            GameDB.Skills skillData;
            if (AbstractSingleton<GameDB>.Instance.GetData(skillID, out skillData))
            {
                // For example, at level 7 a skill with Req_Level 5 is kept and one with Req_Level
                // 10 is dropped.
                if (this.level >= skillData.Req_Level)
                {
                    skillList.Add(skillID);
                }
            }
        }

        return skillList.ToArray();
    }

    public bool CheckNextSkillNotLearn(ushort skillID)
    {
        GameDB.Skills nowSkill;
        // True when the skill has a next tier with a table row whose Req_Level is at or below the
        // current level. A missing row or a NextID of 0 gives false.
        if (AbstractSingleton<GameDB>.Instance.GetData(skillID, out nowSkill))
        {
            if (nowSkill.NextID != 0)
            {
                GameDB.Skills nextSkill;
                if(AbstractSingleton<GameDB>.Instance.GetData(nowSkill.NextID, out nextSkill))
                {
                    if (nextSkill.Req_Level <= this.level)
                        return true;
                }
            }
        }

        return false;
    }

    public ushort GetNextSkillID(ushort skillID)
    {
        // Returns 0 for the last tier of a chain or an unknown ID; the NextID is truncated to
        // ushort.
        ushort result = 0;

        GameDB.Skills nextSkill;
        if (AbstractSingleton<GameDB>.Instance.GetData(skillID, out nextSkill))
        {
            if (nextSkill.NextID != 0)
            {
                result = (ushort)(nextSkill.NextID);
            }
        }
        
        return result;
    }

    public bool CheckNotLearnSkill()
    {
        if(this.skillIDs != null)
        {
            // True as soon as any owned skill has a next tier the current level allows.
            foreach(ushort skillID in this.skillIDs)
            {
                if (CheckNextSkillNotLearn(skillID))
                    return true;
            }
        }

        return false;
    }

    public bool CheckNewLearnSkill()
    {
        if (learningList != null)
        {
            // Filled at login time, per the field's own comment; an empty or null list both count
            // as nothing newly learned.
            return learningList.Count > 0;
        }

        return false;
    }

    public List<ushort> GetNewLearnSkillIDs()
    {
        List<ushort> skillIDs = new List<ushort>();

        if (learningList != null)
        {
            foreach (GameDB.Skills skillData in learningList)
            {
                // The table's ID is truncated to ushort.
                skillIDs.Add((ushort)skillData.ID);
            }
        }

        return skillIDs;
    }

    // 현재 스킬중에 학습 가능한 스킬을 카운트함
    public int GetNotLearnSkillNum()
    {
        int result = 0;

        foreach(ushort skillID in this.skillIDs)
        {
            if (CheckNextSkillNotLearn(skillID))
            {
                ++result;
            }
        }

        return result;
    }

    public int GetNotLearnSkillNum(ushort skillID)
    {
        int result = 0;

        // Counts how many tiers up the chain the current level unlocks. For example, with chain
        // 101, 102 (Req_Level 5), 103 (Req_Level 10) at level 7, starting from 101 counts 1;
        // starting from 102 counts 0.
        for (ushort i = skillID; CheckNextSkillNotLearn(i); i = GetNextSkillID(i))
        {
            ++result;
        }

        return result;
    }

    public void SortSkills()
    {
        if(this.skillIDs != null)
        {
            // Sorts in place, so any array previously returned by GetSkillList with all true, or
            // for a monster class, is reordered as well.
            System.Array.Sort<ushort>(this.skillIDs, GameDB.Skills.SortByAcquisitionLevel);
        }
    }
    
    public int GetSkillIDFromSlotIndex(int slotIdx, bool isActive)
    {
        if(isActive == true)
        {
            if (usingSkillIdxs != null && usingSkillIdxs.Length > slotIdx)
            {
                // The stored value is 1-based, so 3 selects activeSkillIDs[2], and 0 gives -1, an
                // empty slot.
                int index = usingSkillIdxs[slotIdx] - 1;
                if (index >= 0 && activeSkillIDs.Length > index)
                {
                    GameDB.Skills skillData;
                    if (AbstractSingleton<GameDB>.Instance.GetData(activeSkillIDs[index], out skillData))
                    {
                        // A skill the current level does not yet meet is reported as none rather
                        // than as its ID.
                        if (skillData.Req_Level <= this.level)
                        {
                            return this.activeSkillIDs[index];
                        }
                        return Const.NONE_SKILL_SEND_SERVER;
                    }
                }
                return Const.NONE_SKILL_SEND_SERVER;
            }
        }
        else
        {   
            if (usingSkillIdxs.Length > slotIdx)
            {
                int index = usingSkillIdxs[slotIdx] - 1;
                if (index >= 0 && passiveSkillIDs.Length > index)
                {
                    GameDB.Skills skillData;
                    if (AbstractSingleton<GameDB>.Instance.GetData(passiveSkillIDs[index], out skillData))
                    {
                        if (skillData.Req_Level <= this.level)
                        {
                            return this.passiveSkillIDs[index];
                        }
                        return Const.NONE_SKILL_SEND_SERVER;
                    }
                }
                return Const.NONE_SKILL_SEND_SERVER;
            }    
        }

        return Const.NONE_SKILL_SEND_SERVER;
    }

    public int GetSkillIndexFromSkillID(int skillID, bool isActive)
    {
        if (isActive == true)
        {
            // Returns the 0-based position in the chosen list, not the 1-based value that
            // usingSkillIdxs stores; when the ID is absent the result is
            // Const.NONE_SKILL_SEND_SERVER.
            for (int i = 0; i < activeSkillIDs.Length; ++i)
            {
                if (activeSkillIDs[i] == skillID)
                {
                    return i;
                }
            }
        }
        else
        {
            for (int i = 0; i < passiveSkillIDs.Length; ++i)
            {
                if (passiveSkillIDs[i] == skillID)
                {
                    return i;
                }
            }
        }

        return Const.NONE_SKILL_SEND_SERVER;
    }

    public int GetSkillSlotIndexFromSkillID(int skillID, bool isActive)
    {
        if(isActive == true)
        {
            // Returns the equip slot whose 1-based index points at skillID in activeSkillIDs.
            // Passive lookups always return Const.NONE_SKILL_SEND_SERVER.
            for (int i = 0; i < usingSkillIdxs.Length; ++i)
            {
                int index = usingSkillIdxs[i] -1;
                if (index >= 0 && activeSkillIDs.Length > index)
                {
                    if (activeSkillIDs[index] == skillID)
		            {
			            return i;
		            }
                }
            }
        }

        return Const.NONE_SKILL_SEND_SERVER;
    }
    #endregion

    #region Names the screens and commands use
    /// <summary>Skill slots a player equips (the in-game skill buttons).</summary>
    public const int AVAILABLE_SKILL_SLOT_NUM = 5;
    /// <summary>A slot that holds no skill.</summary>
    public const int INVALID_SKILL_ID = 0;
    /// <summary>
    /// This is the same marker that the skill slot and index lookups above return when nothing is
    /// found.
    /// </summary>
    public const int INVALID_EQUIPED_SKILL_INDEX = Const.NONE_SKILL_SEND_SERVER;
    public const byte SLOT_CHANGE_MODE_SWITCH = 1;
    public const byte SLOT_CHANGE_MODE_UNEQUIP = 2;

    /// <summary>
    /// A partner's status (status).
    /// </summary>
    public enum STATUS
    {
        /// <summary>
        /// Maps the partner status names onto the CONSTANTS values stored in status.
        /// </summary>
        FREE = CONSTANTS.PARTNER_STATUS_FREE,
        CONTRACT = CONSTANTS.PARTNER_STATUS_BATTLE_JOIN,
        GOING = CONSTANTS.PARTNER_STATUS_GOING,
        SKILL_TRANS = CONSTANTS.PARTNER_STATUS_SKILL_TRANS,
    }

    /// <summary>
    /// The lab doctor a job goes to, by station (GetDoctorID).
    /// </summary>
    public enum DOCTOR_TYPE
    {
        /// <summary>
        /// The names differ from the DoctorPosition members they hold: UPGRADE is PROMOTION,
        /// ENHANCE is SMELT, PROMOTION is EXALT and EXCHANGE is GACHA. Cast to int before passing
        /// one to GetDoctorID.
        /// </summary>
        UPGRADE = DoctorPosition.PROMOTION,
        ENHANCE = DoctorPosition.SMELT,
        PROMOTION = DoctorPosition.EXALT,
        EXCHANGE = DoctorPosition.GACHA,
    }

    /// <summary>
    /// Read-only alias for level.
    /// </summary>
    public int currLevel { get { return level; } }

    /// <summary>
    /// The experience the current level needs.
    /// </summary>
    public int getMaxExp() { return AbstractSingleton<GameDB>.Instance.GetExp(level); }

    /// <summary>
    /// The experience gained in the current level.
    /// </summary>
    public int getCurrentLevelExp() { return exp; }
    #endregion

    // The player's state in a room's battle (CONSTANTS.PLAYER_WAIT, PLAYER_DIE, ...).
    public byte byState;

    // The partner gacha's counts; a gacha reply counts toward gachaData once it is loaded.
    public PlayerPartnerGacha playerPartnerGacha = new PlayerPartnerGacha();
}
