/*
 * Drives the player character on top of CharacterLogic. It tracks partner characters and freed
 * pets, turns potion items into extra skill actions, and switches between manual, semi-automatic
 * and automatic AI state machines built from AIStateGroup and transition objects. State is shared
 * over the network by relaying an integer code from NetworkIntData with a string payload: the
 * local copy sends HP, death, help requests and messages, and remote copies apply them in
 * SetIntStrData. Partners registered through AddPartner feed the potion reward rates, the revive
 * potion count and the formation positions. Timers drive the camera-side work: a raycast every
 * three seconds makes walls between the camera and the player transparent, and LateUpdate draws
 * direction arrows for the targets found by CheckTargetsDirection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class PlayerLogic : CharacterLogic
{
    /// <summary>
    /// Codes carried as the int field of relay packets sent by SetHP, AfterDeath, ShoutHelpMe and
    /// OnApplicationPause, and dispatched in SetIntStrData. The values are implicitly 0 to 3, so
    /// reordering the members changes what the receiving side decodes.
    /// </summary>
    public enum NetworkIntData
    {
        DEATH,
        HP,
        HELP_ME,
        MESSAGE
    }

    #region Private Variables

    private const float CONFIRM_TIMEOUT = 10f;
    private const float ZOOM_END_TIME = 1f;
    private const float ZOOM_ON_TIME = 1f;
    private const float VIBRATION_RATIO_CHECK_TIME = 0.3f;
    private const float MechaRockingDurationRate = 0.5f;
    private const float VIBRATE_TERM = 10f;
    private const int MAX_USE_POTIONS = 36;

    /// <summary>
    /// Holds the AI group that was active before an automatic or semi-automatic group replaced it.
    /// SetSemiAutoAI and SetAutoAttack put it back and then set it to null.
    /// </summary>
    private AIStateGroup manualAI;
    /// <summary>
    /// Built once by CreateAutoAI and reused on every later switch to auto attack.
    /// </summary>
    private AIStateGroup autoAI;
    /// <summary>
    /// Semi-automatic groups cached by SetSemiAutoAI, one for non-attack button presses (runAI) and
    /// one for player attack actions (attackAutoAI), so each is built only the first time it is
    /// needed.
    /// </summary>
    private AIStateGroup runAI;
    private AIStateGroup attackAutoAI;
    /// <summary>
    /// True while a semi-automatic group from SetSemiAutoAI is running in place of manualAI.
    /// </summary>
    private bool autoAIHasBeenApplied = false;
    //States for AI
    private AIStateTransitionTime skillCoolTimeStateTransition;
    /// <summary>
    /// These transitions are kept so that AfterRefreshParameter can push a new parameter.AS value
    /// into them after their AI graphs are built. Each one stays null until its graph exists.
    /// </summary>
    private AIStateTransitionDistance outOfRangeStateTransition;
    private AIStateTransitionDistance outOfRangeStateTransitionDontLookTarget;
    /// <summary>
    /// Last value passed to SetAutoAttack; a repeated call with the same value returns early.
    /// </summary>
    private bool isAutoAttack = false;
    /// <summary>
    /// Time of the last once-per-second enemy search in Update.
    /// </summary>
    private float lastAlarmUpdated;
    private float zoomStartTime;
    private float zoomEndTime;
    private int usedPotionCount;
    private bool isZooming;
    private bool isVibrating;
    /// <summary>
    /// Time of the last vibration in BeAttacked, used to keep vibrations at least
    /// vibrationTimeInMilliSec apart.
    /// </summary>
    private float lastVibrateTime;
    /// <summary>
    /// Set by CheckTargetsDirection. Zero means no scan is pending, and UpdateTargetsDirection then
    /// does nothing.
    /// </summary>
    private float lastUpdateMobArrowTime;
    /// <summary>
    /// The wall currently made transparent by SetBlockedObject, or null.
    /// </summary>
    private GameObject blockedTargetObject = null;

    #endregion

    /// <summary>
    /// Freed NPCs added by SetNpcFree. OutFromServer kills them, and the show and placement helpers
    /// handle them together with partners.
    /// </summary>
    public List<GameObject> petlist = new List<GameObject>();
    /// <summary>
    /// Partners grouped by the layer from GetPartnerLayer. The dictionary is created on the first
    /// AddPartner, and a layer key is removed when its list becomes empty.
    /// </summary>
    private Dictionary<int, List<PartnerLogic>> partnerLists;

    /// <summary>
    /// Instance copies of the reward rates. RecalcSomeEffect resets them to the CONSTANTS values
    /// and raises them by partner skills, and GetCurrencyRatio hands them out.
    /// </summary>
    private float POTION_AVAILABLE_SKILL_RATE = CONSTANTS.POTION_AVAILABLE_SKILL_RATE;
    private float POTION_AVAILABLE_BUFF_RATE = CONSTANTS.POTION_AVAILABLE_BUFF_RATE;
    private Color damageTintColor = new Color(1f, 0f, 0f, 1f);
    /// <summary>
    /// Button action that started the current semi-automatic AI; AfterAttackBody compares it with
    /// the last clicked button.
    /// </summary>
    private ActionIndex currentSkillIndex = AbstractLogic.NO_ACTION;
    /// <summary>
    /// Arrow entries per target type, kept between scans so entries and their UI widget indices are
    /// reused rather than rebuilt.
    /// </summary>
    private Dictionary<ComponentType, List<MobArrowData>> mobArrowTargets = new Dictionary<ComponentType, List<MobArrowData>>();
    private bool[] usedPotionSlots = new bool[2];

    /// <summary>
    /// Found by name on first use in ChangeFPSCamera or CheckBlockedStaticObjects, then cached.
    /// </summary>
    private GameObject mainCamera = null;
    /// <summary>
    /// Child transform used as the view point while the player is locked; Update rotates it around
    /// the vertical axis.
    /// </summary>
    private Transform cameraTarget = null;
    /// <summary>
    /// Jail found for this player in SetNetworkState; that jail was told to block this object.
    /// </summary>
    private JailLogic blockedJailLogic = null;

    /// <summary>
    /// Network IDs of registered partners, used as a set by IsMyPartner; the stored bool is always
    /// true.
    /// </summary>
    private Dictionary<NUID, bool> partnerNID;

    /// <summary>
    /// Hit sounds picked at random in BeAttacked; IsMale chooses which of the two arrays is used.
    /// </summary>
    private static string[] MAN_DAMAGE_SFXS = new string[] { CONSTANTS.SOUND_PC_HIT1, CONSTANTS.SOUND_PC_HIT2, CONSTANTS.SOUND_PC_HIT3, CONSTANTS.SOUND_PC_HIT4 };
    private static string[] WOMAN_DAMAGE_SFXS = new string[] { CONSTANTS.SOUND_PC_FEMALE_HIT3, CONSTANTS.SOUND_PC_FEMALE_HIT4 };

    /// <summary>
    /// Returns the dictionary field itself, which is null before the first AddPartner.
    /// </summary>
    public Dictionary<int, List<PartnerLogic>> GetPartnerList()
    {
        return this.partnerLists;
    }
    
    /// <summary>
    /// priceType 3 maps to the skill rate, 2 to the buff rate, and any other value to 0. Both rates
    /// already include partner bonuses from RecalcSomeEffect.
    /// </summary>
    public float GetCurrencyRatio(int priceType)
    {
        if (priceType == 3) return POTION_AVAILABLE_SKILL_RATE;
        else if (priceType == 2) return POTION_AVAILABLE_BUFF_RATE;
        else return 0;
    }

    protected override void Awake()
    {
        base.Awake();

        gameObject.layer = (int)Definitions.LAYER.PLAYER;
        // Starts the wall check loop, which reschedules itself through Invoke every three seconds
        // while a stage exists.
        CheckBlockedStaticObjects();
        
        // Coroutine preparation and the audio source are set up only inside a stage; without a
        // stage object these steps are skipped.
        if(stageObject != null)
        {
            PrepareCoroutine();
            actionObject.PrepareCoroutine();
            inGameUIControl.PrepareCoroutine();
            // Ensures the object has an AudioSource for effect sounds; the returned source is not
            // kept.
            AudioSource effectSound = Sound.CreateAudioSourceIfNotExists(gameObject);
        }
    }

    /// <summary>
    /// With forUI false this also builds the potion actions, adds the faint skill and loads the
    /// model. With forUI true only the base data is set.
    /// </summary>
    public override void SetPlayerData(Player d, bool forUI = false, bool use3DResource = true, bool forCreation = false)
    {
        base.SetPlayerData(d, forUI, use3DResource, forCreation);
        if (forUI == false)
        {
            RefreshPotion();
            AddOtherSkills();

            // Loads the model under the name "Hunter"; the returned object is not used further
            // here.
            GameObject me = LoadCharacterModel("Hunter", true, true);
            HideLastSpeechBubble();
        }
    }
    
    /// <summary>
    /// For the local character only, adds party-wide skill effects on top of the base parameters.
    /// These are every PARTNER_SKILL skill of each partner and the first skill of each buff item
    /// chosen for the stage.
    /// </summary>
    protected override void RefreshParameterBody()
    {
        base.RefreshParameterBody();

        if (networkObject.IsMyCharacter() == true)
        {
            // 스킬 적용
            List<Player> partners = null;
            // Inside a stage the partner list comes from the stage. Outside one, it is built from
            // the contracted partners in my own player info, and it stays null when that info has
            // no partners.
            if (stageObject != null)
            {
                partners = stageObject.GetPartners();
            }
            else
            {
                Player me = Network.Instance.GetMyInfo();
                if (me.partners != null)
                {
                    partners = new List<Player>();
                    foreach(Player p in me.partners)
                    {
                        // Only partners whose status is CONTRACT are counted.
                        if(p.status == (short)Player.STATUS.CONTRACT)
                        {
                            partners.Add(p);
                        }
                    }
                }
            }

            if(partners != null)
            {
                if (partners.Count > 0)
                {
                    foreach (Player d in partners)
                    {
                        if (d.skillIDs != null)
                        {
                            foreach (ushort skillID in d.skillIDs)
                            {
                                GameDB.Skills gds;
                                if (AbstractSingleton<GameDB>.Instance.GetData(skillID, out gds))
                                {
                                    // Skills with any other second type are skipped, so only
                                    // PARTNER_SKILL entries change the player's parameters.
                                    if (gds.Type2 == (int)GameDB.Skills.TYPE_2.PARTNER_SKILL)
                                    {
                                        parameter.SetSkillData(ref gds, GameDB.Skills.FlagTarget.WHOLE_PARTY);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Buff items come from the stage start result. An item whose I_Skill1ID is 0, or whose
            // skill is missing from GameDB, adds nothing.
            if(stageObject != null)
            {
                if (stageObject.GetStageStartResult() != null)
                {
                    if (stageObject.GetStageStartResult().usingBuffItems != null)
                    {
                        if (stageObject.GetStageStartResult().usingBuffItems.Count > 0)
                        {
                            for (int i = 0; i < stageObject.GetStageStartResult().usingBuffItems.Count; ++i)
                            {
                                int itemID = stageObject.GetStageStartResult().usingBuffItems[i];

                                GameDB.Items gdi;
                                if (AbstractSingleton<GameDB>.Instance.GetData(itemID, out gdi, false))
                                {
                                    if (gdi.I_Skill1ID != 0)
                                    {
                                        GameDB.Skills gds;
                                        if (AbstractSingleton<GameDB>.Instance.GetData(gdi.I_Skill1ID, out gds))
                                        {
                                            AbstractSingleton<Logger>.Instance.DE_LOG("apply buff item's skill id=" + gdi.I_Skill1ID);
                                            parameter.SetSkillData(ref gds, GameDB.Skills.FlagTarget.WHOLE_PARTY);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates both lookups on first use, files the partner under its layer, marks its network ID
    /// and recomputes the reward rates.
    /// </summary>
    public void AddPartner(PartnerLogic logic)
    {
        if(partnerLists == null)
        {
            partnerLists = new Dictionary<int, List<PartnerLogic>>();
        }

        if(partnerNID == null)
        {
            partnerNID = new Dictionary<NUID, bool>();
        }

        GameDB.PC_Status cd;
        // The GameDB lookup result is not checked; cd is only read for the layer and the log line.
        bool check = AbstractSingleton<GameDB>.Instance.GetData(logic.GetPlayerData().byClass, out cd, false);

        int layer = GetPartnerLayer(logic, ref cd);

        List<PartnerLogic> list;
        if(!partnerLists.TryGetValue(layer, out list))
        {
            list = new List<PartnerLogic>();
            list.Add(logic);
            partnerLists[layer] = list;
        }
        else
        {
            list.Add(logic);
        }

        // Keyed by the partner's NetworkObject ID; IsMyPartner reads this set.
        partnerNID[logic.GetComponent<NetworkObject>().networkID] = true;

        if (Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("AddPartner called, for " + logic.name + ", layer=" + layer + " dictionary size:" + partnerLists.Count + " partner size:" + list.Count + " class=" + logic.GetPlayerData().byClass + " type=" + cd.Class);
        }

        // The rates are rebuilt from scratch over all current partners, so the order of adds and
        // removes does not affect the result.
        RecalcSomeEffect();
    }

    /// <summary>
    /// Mirrors AddPartner: it takes the partner out of its layer list, drops the layer key when the
    /// list empties, forgets its network ID and recomputes the rates. A missing dictionary, layer
    /// or list entry is logged as an error.
    /// </summary>
    public void RemovePartner(PartnerLogic logic)
    {
        if (partnerLists == null)
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("RemovePartner called but no partner list!!!");
            return;
        }

        GameDB.PC_Status cd;
        bool check = AbstractSingleton<GameDB>.Instance.GetData(logic.GetPlayerData().byClass, out cd, false);

        int layer = GetPartnerLayer(logic, ref cd);

        List<PartnerLogic> list;

        if (partnerLists.TryGetValue(layer, out list))
        {
            if (list.Remove(logic))
            {
                if(list.Count == 0)
                {
                    partnerLists.Remove(layer);
                }

                if (Logger.ENABLE_LOG)
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("RemovePartner called, for " + logic.name + " dictionary size:" + partnerLists.Count + " partner size:" + list.Count + " type=" + cd.Class);
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("RemovePartner called, but no partner!!");
            }
        }
        else
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("RemovePartner called, but no partner at layer " + layer + ". dictionary size:" + partnerLists.Count);
        }

        // The network ID is removed even when the list lookup above did not find the partner.
        partnerNID.Remove(logic.GetComponent<NetworkObject>().networkID);

        RecalcSomeEffect();
    }

    /// <summary>
    /// Starts both rates from their CONSTANTS values, then adds each partner's ratio when its skill
    /// flags contain either matching bit. For example, a base buff rate of 1.0 with two flagged
    /// partners whose buff ratios are 0.1 and 0.2 gives 1.3. This is called after every partner
    /// change and reads partnerLists without a null check.
    /// </summary>
    private void RecalcSomeEffect()
    {
        POTION_AVAILABLE_SKILL_RATE = CONSTANTS.POTION_AVAILABLE_SKILL_RATE;
        POTION_AVAILABLE_BUFF_RATE = CONSTANTS.POTION_AVAILABLE_BUFF_RATE;

        foreach (KeyValuePair <int, List<PartnerLogic> > kv in partnerLists)
        {
            foreach (PartnerLogic tmp in kv.Value)
            {
                // Either buff-related flag is enough, and a partner with both flags still adds its
                // ratio only once.
                if ((tmp.GetSkillEffectFlags() & (
                    (int)GameDB.Skills.EffectFlag.INCREASE_BUFF_REWARD_DELAY|
                    (int)GameDB.Skills.EffectFlag.DECREASE_BUFF_GENERATION_DELAY
                    )) != 0
                    )
                {
                    POTION_AVAILABLE_BUFF_RATE += tmp.GetBuffRewardRatio();
                }

                // The same test with the two non-buff flags feeds the skill rate, so a single
                // partner can add to both rates.
                if ((tmp.GetSkillEffectFlags() & (
                    (int)GameDB.Skills.EffectFlag.INCREASE_REWARD_DELAY|
                    (int)GameDB.Skills.EffectFlag.DECREASE_GENERATION_DELAY
                    )) != 0
                    )
                {
                    POTION_AVAILABLE_SKILL_RATE += tmp.GetSkillRewardRatio();
                }
            }
        }

        if (Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("RecalcSomeEffect for " + base.name
                + " BUFF Reward ratio=" + POTION_AVAILABLE_SKILL_RATE
                + " SKILL Reward ration=" + POTION_AVAILABLE_BUFF_RATE + ".");
        }
    }

    /// <summary>
    /// Returns false when the stage disables revive logic. Otherwise it returns true only if the
    /// partners together hold at least one revive potion effect, so with no partners the count
    /// stays 0 and the result is false.
    /// </summary>
    private bool CanRevive()
    {
        if (stageObject != null)
        {
            if (stageObject.IsReviveLogic() == false)
            {
                return false;
            }
        }

        // return true if can use revive potion or buff items
        int count = 0;

        if(partnerLists != null)
        {
            foreach (KeyValuePair<int, List<PartnerLogic>> d in partnerLists)
            {
                foreach (PartnerLogic logic in d.Value)
                {
                    count += logic.GetEffectCount(InGameItemType.IT_REVIVE_POTION);
                }
            }
        }

        return count > 0;
    }

    /// <summary>
    /// Returns false before any partner has been added.
    /// </summary>
    public override bool IsMyPartner(NetworkObject net)
    {
        return partnerNID != null && partnerNID.ContainsKey(net.networkID);
    }

    /// <summary>
    /// Collects the partners whose skill flags include INCREASE_ACTION_DURATION_BEFORE_DEATH.
    /// Returns null before any partner was added, and an empty array when none match.
    /// </summary>
    public PartnerLogic[] GetPEBUpPartners()
    {
        if(partnerLists == null)
        {
            return null;
        }

        List<PartnerLogic> list = new List<PartnerLogic>();

        foreach (KeyValuePair<int, List<PartnerLogic>> d in partnerLists)
        {
            foreach (PartnerLogic logic in d.Value)
            {
                if((logic.GetSkillEffectFlags() & 
                    (int)GameDB.Skills.EffectFlag.INCREASE_ACTION_DURATION_BEFORE_DEATH
                    ) != 0)
                {
                    list.Add(logic);
                }
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// Returns 0 for every partner, so all partners share the single list keyed 0 and
    /// GetPartnerPosition takes the z = 1.3 branch.
    /// </summary>
    private int GetPartnerLayer(PartnerLogic logic, ref GameDB.PC_Status charData)
    {
        return 0;
    }

    /// <summary>
    /// Computes a world position ahead of the player for one partner, spacing the partners of a
    /// layer 0.455 apart around the centre. With three partners, startOffset is 1, so indices 0, 1
    /// and 2 get x = -0.455, 0 and 0.455, and a single partner gets x = 0. If the partner is not in
    /// the list, x keeps its default of 0.85.
    /// </summary>
    public Vector3 GetPartnerPosition(PartnerLogic logic)
    {
        float x = 0.85f;
        float z = 1f;

        GameDB.PC_Status cd;
        bool check = AbstractSingleton<GameDB>.Instance.GetData(logic.GetPlayerData().byClass, out cd, false);

        int layer = GetPartnerLayer(logic, ref cd);

        if (layer == 0)
        {
            z = 1.3f;
        }
        else
        {
            z = 1.0f;
        }

        List<PartnerLogic> list;
        if (partnerLists != null && partnerLists.TryGetValue(layer, out list))
        {
            float startOffset = (list.Count - 1) / 2f;
            int index = list.FindIndex(l => l == logic);
            if (index >= 0)
            {
                x = (index - startOffset) * 0.455f;
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Partner Removed from Scene??");
            }
        }
        else
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("Partner formation is broken!!!");
        }

        Vector3 correctionVec = new Vector3(0, 0, 1);
        // Mirrors the side offset when the player's right vector points against world +Z, so the
        // left-to-right order flips with the player's facing.
        x = Vector3.Dot(correctionVec, GetTransform().right) >= 0.0f ? x : -x;

        // now we need to correction our partner position not to interference with player position
        correctionVec = GetTransform().position + GetTransform().forward * z + (GetTransform().right * x);
        Vector3 myForwardVec = GetTransform().forward * z;
        myForwardVec.Normalize();
        Vector3 plPosVec = GetTransform().position - logic.GetTransform().position;
        plPosVec.Normalize();

        // plPosVec points from the partner to the player. A dot above 0.32 with the forward
        // direction means the partner stands roughly behind the player, so it is moved to its own
        // side at 0.455 and only a third of the forward distance ahead; for example, z = 1.3 gives
        // about 0.43.
        if (Vector3.Dot(plPosVec, myForwardVec) > 0.32f)
        {
            float sign = Vector3.Dot(plPosVec, GetTransform().right) > 0 ? 1 : -1;
            x = 0.455f * sign;
            correctionVec = GetTransform().position + GetTransform().right * x + GetTransform().forward * z * (1.0f / 3f);
        }

        // Keeps the partner at the player's height.
        correctionVec.y = GetTransform().position.y;
        return correctionVec;
    }

    /// <summary>
    /// Remote characters use the base behaviour. For the local one, this starts the slot cool time
    /// and, when the action is a potion in usedItems, counts one use, decrements the inventory
    /// stack and heals. A potion whose count has reached availableCount only logs an error, and
    /// nothing is consumed.
    /// </summary>
    protected override void DoSkill(ActionIndex attackAction, List<AbstractLogic> targets, bool runCoolTime = false)
    {
        if (networkObject.IsMyCharacter() == false)
        {
            base.DoSkill(attackAction, targets, runCoolTime);
            return;
        }
        if(inGameUIControl == null)
        {
            return;
        }
        // A local skill with no targets does nothing here unless runCoolTime asks for the cool
        // time anyway.
        if (targets != null || runCoolTime)
        {
            if (ActionObject.IsPlayerActionIndex(attackAction) == true)
            {
                inGameUIControl.SkillManager.RunSlotCoolTime(attackAction);

                if (usedItems != null)
                {
                    UsedItemData uid;
                    if (usedItems.TryGetValue(attackAction, out uid))
                    {
                        if (uid.availableCount <= uid.count)
                        {
                            AbstractSingleton<Logger>.Instance.LOG_ERROR("No more potion:" + uid.count + "/" + uid.availableCount);
                        }
                        else
                        {
                            ++uid.count;

                            CommonItem slot = playerInfo.GetItemBySlot(uid.item.slot);
                            if (slot != null)
                            {
                                // The inventory slot count is changed directly here, separately
                                // from uid.count.
                                slot.count -= 1;
                            }

                            if(Logger.ENABLE_LOG)
                            AbstractSingleton<Logger>.Instance.DE_LOG("potion count go up! slot=" + uid.item.slot + " item id=" + uid.item.itemid + " count=" + uid.count);

                            RecoveryHPByPotion(uid);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the potion actions from playerInfo.usingPotions when the stage uses potions; the
    /// first entry becomes ActionIndex.Potion and every later one Potion2. Skill-type items allow
    /// min(2, count) uses and buff-type items min(1, count), so a stack of 5 heal potions gives 2
    /// uses and a stack of 1 gives 1. Each entry is registered as an action, a skill resource and a
    /// usedItems record, and the local character also gets a skill slot.
    /// </summary>
    public void RefreshPotion()
    {
        if (stageObject == null || stageObject.IsUsingPotion() == false)
        {
            return;
        }

        playerInfo.RefreshUsingPotions();

        List<UsingPotionData> upd = new List<UsingPotionData>();

        if (playerInfo.usingPotions != null)
        {
            int slot = 0; 
            foreach (CommonItem itemData in playerInfo.usingPotions)
            {
                // Null or empty entries still advance slot, so each potion's action follows its
                // position in usingPotions.
                if (itemData != null && itemData.count > 0)
                {
                    GameDB.Items gd;
                    if (AbstractSingleton<GameDB>.Instance.GetData(itemData.itemid, out gd, false))
                    {
                        ActionIndex action = slot == 0 ? ActionIndex.Potion : ActionIndex.Potion2;
                        if (gd.IsItemTypeSkill())
                        {
                            int effect = Mathf.Min(2, itemData.count);
                            upd.Add(new UsingPotionData(itemData, gd.I_Icon, effect, gd.I_Skill1ID, action, CONSTANTS.EFFECT_USE_HEAL_POTION, CONSTANTS.SOUND_USE_HEAL, slot));
                        }
                        else if (gd.IsUsableItemBuffType())
                        {
                            int effect = Mathf.Min(1, itemData.count);
                            upd.Add(new UsingPotionData(itemData, gd.I_Icon, effect, gd.I_Skill1ID, action, CONSTANTS.EFFECT_USE_HEAL_POTION, CONSTANTS.SOUND_USE_HEAL, slot));
                        }
                    }
                }

                slot += 1;
            }
        }

        InGameSkillManager skillManager;
        if (networkObject.IsMyCharacter() && AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance() != null)
        {
            skillManager = AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance().SkillManager;
        }
        else
        {
            skillManager = null;
        }

        // usedItems is replaced on every refresh, so the use counts kept by DoSkill start again
        // from zero.
        usedItems = new Dictionary<ActionIndex, UsedItemData>();

        foreach (UsingPotionData up in upd)
        {
            GameDB.Skills gds;
            if (AbstractSingleton<GameDB>.Instance.GetData(up.skillID, out gds))
            {
                if(Logger.ENABLE_LOG)
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("SkillID = " + up.skillID + ", Effect count = " + up.count + ", holds icon = " + up.potionIcon + " , use action = " + up.action);
                }

                GameDB.SAttackResource attackResource = new GameDB.SAttackResource();
                attackResource.animation = null;
                attackResource.effectResource = up.effectResource;
                attackResource.duration = 0;
                attackResource.hitFrame = 0;
                attackResource.sound = up.sound;
                ActionIndex action = up.action;

                actionObject.AddActionAndAnimation(action, attackResource.animation, false, string.Empty, 0, up.skillID,
                    CONSTANTS.ITEM_BACKGROUND[0], null, null, false, ActionObject.PlayMode.USE_ANIMATION_SPEED, GameDB.ActionDurationType.USE_ORIGINAL_DURATION,
                    0, 0, null, null);

                appearanceObject.AddSkillResource(actionObject, action, attackResource);
                usedItems[action] = new UsedItemData(up.itemData, up.count, up.potionSlot);

                // A slot is added only when a skill manager was found, which requires the local
                // character and a global InGameUIControl.
                if (skillManager)
                {
                    GameDB.Items gdi;
                    bool check = AbstractSingleton<GameDB>.Instance.GetData(up.itemData.itemid, out gdi, false);

                    string background = string.Empty;
                    if (CONSTANTS.ITEM_BACKGROUND.Length > gdi.I_Grade)
                    {
                        background = CONSTANTS.ITEM_BACKGROUND[gdi.I_Grade];
                    }

                    string description = gdi.GetItemDesc();

                    // The slot shows the capped use count and the skill's CoolTime.
                    skillManager.AddOtherSkillSlotData(gdi, up.count, gds.CoolTime, action, false);
                }

            }

        }
    }

    /// <summary>
    /// Registers the faint action without a use count; the returned result is not checked.
    /// </summary>
    private void AddOtherSkills()
    {
        GameDB.Skills sa;
        bool check = AddNoCountSkill(ActionIndex.SkillFaint, CONSTANTS.ANIM_FAINT, ref noCountFaint, out sa);
    }

    /// <summary>
    /// Installs an empty root group. The local player's AI is later replaced by SetSemiAutoAI or
    /// SetAutoAttack.
    /// </summary>
    private void CreateAIStateMachine()
    {
        AIStateGroup root = new AIStateGroup(this, "RootState");
        SetAIStateMachine(root);
    }

    /// <summary>
    /// Remote copies first check for a partner disconnect and, outside offline stages, announce
    /// that the player entered. The local copy resets to Idle and gets a fresh empty AI. In dungeon
    /// mode, a jail registered for this player's owner ID blocks the object.
    /// </summary>
    public override void SetNetworkState(int state, int hp)
    {
        bool isMine = networkObject.IsMyCharacter();
        if (isMine == false)
        {
            bool check = CheckPartnerDisconnect(this);
        }
        
        base.SetNetworkState(state, hp);

        if (isMine == true)
        {
            ResetCurrentAction(ActionIndex.Idle);

            CreateAIStateMachine();
        }
        else
        {
            if (AbstractSingleton<MainManager>.Instance.stageType != MainManager.STAGE_TYPE.OFFLINE
                )
            {
                InGameUIControl uiControl = AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance();
                uiControl.ShowMessageBox(playerInfo.playername + AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.STR_ENTERED) );
            }
        }

        // The local player checks for a jail when the game mode is dungeon; remote players check
        // by their own gameMode.
        if ((AbstractSingleton<MainManager>.Instance.gameMode == GameMode.DUNGEON && isMine == true)
            || playerInfo.gameMode == GameMode.DUNGEON
            )
        {
            // check jail
            NetworkObject target = Network.Instance.GetJailForMe(NUID.GetOwnerNUID(networkObject.networkID));
            if (target)
            {
                JailLogic jail = target.GetComponent<JailLogic>();
                this.blockedJailLogic = jail;
                jail.BlockTarget(gameObject);
            }
        }
        
        // HP is applied only when hp is 0 or more, so a negative value leaves the current HP
        // unchanged.
        if(hp >= 0)
        {
            SetHP(hp, true);
        }
    }

    /// <summary>
    /// Distance covered during the dash animation at RUN speed, plus the attack distance. For
    /// example, RUN 4 with length 0.5 plus an attack distance of 1.5 gives 3.5.
    /// </summary>
    private float GetDashDistance()
    {
        float distanceByAnim = parameter.RUN * appearanceObject.dashAnimationLength;
        return distanceByAnim + getAttckDistance();
    }

    /// <summary>
    /// True when the target is closer than the dash distance, but by less than 10. With a dash
    /// distance of 3.5, a target 2 away gives 1.5 and passes, while a target at 3.5 or farther
    /// fails.
    /// </summary>
    private bool CanDash(AbstractLogic target)
    {
        if (target == null)
        {
            return false;
        }

        float currentDistance = Vector3.Distance(target.GetTransform().position, GetTransform().position);

        float tempt = GetDashDistance() - currentDistance;
        return tempt > 0.0f && tempt < 10f;
    }

    protected override void Update()
    {
        base.Update();

        if(networkObject.IsMyCharacter() == true)
        {
            // Camera drag rotation works only while the network state equals the skill-use mask
            // and the camera target set by ChangeFPSCamera exists.
            if ((int)GetNetworkState() == StateFlagChecker.NETWORK_SKILL_USE_MASK)
            {
                if (cameraTarget != null)
                {
                    // A touch drag turns 0.2 degrees per pixel of horizontal movement, so 50
                    // pixels gives 10 degrees. The mouse path uses the Mouse X axis times 2.
                    if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        Vector2 touchDelta = Input.GetTouch(0).deltaPosition;
                        float rotY = cameraTarget.eulerAngles.y + touchDelta.x * 0.2f;
                        cameraTarget.eulerAngles = new Vector3(cameraTarget.eulerAngles.x, rotY, cameraTarget.eulerAngles.z);
                    }
                    else if (Input.GetMouseButton(0) == true)
                    {
                        float delta = Input.GetAxis("Mouse X");
                        float rotY = cameraTarget.eulerAngles.y + delta * 2f;
                        cameraTarget.eulerAngles = new Vector3(cameraTarget.eulerAngles.x, rotY, cameraTarget.eulerAngles.z);
                    }
                }
            }
        }


        // While running toward a target that is already within attack distance and within dash
        // range, switches to RunToStop.
        if(attackTarget != null)
        {
            if(actionObject.GetCurrentActionIndex() == ActionIndex.Run)
            {
                if(Vector3.Distance(attackTarget.GetTransform().position, movableObject.cachedTransform.position) < getAttckDistance())
                {
                    if (CanDash(attackTarget) == true)
                    {
                        ActionObject.SetActionResult result = actionObject.SetAction(ActionIndex.RunToStop, true, true, 0f, false, 0f, null, 0f, 0f, 0, null, 0f);
                    }
                }
            }
        }

        // Without stage auto attack and without an attack target, searches within 40 units once
        // per second. A found enemy becomes the pre-target; when none is found, the target is
        // cleared.
        if(stageObject != null && stageObject.isAutoAttack == false)
        {
            if(attackTarget == null)
            {
                if (AbstractSingleton<MainManager>.Instance.GetTime() - lastAlarmUpdated > 1f)
                {
                    lastAlarmUpdated = AbstractSingleton<MainManager>.Instance.GetTime();
                    const float detectRange = 40f;
                    NetworkObject target = AIStateFindEnemyForPlayer.GetTarget(networkObject, detectRange, null, null, 0, false, false);

                    if(target)
                    {
                        SelectPreTarget(target.GetLogic());
                    }
                    else
                    {
                        RemoveTarget();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unity calls LateUpdate after every Update, so the arrows use this frame's final positions.
    /// </summary>
    private void LateUpdate()
    {
        if(stageObject != null)
        {
            UpdateTargetsDirection();
        }
    }
    /// <summary>
    /// Generates the partner model under the name "Knight". With init false, the caller must call
    /// InitPartner itself.
    /// </summary>
    public GameObject CreatePartner(Player playerInfo, int index = 0, bool init = true)
    {
        GameObject partner = MainManager.GenerateCharacter("Knight", playerInfo, false, false);
        if (init == true)
        {
            InitPartner(partner, index);
        }
        return partner;
    }

    /// <summary>
    /// Places the partner under the player's parent, turns it to the player's rotation, registers
    /// its NetworkObject with the stage and starts it in IDLE with its current HP. The position
    /// comes from GetPartnerPosition, which depends on the partner already being in partnerLists.
    /// </summary>
    public void InitPartner(GameObject partner, int index)
    {
        PartnerLogic logic = partner.GetComponent<PartnerLogic>();
        logic.GetTransform().parent = GetTransform().parent;
        logic.GetTransform().position = GetPartnerPosition(logic);
        if (Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("T position:" + logic.GetTransform().position);
        }
        logic.GetTransform().rotation = GetTransform().rotation;
        logic.partnerIndex = index;
        logic.ReserveUpdateBufSkillData();
        stageObject.RegisterNetworkObject(logic.GetComponent<NetworkObject>(), false, false);
        logic.SetNetworkState((int)LogicState.IDLE, logic.GetComponent<Parameter>().GetHP());
    }


    void TestInput()
    {
    }

    /// <summary>
    /// Relay data is handled only on remote copies of a player; the local copy, which is the
    /// sender, returns after the base call.
    /// </summary>
    public override void SetIntStrData(int sender, int intData, string strData)
    {
        base.SetIntStrData(sender, intData, strData);

        if (networkObject.IsMyCharacter())
        {
            return;
        }

        // A received DEATH clears this client's host flag before killing the remote copy. The
        // dying client sets its own flag to true in AfterDeath.
        if(intData == (int)NetworkIntData.DEATH)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Received death");
            Network.Instance.isHost = false;
            bool dead = BeDead();
        }
        else if(intData == (int)NetworkIntData.HP)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Received String HP:" + strData);
            // Throws on a non-numeric payload; the sender always sends GetHP().ToString().
            int hp = int.Parse(strData);
            // The damage shown is the HP drop, so a change from 500 to 420 shows 80; an HP rise
            // shows nothing.
            int delta = parameter.GetHP() - hp;
            // Passing share true does not re-send, because SetHP relays only for the local
            // character.
            SetHP(hp, true);

            if(delta > 0)
            {
                ShowDamage(delta, null, 0, 0f);
                SetDamageEffect(true, AbstractLogic.DEFAULT_DAMAGE_COLOR, Color.white, AbstractLogic.DEFAULT_DAMAGE_TIME);
            }

            // An HP of zero or less also kills the remote copy here.
            if(hp <= 0)
            {
                bool dead = BeDead();
            }
            
        }
        else if(intData == (int)NetworkIntData.HELP_ME)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Received HELP_ME:" + strData);

            // The alarm direction points from the local player toward this player.
            Vector3 toTarget = GetTransform().position - AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().GetMyPlayer().GetTransform().position;
            AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance().ShowHelpMeAlarm(toTarget, null, true);
        }
        else if(intData == (int)NetworkIntData.MESSAGE)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Received Message:" + strData);
            AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance().ShowMessageBox(strData);
        }
    }

    /// <summary>
    /// When the base accepts the death, partner characters are released. If a revive is possible,
    /// the no-revive coroutine is stopped, the mission is paused and the camera closes up.
    /// </summary>
    public override bool BeDead()
    {
        bool check = base.BeDead();

        if (check == true)
        {
            ReleaseCharacters();

            // check revive
            if (CanRevive() == true)
            {
                base.StopCoroutine("AfterDeathWithoutRevive");

                if (Logger.ENABLE_LOG)
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("revive2 start");
                }

                stageObject.missionPaused = true;

                CameraSmoothRotate cameraSmooth = Camera.main.GetComponent<CameraSmoothRotate>();
                if (cameraSmooth.getCurrentTargetLogic() != null)
                {
                    cameraSmooth.CloseUpToTarget(false);
                }
                cameraSmooth.CloseUpToTarget(false);
            }
        }

        return check;
    }

    /// <summary>
    /// Runs two seconds after death. The local player, when online, relays DEATH and takes the host
    /// role, then fails the mission with PLAYER_DEATH. In arena mode, a remote player's death also
    /// fails the mission.
    /// </summary>
    protected override IEnumerator AfterDeath()
    {
        yield return new WaitForSeconds(2.0f);

        if(Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("player's AfterDeath called");
        }

        if (networkObject != null && networkObject.IsMyCharacter() == true)
        {
            if (AbstractSingleton<MainManager>.Instance.stageType != MainManager.STAGE_TYPE.OFFLINE)
            {
                // tell to other all alive players
                bool check = Network.Instance.SendRelayPacket(networkObject.classType, NUID.GetOwnerNUID(networkObject.networkID), (int)NetworkIntData.DEATH, string.Empty);
                Network.Instance.isHost = true; // change self host
            }

            stageObject.FinishMission(false, MissionManager.FinishReason.PLAYER_DEATH, null);
        }
        else
        {
            if (AbstractSingleton<MainManager>.Instance.gameMode == GameMode.ARENA)
            {
                stageObject.FinishMission(false, MissionManager.FinishReason.PLAYER_DEATH, null);
            }
        }
    }

    /// <summary>
    /// Acts only under stage auto attack: moves to the destination from
    /// CanProperDestinationToTarget, or stays put when none is found.
    /// </summary>
    protected override void OutOfRangeAfterAttack(AbstractLogic target)
    {
        if(target)
        {
            if(stageObject.isAutoAttack == true)
            {
                Vector3 myNewDestination;
                if(AIStateFindEnemyForPlayer.CanProperDestinationToTarget(this, getAttckDistance(), target, out myNewDestination))
                {
                    bool moved = MoveToDestination(myNewDestination, false, 0f, false);
                }
            }
        }
    }

    /// <summary>
    /// Only the local copy computes and reports the damage. HP is written only while it stays above
    /// 0, so a result of 0 or less is not written here.
    /// </summary>
    public override void ForceToDamage(int damage, bool ignoreBarrier = false, int element = 0, float elementResistance = 0)
    {
        int curHp = parameter.GetHP();

        if (networkObject.IsMyCharacter() == true)
        {
            curHp = TryToReceiveDamageOnMe(damage, null, ignoreBarrier);
            ReceiveDamage(curHp, lastReceivedDamage, null, element, elementResistance);
        }

        if(curHp > 0)
        {
            SetHP(curHp, true);
        }
        
    }

    /// <summary>
    /// Ignored while the object is being destroyed or cannot be attacked, and a miss only plays the
    /// avoidance effect. In offline stages the damage is computed and applied here; in other stage
    /// types curHp stays at the current HP. While still alive, the player reacts by knock-back, by
    /// a delayed reaction in wait states, or by a Flinch or Damage action, and plays a random hit
    /// sound.
    /// </summary>
    public override void BeAttacked(AbstractLogic attacker, ActionIndex attackAction, ref AbstractLogic.SFullSkillData fullSkillData, HitType hit)
    {
        if ((int)state == (int)AbstractLogic.LogicState.BE_DESTROY)
        {
            return;
        }

        if (CanBeAttacked() == false)
        {
            return;
        }

        if(hit == HitType.MISSED)
        {
            PlayAvoidanceEffect();
            return;
        }

        int curHp = parameter.GetHP();

        if (AbstractSingleton<MainManager>.Instance.stageType == MainManager.STAGE_TYPE.OFFLINE)
        {
            // check barrier
            int calculatedDamage = attacker.GetComponent<Parameter>().GetAtkMotionDmg(parameter, ref fullSkillData.skillData, hit);

            // for tutorial
            float elementResistance = parameter.GetAppliedResistPer(fullSkillData.skillData.Attribute1);
            // On map 1000000, a hit that would bring HP to 0 or below is reduced to zero damage.
            if (stageObject != null && stageObject.mapID == 1000000)
            {
                if (parameter.GetHP() <= calculatedDamage)
                {
                    calculatedDamage = 0;
                }
            }

            curHp = TryToReceiveDamageOnMe(calculatedDamage, attacker, true);

            RecordDamageTaken(lastDamageRecord, ref fullSkillData);
            ReceiveDamage(curHp, lastReceivedDamage, lastDamageRecord, fullSkillData.skillData.Attribute1, elementResistance);

            // A hit that ends at zero damage plays the missed animation instead of the damage
            // tint.
            if (lastReceivedDamage > 0)
            {
                SetDamageEffect(true, AbstractLogic.DEFAULT_DAMAGE_COLOR, Color.white, AbstractLogic.DEFAULT_DAMAGE_TIME);

                if (Definitions.IsDefended(hit))
                {
                    PlayDefendedEffect();
                }

            }
            else
            {
                CreateMissedAnimation(lastDamageRecord);
            }
        }

        if (curHp > 0)
        {
            SetHP(curHp, true);

            if (Definitions.IsKnockBack(hit))
            {
                KnockBackFrom(attacker.gameObject);
            }
            else if (IsWaitState(state))
            {
                // Defended hits react after 0.5 seconds, all others after 0.2.
                float reactionDelay = Definitions.IsDefended(hit) ? 0.5f : 0.2f;
                ReactToAttack(attacker.gameObject, attackAction, ref fullSkillData, hit, reactionDelay);
            }
            else
            {
                int attackStateIndex = GetAttackStateIndex(ref fullSkillData.skillData);
                // Skill attacks cause Flinch and plain attacks cause Damage.
                ActionIndex reaction = ActionObject.IsSkill(attackAction) ? ActionIndex.Flinch : ActionIndex.Damage;

                ActionObject.SetActionResult setAction = actionObject.SetAction(reaction, true, false, 0f, false, 0f, null, 0f, 0f, attackStateIndex, null, 0f);
            }

            if (IsMale() == true)
            {
                // Random.Range with int bounds excludes the upper bound, giving index 0 to 3 for
                // the male set and 0 to 1 for the other set.
                int choice = UnityEngine.Random.Range(0, MAN_DAMAGE_SFXS.Length);

                AbstractSingleton<Sound>.Instance.PlayEffectSound(gameObject, MAN_DAMAGE_SFXS[choice], 1f, 1f);
            }
            else
            {
                int choice = UnityEngine.Random.Range(0, WOMAN_DAMAGE_SFXS.Length);

                AbstractSingleton<Sound>.Instance.PlayEffectSound(gameObject, WOMAN_DAMAGE_SFXS[choice], 1f, 1f);
            }
        }

        if (networkObject.IsMyCharacter() == true)
        {
            // The threshold is in HP: MAX_HP 1000 with vibrationRate 30 gives 300, so any HP of
            // 300 or less can vibrate. Vibrations happen at most once per vibrationTimeInMilliSec;
            // for example, 500 ms keeps them 0.5 s apart.
            int maximumHP = (int)(parameter.MAX_HP * AbstractSingleton<GameDB>.Instance.GetOtherData().vibrationRate / 100);
            if ( curHp <= maximumHP)
            {
                int vibrationTimeInMilliSec = AbstractSingleton<GameDB>.Instance.GetOtherData().vibrationTimeInMilliSec;
                float cur = AbstractSingleton<MainManager>.Instance.GetTime();
                if (cur - lastVibrateTime > vibrationTimeInMilliSec / 1000f)
                {
                    lastVibrateTime = cur;
                    AbstractSingleton<MainManager>.Instance.osFunctions.Vibrate(vibrationTimeInMilliSec);
                }
            }
        }

    }

    /// <summary>
    /// When the stage shows enemy HP bars, both local and remote players update the target bar and
    /// name, passing whether they are local. Otherwise only the local player updates its own bar
    /// and name.
    /// </summary>
    public override void RefreshHPBar()
    {
        base.RefreshHPBar();

        if (parameter != null)
        {
            float hpRatio = parameter.GetCurrentHPRatio();
            string name = parameter.GetPlayerName();

            if(inGameUIControl != null)
            {
                if(stageObject.IsRefreshEnemyHPBar())
                {
                    inGameUIControl.ShowHPBarOfTarget(networkObject.IsMyCharacter(), hpRatio);
                    inGameUIControl.ShowNameOfTarget(networkObject.IsMyCharacter(), name);
                }
                else
                {
                    if(networkObject.IsMyCharacter())
                    {
                        inGameUIControl.SetHPBarRatio(hpRatio);
                        inGameUIControl.SetPlayerNameText(name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns right after the base call when HP did not change, so nothing is relayed. Otherwise,
    /// with share true, the local player relays the new HP as a decimal string, which remote copies
    /// parse in SetIntStrData.
    /// </summary>
    public override void SetHP(int hp, bool share = true)
    {
        int lastHP = parameter.GetHP();
        base.SetHP(hp, share);

        bool statusChanged = parameter.GetHP() == lastHP;
        if (statusChanged == true)
        {
            return;
        }

        if (share == true)
        {
            if (networkObject.IsMyCharacter() == true)
            {
                bool check = Network.Instance.SendRelayPacket(networkObject.classType, NUID.GetOwnerNUID(networkObject.networkID), (int)NetworkIntData.HP,
                    parameter.GetHP().ToString()
                    );
            }
        }
    }

    /// <summary>
    /// The local player switches to the FPS camera while locked and back on unlock, before the base
    /// lock runs.
    /// </summary>
    public override void Lock(bool isLock, GameObject actor = null)
    {
        if(Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Lock status is " + isLock);
        }

        if (networkObject.IsMyCharacter() == true)
        {
            ChangeFPSCamera(isLock);
        }

        base.Lock(isLock, actor);
    }

    /// <summary>
    /// Turning on disables the main camera and its smooth-rotate script, enables the CameraTarget
    /// child, moves the skill slots and hides the appearance objects; turning off reverses each
    /// step. The camera and the target are looked up by name on first use and then cached.
    /// </summary>
    void ChangeFPSCamera(bool on)
    {
        if(Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("ChangeFPSCamera use FPSCameraV2 " + on);
        }

        if (mainCamera == null)
        {
            mainCamera = GameObject.Find(CONSTANTS.MAIN_CAMERA);
        }

        if (cameraTarget == null)
        {
            cameraTarget = GetTransform().FindChild(CONSTANTS.CameraTarget);
        }

        AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance().SetFPSCameraTemporary(on);
        mainCamera.SetActive(on == false);
        cameraTarget.gameObject.SetActive(on == true);

        CameraSmoothRotate ssr = mainCamera.GetComponent<CameraSmoothRotate>();
        ssr.Enabled = on == false;

        AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance().WhenToggleToMoveSkillSlots(on);
        appearanceObject.SetEnableObjects(on == false);
    }

    /// <summary>
    /// Null is ignored.
    /// </summary>
    public void SetNpcFree(GameObject npc)
    {
        if (npc != null)
        {
            petlist.Add(npc);
        }
    }

    /// <summary>
    /// Relays HELP_ME with the player name; remote copies of this player show an alarm pointing
    /// toward it.
    /// </summary>
    public void ShoutHelpMe()
    {
        bool check = Network.Instance.SendRelayPacket(networkObject.classType, NUID.GetOwnerNUID(networkObject.networkID), (int)NetworkIntData.HELP_ME, playerInfo.playername);
    }

    /// <summary>
    /// Announces that the player left and kills every pet in petlist. The object is destroyed
    /// unless it is already dead.
    /// </summary>
    public override void OutFromServer()
    {
        InGameUIControl uiControl = AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance();
        uiControl.ShowMessageBox(playerInfo.playername + AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.STR_LEFT));

        if (petlist != null)
        {
            foreach (GameObject pet in petlist)
            {
                NetworkObject no = pet.GetComponent<NetworkObject>();
                bool check = no.GetLogic().BeDead();
            }
        }

        if (IsDead() == false)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Acts only when the app is being paused. If this client is host in an online stage, it relays
    /// the lost-connection MESSAGE and hands the host role over.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus == false)
        {
            return;
        }

        if (Network.Instance.isHost == true)
        {
            if (AbstractSingleton<MainManager>.Instance.stageType != MainManager.STAGE_TYPE.OFFLINE)
            {
                bool check = Network.Instance.SendRelayPacket(networkObject.classType, NUID.GetOwnerNUID(networkObject.networkID), (int)NetworkIntData.MESSAGE, CONSTANTS.STR_A_CONNECTION_WAS_LOST);
                Network.Instance.ChangeHost();
            }
        }
    }

    /// <summary>
    /// Builds the automatic battle graph once and caches it in autoAI. The find state searches for
    /// enemies and re-enters itself every 0.5 seconds, and a distance transition using parameter.AS
    /// leads to the attack sequence, whose distance-2 transition returns to finding. After an
    /// attack, a transition using AS and skill timing moves to an idle state, which goes back to
    /// attacking after 0.3 seconds.
    /// </summary>
    void CreateAutoAI()
    {
        if (autoAI != null)
        {
            return;
        }

        AIStateGroup autoAIRoot = new AIStateGroup(this, "AutoAIRoot");
        AIStateGroup normalBattle = new AIStateGroup(this, "NormalBattle");
        autoAIRoot.AddState(normalBattle);

        AIStateGroup stateToFindEnemy = new AIStateGroup(this, "EnemyFindRoot");
        AIStateGroup seqToMove = new AIStateGroup(this, "Seq of move to attack");

        normalBattle.AddState(stateToFindEnemy);

        // to attack
        AIStateTransitionDistance stToMove = new AIStateTransitionDistance(true, 0, parameter.AS);
        stToMove.AddTransition(seqToMove, true, 0);
        stateToFindEnemy.AddStateTransition(stToMove);

        // Kept, like ast below, so AfterRefreshParameter can replace the AS value when parameters
        // change.
        outOfRangeStateTransition = stToMove;

        AIStateTransitionTime stToFind = new AIStateTransitionTime(0.5f);
        stToFind.AddTransition(stateToFindEnemy, true, 0);
        stateToFindEnemy.AddStateTransition(stToFind);

        AIStateTransitionDistance findToMove = new AIStateTransitionDistance(true, 0, 2f);
        findToMove.AddTransition(stateToFindEnemy, true, 0);
        seqToMove.AddStateTransition(findToMove);
        AIStateFindEnemyForPlayer afep = new AIStateFindEnemyForPlayer(this, "Find enemy for player", false, false);
        stateToFindEnemy.AddState(afep);

        AIStateAttack aa = new AIStateAttack(this, "auto attack", true, false);
        seqToMove.AddState(aa);


        AIStateIdle findEnemy = new AIStateIdle(this, "auto Idle", true, ActionIndex.Idle, false);
        AIStateTransitionTimeAndSkill ast = new AIStateTransitionTimeAndSkill(parameter.AS);
        ast.AddTransition(findEnemy, true, 0);
        aa.AddStateTransition(ast);

        skillCoolTimeStateTransition = ast;

        AIStateTransitionTime att = new AIStateTransitionTime(0.3f);
        att.AddTransition(aa, true, 0);
        findEnemy.AddStateTransition(att);

        autoAI = autoAIRoot;
        
        // Non-local players in an offline arena also get skill branches: SpecialAttack from GameDB
        // entry 40001, plus each IMMEDIATE skill in SPECIAL_ATTACKS.
        if(networkObject.IsMyCharacter() == false)
        {
            if (AbstractSingleton<MainManager>.Instance.gameMode == GameMode.ARENA)
            {
                if (AbstractSingleton<MainManager>.Instance.stageType == MainManager.STAGE_TYPE.OFFLINE)
                {
                    GameDB.Skills gds;

                    if (AbstractSingleton<GameDB>.Instance.GetData(40001, out gds))
                    {
                        CreateCommonSkillAI(ActionIndex.SpecialAttack, normalBattle, ref gds);
                    }

                    if (SPECIAL_ATTACKS != null)
                    {
                        int actionOffset = 0;

                        foreach (ushort skillID in SPECIAL_ATTACKS)
                        {
                            GameDB.Skills dataSA;
                            if (AbstractSingleton<GameDB>.Instance.GetData(skillID, out dataSA))
                            {
                                if (dataSA.Type2 == (int)GameDB.Skills.TYPE_2.IMMEDIATE)
                                {
                                    // Each IMMEDIATE skill takes the next action index in steps of
                                    // 5 from MAX_BUILTIN_STATE, so the first uses
                                    // MAX_BUILTIN_STATE and the second MAX_BUILTIN_STATE + 5.
                                    // Skills of other types do not advance the offset.
                                    int actionIndex = (int)ActionIndex.MAX_BUILTIN_STATE + actionOffset;
                                    actionOffset += 5;
                                    CreateCommonSkillAI((ActionIndex)actionIndex, normalBattle, ref dataSA);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps the stored transitions in step with parameter.AS; each one is skipped while its graph
    /// has not been built.
    /// </summary>
    protected override void AfterRefreshParameter()
    {
        base.AfterRefreshParameter();
        if(skillCoolTimeStateTransition != null)
        {
            skillCoolTimeStateTransition.ChangeValue(parameter.AS);
        }
        if (outOfRangeStateTransition != null)
        {
            outOfRangeStateTransition.ChangeValue(parameter.AS);
        }
        if (outOfRangeStateTransitionDontLookTarget != null)
        {
            outOfRangeStateTransitionDontLookTarget.ChangeValue(parameter.AS);
        }
    }

    /// <summary>
    /// Adds one skill branch to normalBattle. A check transition enters testAction, which stores
    /// the current target as attackDelay. SpecialAttack then uses the skill at once, while other
    /// skills first chase the target. The done state resets attackDelay and refreshes the range,
    /// and checkAttackDelay returns testAction to normalBattle.
    /// </summary>
    void CreateCommonSkillAI(ActionIndex skillIndex, AIStateGroup normalBattle, ref GameDB.Skills skillData)
    {
        AIStateGroup testAction = new AIStateGroup(this, "testAction");

        const float minDistance = 1.2f;

        AbstractSingleton<Logger>.Instance.DE_LOG("CreateOtherSkillAI for " + name + " skillIndex=" + skillIndex + " use time=" + skillData.CoolTime);

        AIStateTransition checkNSkill = null;
        
        if(skillIndex == ActionIndex.SpecialAttack)
        {
            checkNSkill = new AIStateTransitionCheckRollSkill(skillIndex, skillData.CoolTime, minDistance, 20, 30, true, 10);
        }
        else
        {
            // Other skills check distance with a multiplier of 2, raised to 10 for CommonSkill1
            // and 5 for CommonSkill2.
            float outRangeMultiplier = 2.0f;
            if (skillIndex == ActionIndex.CommonSkill1)
            {
                outRangeMultiplier = 10f;
            }
            else if(skillIndex == ActionIndex.CommonSkill2)
            {
                outRangeMultiplier = 5f;
            }

            checkNSkill = new AIStateTransitionCheckMobSkillWithDistance(skillIndex, skillData.CoolTime, minDistance, 20, outRangeMultiplier, false, 10, 10, skillData.AR);
        }
        

        checkNSkill.AddTransition(testAction, true, 0);
        normalBattle.AddStateTransition(checkNSkill);

        AIStateTransitionCheckVariable checkAttackDelay = new AIStateTransitionCheckVariable("attackDelay", true, false);
        checkAttackDelay.AddTransition(normalBattle, true, 0);
        testAction.AddStateTransition(checkAttackDelay);

        testAction.AddCommand(new AIStateCommandSetAttackTarget(this, networkObject, true, AIStateCommandSetAttackTarget.TargetType.CURRENT, "attackDelay"));

        AIStateGroup useTheSkill = new AIStateGroup(this, "useTheSkill");
        useTheSkill.AddCommand(new AIStateCommandSetSkill(this, skillIndex));
        AIStateAttack attack = new AIStateAttack(this, "SpecialAttack", true, false);
        useTheSkill.AddState(attack);
        AIStateGroup doneState = new AIStateGroup(this, "done");
        doneState.AddCommand(new AIStateCommandResetVariable(this, "attackDelay", true));
        doneState.AddCommand(new AIStateCommandRefreshRange(this));

        if(skillIndex == ActionIndex.SpecialAttack)
        {
            testAction.AddState(useTheSkill);
        }
        else
        {
            // The chase keeps its range in the outRange variable with a limit of AR * 2. Two
            // transitions compare outRange with AR using opposite flags: one enters useTheSkill
            // and the other ends in doneState.
            AIStateChaseTarget chase = new AIStateChaseTarget(this, "chaseForSkill", "outRange", skillData.AR * 2.0f, false, AIStateChaseTarget.ChaseType.NORMAL);
            testAction.AddState(chase);
            AIStateTransitionDistance chaseToMove = new AIStateTransitionDistance("outRange", skillData.AR, false, 0);
            chaseToMove.AddTransition(useTheSkill, true, 0);
            chase.AddStateTransition(chaseToMove);
            AIStateTransitionDistance chaseToIdle = new AIStateTransitionDistance("outRange", skillData.AR, true, 0);
            chaseToIdle.AddTransition(doneState, true, 0);
            chase.AddStateTransition(chaseToIdle);
        }

        GameDB.SAttackResource sar = new GameDB.SAttackResource();
        bool check = actionObject.GetActionResourceData(skillIndex, ref sar, 0f);

        // Sets how long the skill state lasts before doneState. The base is the cancel time plus
        // 0.1, or else the animation length with a floor of 0.4, added to CastTime; SpecialAttack
        // uses Duration instead. Example: canCancelTime 0.6 and CastTime 0.5 give 0.5 + 0.7 = 1.2
        // seconds.
        float waitTime = 0;

        {
            float temp = 0;

            if (sar.canCancelTime > 0)
            {
                temp = (float)sar.canCancelTime + 0.1f;
            }
            else
            {
                temp = Mathf.Max(0.4f, actionObject.GetSkillAnimationLength(skillIndex));
            }

            if (skillIndex == ActionIndex.SpecialAttack)
            {
                waitTime = skillData.Duration;
            }
            else
            {
                waitTime = skillData.CastTime + temp;
            }
        }
        
        // Repeating skills override the value above: Duration 1 with 3 repeats waits 1 + 0.6 = 1.6
        // seconds.
        if(skillData.AttackRepeatCount > 0)
        {
            waitTime = skillData.Duration + 0.2f * skillData.AttackRepeatCount;
        }

        AIStateTransitionTime attackFinish = new AIStateTransitionTime(waitTime);
        attackFinish.AddTransition(doneState, true, 0);
        useTheSkill.AddStateTransition(attackFinish);
    }
    
    /// <summary>
    /// Applies the semi-automatic AI again when the skill that just ended is the one last clicked.
    /// </summary>
    protected override void AfterAttackBody()
    {
        if (currentSkillIndex == GetLastClickedButtonIndex())
        {
            SetSemiAutoAI(true);
        }
    }

    /// <summary>
    /// A knock-back drops the queued button presses and applies the semi-automatic AI again.
    /// </summary>
    protected override void CheckAttackForKnockBack()
    {
        if(Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Knock back will be cancled:" + name);
        }
        PopAndClearPressButtonStack();
        SetSemiAutoAI(true);
    }

    public override void CancelByInput(bool useSkillIfAvailable = false)
    {
        if (useSkillIfAvailable == true)
        {
            if (networkObject != null)
            {
                if (networkObject.IsMyCharacter())
                {
                    if (pressButtonStack.Count > 0)
                    {
                        ActionIndex actionIndex = pressButtonStack.Peek();

                        if (ActionObject.IsPlayerActionIndex(actionIndex))
                        {
                            if (Logger.ENABLE_LOG)
                            {
                                AbstractSingleton<Logger>.Instance.DE_LOG(name + "'s CancelByInput! will be react:" + actionIndex + " now state is " + state);
                            }

                            // An attack in preparation or in progress is made cancelable first, so
                            // the queued button can take over.
                            if ((int)state == (int)AbstractLogic.LogicState.PREPARE_ATTACK || (int)state == (int)AbstractLogic.LogicState.ATTACKING)
                            {
                                IsCancelableNow(true);
                            }

                            bool check = React_Input_Button(false, null);
                        }
                    }
                }
            }

        }
        // The stack is cleared and the semi-automatic AI applied again whether or not a queued
        // skill was reacted to.
        pressButtonStack.Clear();
        SetSemiAutoAI(true);
    }

    /// <summary>
    /// After an attack, a queued player action on top of the stack is set as the action without
    /// entering a new state. The stack is only peeked, not popped.
    /// </summary>
    protected override void AfterAttackEnd()
    {
        if (networkObject != null)
        {
            if (networkObject.IsMyCharacter())
            {
                if (pressButtonStack.Count > 0)
                {
                    ActionIndex actionIndex = PeekPressButtonStack();
                    if (ActionObject.IsPlayerActionIndex(actionIndex))
                    {
                        if (Logger.ENABLE_LOG)
                        {
                            AbstractSingleton<Logger>.Instance.DE_LOG("currentSkillIndex will be cleared:" + name + ", " + actionIndex);
                        }
                        SetActionWithoutEnteringState(actionIndex, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// With set false, restores manualAI if a semi-automatic group is active. With set true, and
    /// only while stage auto attack is off, it reads the top queued button and its skill and swaps
    /// in a cached or newly built group. Attack actions use attackAutoAI in AUTO button mode; other
    /// actions use runAI with a range of attack distance plus 0.2. It returns without a change when
    /// the skill data is missing.
    /// </summary>
    void SetSemiAutoAI(bool set)
    {
        if(set == false)
        {
            if(autoAIHasBeenApplied == true)
            {
                if(Logger.ENABLE_LOG)
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("AIManual Start");
                }
                SetAIStateMachine(manualAI);
                manualAI = null;
                autoAIHasBeenApplied = false;
                currentSkillIndex = AbstractLogic.NO_ACTION;
            }
            return;
        }

        if (stageObject.isAutoAttack == true)
        {
            return;
        }

        ActionIndex clickAction = PeekPressButtonStack();
        int skillID = actionObject.GetGLSkillID(clickAction);

        GameDB.Skills skillData;
        if(!GetSkillData(skillID, out skillData))
        {
            AbstractSingleton<Logger>.Instance.LOG_WARNING("Can not find skill data!");
            return;
        }

        // Restoring the manual group first makes aiStateGroup the manual one again, so the save
        // below never stores a semi-automatic group as manualAI.
        if(autoAIHasBeenApplied == true)
        {
            SetAIStateMachine(manualAI);
            manualAI = null;
            if (Logger.ENABLE_LOG)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Auto AI applied.");
            }
        }

        currentSkillIndex = clickAction;
        if (Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("currentSkill=" + clickAction);
        }

        autoAIHasBeenApplied = true;

        float outRangeDistance = AIState.FOLLOW_DISTANCE;
        bool isAttackClickSkill = ActionObject.IsPlayerActionIndex(clickAction);
        bool wantConditionAttack = false;

        AIStateGroup preferedAI = null;

        float preferedDistance = 100f;

        if(isAttackClickSkill)
        {
            // we use auto attack using this skill.
            SetAttackButtonMode(AttackButtonMode.AUTO);

            preferedAI = attackAutoAI;

            if (attackTarget != null)
            {
                // Targets the chosen skill cannot affect are dropped: the attack target through
                // CheckAIFlagCalledShoutToCounterpart and the pre-target through RemoveTarget.
                if (CanGiveTargetEffect(attackTarget.GetComponent<NetworkObject>(), skillData.TargetEffect) == 0)
                {
                    CheckAIFlagCalledShoutToCounterpart(false);
                    AbstractSingleton<Logger>.Instance.DE_LOG("Change attack target because AI Cur=" + currentSkillIndex + ", my=" + clickAction);
                }
            }
            
            if (preTarget != null)
            {
                if (CanGiveTargetEffect(preTarget.GetComponent<NetworkObject>(), skillData.TargetEffect) == 0)
                {
                    RemoveTarget();
                    AbstractSingleton<Logger>.Instance.DE_LOG("Change run target because AI Cur=" + currentSkillIndex + ", my=" + clickAction);
                }
            }
        }
        else
        {
            outRangeDistance = getAttckDistance() + 0.2f;
            preferedAI = runAI;
            preferedDistance = parameter.AS;
        }
        
        // create auto attack AI
        if (preferedAI == null)
        {
            // Built only on the first press of each kind. The manual state moves toward a target
            // beyond preferedDistance, attacks one found within outRangeDistance, and re-runs
            // every 0.3 seconds. Attack presses use a distance of 100 and other presses use
            // parameter.AS.
            AIStateGroup root = new AIStateGroup(this, "ManualAIRoot");

            AIStateGroup manual = new AIStateGroup(this, "manualState");
            AIStateGroup seqToMove = new AIStateGroup(this, "Manual seq of move to attack");
            AIStateGroup attack = new AIStateGroup(this, "Manual attack");

            root.AddState(manual);

            AIStateTransitionDistance outOfRangeST = new AIStateTransitionDistance(true, 0, preferedDistance);
            outOfRangeST.AddTransition(seqToMove, true, 0);
            manual.AddStateTransition(outOfRangeST);

            // Only the most recently built group's transition is kept, and AfterRefreshParameter
            // later sets it to parameter.AS.
            outOfRangeStateTransitionDontLookTarget = outOfRangeST;

            AIStateTransitionCheckTarget searchST = new AIStateTransitionCheckTarget(true, wantConditionAttack, outRangeDistance);
            searchST.AddTransition(attack, true, 0);
            manual.AddStateTransition(searchST);

            AIStateTransitionTime wait = new AIStateTransitionTime(0.3f);
            wait.AddTransition(manual, true, 0);
            manual.AddStateTransition(wait);

            AIStateFindEnemyForPlayer afep = new AIStateFindEnemyForPlayer(this, "Find enemy for player", null, outRangeDistance, true, wantConditionAttack);
            manual.AddState(afep);

            AIStateCommandAttack aca = new AIStateCommandAttack(this, true, true);
            seqToMove.AddCommand(aca);

            AIStateCommandAttack aca2 = new AIStateCommandAttack(this, false, false);
            attack.AddCommand(aca2);

            preferedAI = root;

            if (isAttackClickSkill)
            {
                attackAutoAI = preferedAI;
            }
            else
            {
                runAI = preferedAI;
            }           
        }

        // Saves the current group so that a call with set false, SetAutoAttack or the next press
        // can restore it.
        manualAI = aiStateGroup;
        SetAIStateMachine(preferedAI);
        RefreshSomeAIMachine();
    }

    /// <summary>
    /// Ends the semi-automatic AI and returns to manualAI.
    /// </summary>
    protected override void UseSkillAround(bool changeState = true)
    {
        if(Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Use skill around!!!!! " + name);
        }

        SetSemiAutoAI(false);
    }

    /// <summary>
    /// Same as UseSkillAround, and always returns false.
    /// </summary>
    protected override bool AttackAroundBody(bool changeState = true)
    {
        SetSemiAutoAI(false);

        return false;
    }

    /// <summary>
    /// Ignores a repeat of the current value. In both directions it stops the attack button mode
    /// and leaves the semi-automatic AI first, so that manualAI holds the real manual group.
    /// Turning auto on saves that group and runs the auto graph; turning it off restores the group
    /// and makes a running attack cancelable.
    /// </summary>
    public override void SetAutoAttack(bool auto)
    {
        if(isAutoAttack == auto)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("return because same state=" + isAutoAttack);
            return;
        }

        isAutoAttack = auto;

        SetAttackButtonMode(AttackButtonMode.STOP);

        if(Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("change auto attack to " + auto);
        }

        SetSemiAutoAI(false);

        if (auto)
        {
            manualAI = aiStateGroup;

            CreateAutoAI();
            
            SetAIStateMachine(autoAI);
        }
        else
        {
            if (manualAI != null)
            {
                SetAIStateMachine(manualAI);

                manualAI = null;

                if (CheckState(AbstractLogic.LogicState.ATTACKING))
                {
                    IsCancelableNow(true);
                }
            }
        }
    }

    /// <summary>
    /// A non-zero missionItemNameID counts as a COLLECT mission step, reported only by the local
    /// player. Revive and rebirth potions mark their UI prop as owned.
    /// </summary>
    public override void AddInstanceItem(InGameItemType t, int count = 1, int missionItemNameID = 0)
    {
        base.AddInstanceItem(t, count, missionItemNameID);

        if(missionItemNameID != 0)
        {
            if(networkObject.IsMyCharacter() == true)
            {
                stageObject.CompleteMissionByID(CompleteType.COLLECT, missionItemNameID);
            }
        }

        if (t == InGameItemType.IT_REVIVE_POTION)
        {
            inGameUIControl.SetPropOwned(InGameUIControl.PROP_TYPE.REVIVE_POTION, true);
        }
        else if (t == InGameItemType.IT_REBIRTH_POTION)
        {
            inGameUIControl.SetPropOwned(InGameUIControl.PROP_TYPE.REBIRTH_POTION, true);
        }
    }

    /// <summary>
    /// UI props are removed only when the base removal succeeded.
    /// </summary>
    public override bool RemoveInstanceItem(InGameItemType t, int count = 1)
    {
        bool check = base.RemoveInstanceItem(t, count);

        if (check)
        {
            if (t == InGameItemType.IT_REVIVE_POTION)
            {
                inGameUIControl.RemoveProp(InGameUIControl.PROP_TYPE.REVIVE_POTION);
            }
            else if (t == InGameItemType.IT_REBIRTH_POTION)
            {
                inGameUIControl.RemoveProp(InGameUIControl.PROP_TYPE.REBIRTH_POTION);
            }
        }

        return check;
    }

    /// <summary>
    /// Returns the PlayerLogic on the actor, or the owner of a PartnerLogic on it, or null when
    /// neither is present.
    /// </summary>
    public static PlayerLogic GetOwnerPlayer(GameObject actor)
    {
        PlayerLogic logic = actor.GetComponent<PlayerLogic>();
        if(logic == null)
        {
            PartnerLogic pl = actor.GetComponent<PartnerLogic>();
            if(pl)
            {
                logic = pl.GetOwner();
            }
        }
        return logic;
    }

    /// <summary>
    /// Reports whether any partner other than me holds target in its state variable varName. Null
    /// variables are skipped, and the result is false before any partner exists.
    /// </summary>
    public bool IsAlreadyAnotherPartnerDoing(string varName, AbstractLogic target, AbstractLogic me)
    {
        if(partnerLists == null)
        {
            return false;
        }

        foreach (var pair in partnerLists)
        {
            foreach(PartnerLogic logic in pair.Value)
            {
                if(logic != me)
                {
                    object obj = logic.GetStateVariable(varName);

                    if (obj == null)
                    {
                        continue;
                    }

                    AbstractLogic his = (AbstractLogic)obj;
                    if (his == target)
                    {
                        return true;
                    }
                }
                
            }
        }

        return false;
    }

    /// <summary>
    /// HP is set to MAX_HP * HPRatio rounded up and shared; for example, 333 * 0.5 = 166.5 becomes
    /// 167.
    /// </summary>
    public override void Revive(float HPRatio = 1f, int skillID = 0)
    {
        base.Revive(HPRatio, skillID);

        parameter.ClearStatus(0);
        SetHP(Mathf.CeilToInt(parameter.MAX_HP * HPRatio), true);

        CameraSmoothRotate cameraSmooth = Camera.main.GetComponent<CameraSmoothRotate>();
        if (cameraSmooth != null)
        {
            cameraSmooth.CloseUpToTarget(false);
        }

        inGameUIControl.SkillManager.RefreshRevivedPropSlot();
        AbstractSingleton<Sound>.Instance.PlayEffectSound(gameObject, CONSTANTS.SOUND_REVIVAL, 1f, 1f);
        PlayReviveEffect();
    }

    /// <summary>
    /// Hides or shows all pets and partners. Whether showing or hiding, alerts are turned off and
    /// effects are removed first, and partners are switched to idle-only AI.
    /// </summary>
    public void ShowAllPetsAndPartners(bool show)
    {
        if (petlist != null)
        {
            if (petlist.Count > 0)
            {
                foreach (GameObject pet in petlist)
                {
                    AbstractLogic al = pet.GetComponent<AbstractLogic>();
                    if (al != null)
                    {
                        al.SetDontAlert(true);
                        al.RemoveAllEffects(); // if additional effect is applied, it blocks fadeout
                    }

                    pet.SetActive(show);
                }
            }
        }

        if (partnerLists != null)
        {
            if (partnerLists.Count > 0)
            {
                foreach (KeyValuePair<int, List<PartnerLogic>> d in partnerLists)
                {
                    foreach (PartnerLogic logic in d.Value)
                    {
                        logic.SetDontAlert(true);

                        logic.RemoveAllEffects();

                        logic.CreateIdleAIOnly(true);
                        logic.gameObject.SetActive(show);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Teleports pets, then partners, onto a ring of the given radius around the player, facing the
    /// player's forward, and returns how many were placed. The angle is eachAngle * (i - (count -
    /// 1) / 2), with eachAngle = 360 / max(1, count - 1). A single object gets angle 0 and lands
    /// directly behind the player at the given radius.
    /// </summary>
    public int PlacePetsAroundPlayer(float radius, bool forEndScene = true)
    {
        List<GameObject> preference = new List<GameObject>();

        if (petlist != null)
        {
            if (petlist.Count > 0)
            {
                preference.AddRange(petlist);
            }
        }

        if (partnerLists != null)
        {
            if (partnerLists.Count > 0)
            {
                foreach (KeyValuePair<int, List<PartnerLogic>> d in partnerLists)
                {
                    foreach (PartnerLogic logic in d.Value)
                    {
                        preference.Add(logic.gameObject);
                    }
                }
            }
        }

        if (preference.Count > 0)
        {
            float eachAngle = 360f / Mathf.Max(1, (preference.Count - 1));
            for (int i = 0; i < preference.Count; ++i)
            {
                float angle = eachAngle * (i - (preference.Count - 1)*0.5f);
                Quaternion q = Quaternion.AngleAxis(angle, Vector3.up);
                GameObject obj = preference[i];
                Vector3 newPosition = GetTransform().position - q * GetTransform().forward * radius;

                AbstractLogic al = obj.GetComponent<AbstractLogic>();
                obj.SetActive(true);
                
                // Objects in IDLE or BE_AGGRO are made cancelable before they are moved.
                if ((int)al.GetNetworkState() == (int)AbstractLogic.LogicState.IDLE || (int)al.GetNetworkState() == (int)AbstractLogic.LogicState.BE_AGGRO)
                {
                    al.IsCancelableNow(true);
                }

                al.GetTransform().position = newPosition;
                al.GetTransform().forward = GetTransform().forward;

                // For end scenes, each object runs with duration (i + 1) * 0.1, so the first gets
                // 0.1 s and the third 0.3 s. It also plays a happy effect and gets the right-hand
                // weapon item.
                if(forEndScene)
                {
                    ActionObject counterA = obj.GetComponent<ActionObject>();
                    if(counterA)
                    {
                        ActionIndex action = ActionIndex.Run;
                        float du = (i + 1) * 0.1f;
                        counterA.SetMotionSpeed(action, GameDB.ActionDurationType.TO_REACH_GIVEN_DURATION, du);
                        ActionObject.SetActionResult result = counterA.SetAction(action, false, false, 0, false, 0, null, 0, 0, 0, null, 0);
                    }

                    if(al)
                    {
                        al.PlayHappyEffect();
                    }

                    AppearanceObject appo = obj.GetComponent<AppearanceObject>();
                    if(appo)
                    {
                        appo.AddItemData(Definitions.GetItemID(ItemPart.WEAPON_RIGHT), false);
                    }

                }
            }
        }

        return preference.Count;
    }

    /// <summary>
    /// Uses the same ring as PlacePetsAroundPlayer around a given center and forward. Objects walk
    /// there with MoveToDestination, only those in IDLE move, and the total count is returned.
    /// </summary>
    public int GoToPetsAroundCenter(Vector3 center, Vector3 forward, float radius)
    {
        List<GameObject> preference = new List<GameObject>();

        if (petlist != null)
        {
            if (petlist.Count > 0)
            {
                preference.AddRange(petlist);
            }
        }

        if (partnerLists != null)
        {
            if (partnerLists.Count > 0)
            {
                foreach (KeyValuePair<int, List<PartnerLogic>> d in partnerLists)
                {
                    foreach (PartnerLogic logic in d.Value)
                    {
                        preference.Add(logic.gameObject);
                    }
                }
            }
        }

        if (preference.Count > 0)
        {
            float eachAngle = 360f / Mathf.Max(1, (preference.Count - 1));
            for (int i = 0; i < preference.Count; ++i)
            {
                float angle = eachAngle * (i - (preference.Count - 1) * 0.5f);
                Quaternion q = Quaternion.AngleAxis(angle, Vector3.up);
                GameObject obj = preference[i];
                Vector3 newPosition = center - q * forward * radius;

                AbstractLogic al = obj.GetComponent<AbstractLogic>();

                if (al.CheckState(AbstractLogic.LogicState.IDLE))
                {
                    bool moved = al.MoveToDestination(newPosition, false, 0f, false);
                }
            }
        }

        return preference.Count;
    }

    /// <summary>
    /// False when there is no stage and during cut scenes.
    /// </summary>
    public override bool CanBeAttacked()
    {
        if (stageObject != null)
        {
            return stageObject.IsNowCutScene() == false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Finds up to maxCount targets of the type and fits the reusable arrow list to them: surplus
    /// entries are reset but kept, new ones are appended, and the first list.Count entries get the
    /// new targets. For example, 5 entries and 3 targets reset entries 3 and 4. An empty search
    /// resets every entry of the type.
    /// </summary>
    private void CheckTargetsDirectionBody(ComponentType type, float distance, int maxCount)
    {
        Vector3 startPoint = GetTransform().position;

        List<NetworkObject> list = stageObject.SearchTargetPair(type, ref startPoint, 40f, distance, maxCount, MonsterLogic.MobType.PASSTHROUGH_BOX, true);
        List<MobArrowData> mobArrowList;
        if (list != null && list.Count > 0)
        {
            if (!mobArrowTargets.TryGetValue(type, out mobArrowList))
            {
                mobArrowList = new List<MobArrowData>();
                mobArrowTargets[type] = mobArrowList;
            }

            if (mobArrowList.Count > list.Count)
            {
                for (int i = list.Count; i < mobArrowList.Count; ++i)
                {
                    mobArrowList[i].Reset();
                }
            }
            else if (mobArrowList.Count < list.Count)
            {
                for (int i = mobArrowList.Count; i < list.Count; ++i)
                {
                    MobArrowData md = new MobArrowData(type);
                    mobArrowList.Add(md);
                }
            }

            for (int i = 0; i < list.Count; ++i)
            {
                MobArrowData md = mobArrowList[i];
                md.SetTarget(list[i]);
            }
        }
        else
        {
            // clear case
            if (mobArrowTargets.TryGetValue(type, out mobArrowList))
            {
                foreach (MobArrowData md in mobArrowList)
                {
                    md.Reset();
                }
            }
        }
    }

    /// <summary>
    /// Stamps the scan time and scans overlap targets within 20 for at most 5 arrows.
    /// UpdateTargetsDirection shows them only while this keeps being called.
    /// </summary>
    public void CheckTargetsDirection()
    {
        lastUpdateMobArrowTime = AbstractSingleton<MainManager>.Instance.GetTime();
        CheckTargetsDirectionBody(ComponentType.CT_OVERLAP, 20, 5);
    }

    /// <summary>
    /// Shown arrows get consecutive widget indices across all types, and widgets past the last
    /// index are hidden. More than 1/15 s (about 0.067 s) after the last scan, the stamp is cleared
    /// and every arrow is reset, so the arrows disappear unless CheckTargetsDirection is called
    /// again within that window.
    /// </summary>
    public void UpdateTargetsDirection()
    {
        if(lastUpdateMobArrowTime == 0 || stageObject.IsNowCutScene() == true)
        {
            return;
        }

        if (AbstractSingleton<MainManager>.Instance.GetTime() - lastUpdateMobArrowTime < 1/15f)
        {
            int mobArrowIndex = 0;
            foreach (var pair in mobArrowTargets)
            {
                for (int i = 0; i < pair.Value.Count; ++i)
                {
                    MobArrowData md = pair.Value[i];
                    md.UpdateDirection(mobArrowIndex, this);

                    mobArrowIndex += 1;
                }
            }

            for (int i = mobArrowIndex; i < inGameUIControl.GetWidgets().Length; ++i)
            {
                inGameUIControl.HideAlarmBody(inGameUIControl.GetWidgets()[i], true);
            }
        }
        else
        {
            lastUpdateMobArrowTime = 0;

            foreach (var pair in mobArrowTargets)
            {
                for (int i = 0; i < pair.Value.Count; ++i)
                {
                    MobArrowData md = pair.Value[i];
                    md.Reset();
                }
            }
        }
    }

    /// <summary>
    /// Restores the previous wall and makes the new one transparent, adding a TransparentObject
    /// when it is missing. Passing the current object does nothing, and passing null only restores
    /// the previous wall.
    /// </summary>
    private void SetBlockedObject(GameObject obj)
    {
        if(blockedTargetObject != obj)
        {
            if (blockedTargetObject != null)
            {
                blockedTargetObject.GetComponent<TransparentObject>().StartTransparent(1, 0, true);
                if(Logger.ENABLE_LOG)
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("Restore blocked1 :" + blockedTargetObject);
                }
            }

            if(Logger.ENABLE_LOG)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Set blocked1 :" + obj);
            }
            blockedTargetObject = obj;
            if (blockedTargetObject != null)
            {
                TransparentObject tp = blockedTargetObject.GetComponent<TransparentObject>();
                if (tp == null)
                {
                    tp = blockedTargetObject.AddComponent<TransparentObject>();
                }
                tp.StartTransparent(0, 0, false);
            }
        }
    }

    // cast ray from main camera to current position.
    // if static object is blocking the way, make it transparent
    void CheckBlockedStaticObjects()
    {
        if(stageObject != null)
        {
            if (stageObject.IsNowCutScene() == false)
            {
                if (networkObject.IsMyCharacter() == true)
                {
                    if (mainCamera == null)
                    {
                        mainCamera = GameObject.Find(CONSTANTS.MAIN_CAMERA);
                    }
                    if (null != mainCamera)
                    {
                        RaycastHit hit;
                        Vector3 pos = GetTransform().position;

                        // Aims at a point 1.5 half-heights above the player's position. Only
                        // colliders on the DEFAULT layer count as blocking.
                        pos.y += GetHalfHeight() * 1.5f;
                        Vector3 fromCameraToMe = pos - mainCamera.transform.position;
                        if (Physics.Raycast(mainCamera.transform.position, fromCameraToMe.normalized, out hit, fromCameraToMe.magnitude, 1 << (int)Definitions.LAYER.DEFAULT))
                        {
                            // in wall
                            SetBlockedObject(hit.collider.gameObject);
                        }
                        else if (blockedTargetObject != null)
                        {
                            SetBlockedObject(null);
                        }
                    }
                    
                }
            }

            // Rescheduled every 3 seconds while a stage exists, including during cut scenes and
            // for remote players, for whom the check itself is skipped.
            Invoke("CheckBlockedStaticObjects", 3.0f);
        }
    }

    /// <summary>
    /// For the local player in a stage, passes the number of targets hit to UpdateRengenCount. Any
    /// key in checkPartnerWillBeTarget whose target differs from the first hit target re-selects
    /// its own current target.
    /// </summary>
    protected override void AfterReceiveAttack(ActionIndex attackAction, List<AbstractLogic> targets)
    {
        if(targets != null)
        {
            if (targets.Count > 0)
            {
                if (networkObject.IsMyCharacter() == true)
                {
                    if(stageObject != null)
                    {
                        stageObject.UpdateRengenCount(targets.Count);
                    }
                }

                // check partner
                if (checkPartnerWillBeTarget != null)
                {
                    AbstractLogic mainTarget = targets[0];
                    foreach (var pair in checkPartnerWillBeTarget)
                    {
                        if (pair.Key.GetTarget() != mainTarget)
                        {
                            pair.Key.SelectTargetObject(pair.Key.GetTarget(), false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads Req_Class of the right-hand weapon: 1 gives true and any other value false, and a
    /// weapon missing from GameDB also gives true. The result picks the hit sound set.
    /// </summary>
    public override bool IsMale()
    {
        int item = equipment.GetEquipmentItemSerialNumber(ItemPart.WEAPON_RIGHT);
        GameDB.Items gi;
        if(AbstractSingleton<GameDB>.Instance.GetData(item, out gi, false))
        {
            return gi.Req_Class == 1;
        }

        return true;
    }

    /// <summary>
    /// Per-slot potion data gathered by RefreshPotion before the actions are registered; count is
    /// the capped number of uses.
    /// </summary>
    private sealed class UsingPotionData
    {
        public CommonItem itemData;
        public string potionIcon;
        public int count;
        public int skillID;
        public ActionIndex action;
        public string effectResource;
        public string sound;
        public int potionSlot;

        public UsingPotionData(CommonItem i, string icon, int cnt, int skill, ActionIndex act, string effect, string snd, int potionSlot)
        {
            itemData = i;
            potionIcon = icon;
            count = cnt;
            skillID = skill;
            action = act;
            effectResource = effect;
            sound = snd;
            this.potionSlot = potionSlot;
        }
    }

    /// <summary>
    /// One direction arrow: its target, its type, the widget index from the last update (-1 before
    /// any update), and whether that widget is shown.
    /// </summary>
    private sealed class MobArrowData
    {
        public NetworkObject target;
        public ComponentType type;
        public bool shown;
        public int mobArrowIndex = -1;

        public MobArrowData(ComponentType type)
        {
            this.type = type;
            mobArrowIndex = -1;
        }

        public void SetTarget(NetworkObject target)
        {
            this.target = target;
        }

        /// <summary>
        /// Clears the target, and hides the widget only if it was shown and its index is valid.
        /// </summary>
        public void Reset()
        {
            target = null;
            var gameUI = AbstractSingleton<MainManager>.Instance.gameUI;
            if (gameUI != null)
            {
                if (gameUI.GetWidgets() != null && 0 <= mobArrowIndex)
                {
                    if (mobArrowIndex < gameUI.GetWidgets().Length && shown)
                    {
                        gameUI.HideAlarmBody(gameUI.GetWidgets()[mobArrowIndex], true);
                    }
                }
            }
            shown = false;
        }

        /// <summary>
        /// Points the given widget at the target on the ground plane. A missing or dead target, or
        /// a missing UI, resets the arrow instead.
        /// </summary>
        public void UpdateDirection(int index, PlayerLogic owner)
        {
            mobArrowIndex = index;
            var gameUI = AbstractSingleton<MainManager>.Instance.gameUI;
            if (target != null && !target.GetLogic().IsDead() && gameUI != null && gameUI.GetWidgets() != null)
            {
                Vector3 direction = target.GetTransform().position - owner.GetTransform().position;
                direction.y = 0;
                direction.Normalize();

                if (0 <= mobArrowIndex && mobArrowIndex < gameUI.GetWidgets().Length)
                {
                    shown = true;
                    gameUI.ShowAlarmBody(gameUI.GetWidgets()[mobArrowIndex], direction, null, false, false);
                }
            }
            else
            {
                Reset();
            }
        }
    }
}
