/*
 * Keeps the local player's cached doctor, item, potion, partner and skill data in step with
 * results from the server, then refreshes whichever screens currently exist. Doctor data is held
 * in three parallel arrays (ids, exps, cooltimes) that share an index. Removing, replacing and
 * skill-transferring partners rebuild the partner array and hand it to SetPlayerPartners, which
 * adjusts battle slots and then calls RefreshPlayerPartner. Item changes go through
 * SetPlayerItems. Each UI refresh is guarded by a presence check, so it does nothing when that
 * screen has no instance.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public partial class Network : ZTCPPacket
{
	/// <summary>
	/// Finds the doctor's position in doctor_ids and writes the cooltime at that same position in
	/// doctor_cooltimes. A matching id counts as success even when the cooltime array is too short
	/// to take the write.
	/// </summary>
	public void UpdatePlayerDoctorRetentionCoolTime(int doctorID, long cooltime)
	{
		bool isSuccess = false;
		if (player.doctor_ids != null)
		{
			if (player.doctor_cooltimes != null)
			{
				for (int i = 0; i < player.doctor_ids.Length; i++)
				{
					if (player.doctor_ids[i] == doctorID)
					{
						if (player.doctor_cooltimes.Length > i)
							player.doctor_cooltimes[i] = cooltime;
						isSuccess = true;
						break;
					}
				}
			}
		}

        if (isSuccess)
            Logger.Instance.DE_LOG("Network.UpdatePlayerDoctorRetentionCoolTime(" + doctorID + "," + cooltime);
        else
            Logger.Instance.LOG_ERROR("Network.UpdatePlayerDoctorRetentionCoolTime() is Failed. doctorID : " + doctorID);
	}

	/// <summary>
	/// Replaces the fusion fields and all three doctor arrays with the references passed in. It
	/// then hands a CFusionData built from the player to PlasmaFusion, when that instance exists.
	/// The flag is true only while player.status equals PlayerLocation.FUSION.
	/// </summary>
	public void SetPlayerFusionData(int fusionID, int fusionEXP, int[] doctorIDs, int[] doctorEXPs, long[] doctor_cooltimes)
	{
		player.fusion_id = fusionID;
		player.fusion_exp = fusionEXP;

		player.doctor_ids = doctorIDs;
		player.doctor_exps = doctorEXPs;
		player.doctor_cooltimes = doctor_cooltimes;
		Logger.Instance.DE_LOG("Network.SetPlayerFusionData(" + fusionID + "," + fusionEXP + ")");

		PlasmaFusion plasmaFusion = PlasmaFusion.GetGlobalInstance();

		if (plasmaFusion != null)
			plasmaFusion.SetFusionInfo(new CFusionData(player), player.status == (byte)PlayerLocation.FUSION);
	}

    public void AddPlayerDoctor(int doctorID, long doctor_cooltime)
    {
        // Zero is rejected as a doctor id, and nothing is added.
        if (0 == doctorID)
        {
            Logger.Instance.LOG_ERROR(" ERROR : Invalid doctorID.");
            return;
        }

        // For the first doctor, all three parallel arrays are created together, so they start at
        // equal length with exp 0.
        if (player.doctor_ids == null)
        {
            player.doctor_ids = new int[1] { doctorID };
            player.doctor_exps = new int[1] { 0 };

            player.doctor_cooltimes = new long[1] { doctor_cooltime };
        }
        else
        {
            // Grows the ids by one and realigns the exps and cooltimes to the new length, padding
            // with zeros where they were shorter. Example: ids [a,b] with exps [e] gives exps
            // [e,0,0].
            int arrayLength = player.doctor_ids.Length + 1;
            int[] newDoctor_ids = new int[arrayLength];
            int[] newDoctor_exps = new int[arrayLength];
            long[] newDoctor_cooltimes = new long[arrayLength];
            for (int i = 0; i < player.doctor_ids.Length; i++)
            {
                newDoctor_ids[i] = player.doctor_ids[i];
                if (player.doctor_exps.Length > i)
                    newDoctor_exps[i] = player.doctor_exps[i];
                else
                    newDoctor_exps[i] = 0;

                if (player.doctor_cooltimes.Length > i)
                    newDoctor_cooltimes[i] = player.doctor_cooltimes[i];
                else
                    newDoctor_cooltimes[i] = 0L;
            }

            newDoctor_ids[arrayLength - 1] = doctorID;
            newDoctor_exps[arrayLength - 1] = 0;
            newDoctor_cooltimes[arrayLength - 1] = doctor_cooltime;

            player.doctor_ids = newDoctor_ids;
            player.doctor_exps = newDoctor_exps;
            player.doctor_cooltimes = newDoctor_cooltimes;
        }
    }

    /// <summary>
    /// Extends items by maxSlot minus invensize and puts newSlot at the first new index. Example:
    /// 20 items, invensize 20, maxSlot 24 gives a length-24 array with newSlot at index 20 and
    /// indexes 21 to 23 null.
    /// </summary>
    public void AddPlayerItemSlot(byte maxSlot, CommonItem newSlot, bool refresh = true)
    {
        int diff = maxSlot - player.invensize;
        CommonItem[] items = player.items;
        player.items = new CommonItem[items.Length + diff];
        for (int i = 0; i < items.Length; i++)
            player.items[i] = items[i];
        player.items[items.Length] = newSlot;
        Logger.Instance.DE_LOG("Network.AddPlayerItemSlot(" + newSlot.slot + "," + maxSlot + ","+ diff + ")");

        // invensize must be updated after the resize, because the next call computes its growth
        // from it.
        player.invensize = maxSlot;
        if (refresh)
            SetPlayerItems(player.items);
    }

    /// <summary>
    /// Merges each item into the player's data. The screens are refreshed only when more than one
    /// item arrives, so a single-item update refreshes nothing.
    /// </summary>
    public void UpdatePlayerItems(CommonItem[] items)
    {
        if (items != null)
        {
            foreach (CommonItem item in items)
                player.SetItemData(item);

            if (items.Length > 1)
                SetPlayerItems(player.items);
        }
    }

    /// <summary>
    /// Stores the array reference, recomputes the potions in use, then refreshes the lobby button
    /// and the inventory. The upgrade panel is refreshed only while it is shown.
    /// </summary>
    public void SetPlayerItems(CommonItem[] items)
    {
        player.items = items;
        player.RefreshUsingPotions();

        LobbyUIControl control = LobbyUIControl.GetInstanceNonCreate<LobbyUIControl>();
        if (control)
            control.RefreshChangableButton();
        InventoryUIControl iNevUIControl = InventoryUIControl.GetGlobalInstance();
        if (iNevUIControl)
            iNevUIControl.RefreshInventory(true);

        PlasmaItemUpgradeUIContorl plasmaItemUpgradeUIContorl = PlasmaItemUpgradeUIContorl.GetGlobalInstance();
        if (null != plasmaItemUpgradeUIContorl && true == plasmaItemUpgradeUIContorl.IsShown())
            plasmaItemUpgradeUIContorl.RefreshBaseInfoState();
    }

    /// <summary>
    /// Resizes both parallel potion arrays to maxSlot, keeping the old entries and filling new ones
    /// with Empty and inventory slot 0. Example: old length 2, maxSlot 4 leaves indexes 2 and 3
    /// empty. The copy loop needs maxSlot to be at least the old length.
    /// </summary>
    public void SetPlayerPotionSlot(byte maxSlot)
    {
        player.potionMaxSlot = maxSlot;
        byte[] temp = player.potion_slot, tempInven = player.potion_invenslot;
        player.potion_slot = new byte[maxSlot]; player.potion_invenslot = new byte[maxSlot];
        for (int i = 0; i < temp.Length; ++i)	{  player.potion_slot[i] = temp[i];	 player.potion_invenslot[i] = tempInven[i];	 }
        for (int i = temp.Length; i < maxSlot; ++i) { player.potion_slot[i] = (byte)BattleAgentPotion.Empty; player.potion_invenslot[i] = 0; }
        player.RefreshUsingPotions();
    }

    /// <summary>
    /// Finds the partner by uuiddb and sets its active or passive skill by skilltype. The partner
    /// UI is refreshed only when a match is found.
    /// </summary>
    public void SetPlayerPartnerSkill(long uuid, byte skilltype, ushort new_skillid)
    {
        bool isSuccess = false;
        foreach (Player p in player.partners)
        {
            if (p.uuiddb == uuid)
            {
                if (skilltype == CONSTANTS.PARTNER_SKILL_ACTIVE)
                {
                    p.partner_active_skill = new_skillid;
                }
                else if (skilltype == CONSTANTS.PARTNER_SKILL_PASSIVE)
                {
                    p.partner_passive_skill = new_skillid;
                }
                else
                {
                    Logger.Instance.LOG_ERROR("SetPlayerPartnerSkill Error : Invalid Skilltype - " + skilltype);
                }

                // Rebuilds skillIDs from the non-zero skills, active first. Example: active 0 and
                // passive 305 give [305]. This also runs after an invalid skilltype.
                List<ushort> skillList = new List<ushort>();
                if (p.partner_active_skill != 0)
                    skillList.Add(p.partner_active_skill);
                if (p.partner_passive_skill != 0)
                    skillList.Add(p.partner_passive_skill);
                p.skillIDs = skillList.ToArray();

                isSuccess = true;
                break;
            }
        }

        if(isSuccess)
            RefreshPlayerPartner();
    }

    /// <summary>
    /// The source partner takes both skills, zero or not, plus the completion time. The destination
    /// partner is dropped from the list, and all other partners keep their order.
    /// </summary>
    public void SetPlayerPartnerAfterSkillTrans(long uuid_sor, long uuid_des, ushort skill_active, ushort skill_passive, long transtime)
    {
        List<Player> newList = new List<Player>();
        foreach (Player p in player.partners)
        {
            if (p.uuiddb == uuid_sor)
            {
                p.skillIDs = new ushort[2] { skill_active, skill_passive };
                p.skillTransCompleteTime = transtime;
                // A positive completion time marks the skill transfer as in progress; otherwise
                // the partner is set to deselected.
                if (transtime > 0L)
                    p.status = SERVERCONSTANTS.PARTNER_STATUS_UPGRADING_SKILL;
                else
                    p.status = SERVERCONSTANTS.PARTNER_STATUS_DESELECTED;

                newList.Add(p);
            }
            else if (p.uuiddb == uuid_des)
            {
                // No action.
            }
            else
            {
                newList.Add(p);
            }
        }

        SetPlayerPartners(newList.ToArray());
    }

    /// <summary>
    /// Filters out every partner with this uuid. An unknown uuid leaves the list unchanged, but it
    /// is still reassigned and refreshed.
    /// </summary>
    public void RemovePlayerPartner(long uuid)
    {
        if (player.partners == null || player.partners.Length == 0)
        {
            Logger.Instance.LOG_ERROR("Network.RemovePlayerPartner(" + uuid + ") remove failed.");
            return;
        }

        List<Player> newList = new List<Player>();
        foreach(Player p in player.partners)
        {
            if (p.uuiddb != uuid)
                newList.Add(p);
        }

        SetPlayerPartners(newList.ToArray());
    }

    /// <summary>
    /// A partner whose uuiddb equals newPartner's is replaced in place, and partners matching
    /// deletedUUID are dropped. With the default 0, any partner whose uuiddb is 0 is dropped. A
    /// newPartner with no match is not added.
    /// </summary>
    public void ReplacePlayerPartner(Player newPartner, long deletedUUID = 0)
    {
        if (player.partners == null || player.partners.Length == 0)
        {
            Logger.Instance.LOG_ERROR("Network.ReplacePlayerPartner() remove failed.");
            return;
        }

        List<Player> newList = new List<Player>();
        foreach (Player p in player.partners)
        {
            if (p.uuiddb == newPartner.uuiddb)
                newList.Add(newPartner);
            else if (p.uuiddb != deletedUUID)
                newList.Add(p);
        }

        SetPlayerPartners(newList.ToArray());
    }

    public void SetPlayerPartnerSlot(byte maxSlot, int partnerSlotLevel = -1)
    {
        player.partnerMaxslot = maxSlot;
        // -1 keeps the current level. Any other value is cast to byte, so values outside 0 to 255
        // wrap.
        player.partnerSlotLevel = (byte)(-1 == partnerSlotLevel ? player.partnerSlotLevel : partnerSlotLevel);

        RefreshPlayerPartner();
    }

    /// <summary>
    /// This is the common entry point for replacing the whole partner array, so battle slots are
    /// adjusted before the UI is refreshed.
    /// </summary>
    public void SetPlayerPartners(Player[] list) {
        player.partners = list;

        bool bChanged = player.AdjustPartnerBattleSlot();

        RefreshPlayerPartner();
    }

    /// <summary>
    /// Stores the new PEB, then replaces only the first occurrence of request_skillid in each of
    /// the three skill arrays.
    /// </summary>
    public void SetSkillUpdate(ushort request_skillid, ushort result_skillid, int peb)
    {
        player.PEB = peb;

        // The active and passive arrays are updated only when skillIDs is not null.
        if (player.skillIDs != null)
        {
            for (int i = 0; i < player.skillIDs.Length; i++)
                if (player.skillIDs[i] == request_skillid)
                {
                    player.skillIDs[i] = result_skillid;
                    break;
                }

            for (int i = 0; i < player.activeSkillIDs.Length; i++)
                if (player.activeSkillIDs[i] == request_skillid)
                {
                    player.activeSkillIDs[i] = result_skillid;
                    break;
                }

            for (int i = 0; i < player.passiveSkillIDs.Length; i++)
                if (player.passiveSkillIDs[i] == request_skillid)
                {
                    player.passiveSkillIDs[i] = result_skillid;
                    break;
                }
        }

        CommonUITopBar topBar = CommonUITopBar.GetGlobalInstance();
        if (null != topBar)
            topBar.RefreshTopBarUI();

        AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_GOLD);
        InventoryUIControl iNevUIControl = InventoryUIControl.GetGlobalInstance();
        if (iNevUIControl)
            iNevUIControl.RefreshSkillData(request_skillid, result_skillid);

        // Reports the completed skill update with the resulting skill id, after the UI and sound
        // updates.
        CallbackServerResponse(PROTOCOL.PT_SKILL_UPDATE, (int)result_skillid);
    }

    /// <summary>
    /// Appends the partner by copying into a one-longer array. Unlike SetPlayerPartners, battle
    /// slots are not adjusted here.
    /// </summary>
    public void AddPlayerPartner(Player partner, bool refresh = true) {
        if (player.partners == null) {
            player.partners = new Player[1] { partner };
        }
        else {
            Player[] temp = new Player[player.partners.Length + 1];
            for (int i = 0; i < player.partners.Length; ++i) { temp[i] = player.partners[i]; }
            temp[player.partners.Length ] = partner;
            player.partners = temp;
        }

        if (refresh)
            RefreshPlayerPartner();
    }

    public void RefreshPlayerPartner()
    {
        // GetInstanceNonCreate is used, so a missing lobby is not created just for this refresh.
        LobbyUIControl lobbyControl = LobbyUIControl.GetInstanceNonCreate<LobbyUIControl>();

        if (lobbyControl)
            lobbyControl.RefreshPartnerSetting();

        PartnerUIControl control = PartnerUIControl.GetGlobalInstance();
        if (control)
            control.ReloadDataAndShowPartnerUI();
    }

    /// <summary>
    /// Updates level and exp in place with no UI refresh. An unknown uuid or a null partner list
    /// leaves everything unchanged.
    /// </summary>
    public void SetPartnerLevel(long partnerUUID, int level, int exp)
    {
        if (player.partners != null)
        {
            foreach (Player p in player.partners)
            {
                if (p.uuiddb == partnerUUID)
                {
                    p.level = level;
                    p.exp = exp;
                    break;
                }
            }
        }
    }
}
