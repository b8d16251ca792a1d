/*
 * Builds the local player's stage as the MoveNext of a two-step iterator nested in StageObject.
 * The first step reads stage data and the scene root and records network IDs and off-mesh link
 * pairs. It then sets up the booth and missions, and in client-only runs a test player. It
 * creates, places and registers the local player, spawns partners and portal effects, preloads
 * scene resources and marks the stage loaded, then yields a WaitForSeconds. The second step, run
 * after that wait, updates the initializing flag and the nav indicator and logs the player's gear
 * stats. Nearly every write lands on the owning StageObject, whose OnMyPlayerCreated and
 * OnStageReady callbacks run at fixed points in this order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class StageObject : AbstractGlobalInstanceWithMission<StageObject>
{
    private sealed partial class InitStageIterator : System.IDisposable, System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<object>
    {
        /// <summary>
        /// Each call runs one step, chosen by the state held on entry; any state other than 0 or 1
        /// goes straight to the final return.
        /// </summary>
        public bool MoveNext()
        {
            // The entry state is copied before the field is overwritten, so the switch still
            // dispatches on the step the caller reached.
            uint a = (uint)state;
            state = EncryptedValues.GetInt(186370);
            switch (a)
            {
                case 0:
                    // The mission title is resolved from the stage description ID through GameDB's
                    // text table.
                    owner.mainMissionTitle = AbstractSingleton<GameDB>.Instance.GetText(owner.stageData.StageDescID);
                    // rootObject is cleared before the lookup, so a failed GameObject.Find leaves
                    // null here rather than an earlier stage's root.
                    owner.rootObject = null;
                    owner.rootObjectName = rootName;
                    owner.rootObject = UnityEngine.GameObject.Find(rootName);
                    // networkObjects is used twice: for the ID scan below and later by
                    // InitCarriedObjectByNetworkObjects.
                    networkObjects = owner.rootObject.GetComponentsInChildren<NetworkObject>();
                    owner.nextNetworkID = EncryptedValues.GetInt(186374);
                    networkObjectArray = networkObjects;
                    networkObjectIndex = EncryptedValues.GetInt(186378);
                    // nextNetworkID ends no lower than any scene object's index plus the looked-up
                    // offset. For example, objects at indices 3 and 9 leave it at the maximum of
                    // its start value, 3 plus the offset and 9 plus the offset.
                    while (networkObjectIndex < networkObjectArray.Length)
                    {
                        networkObject = networkObjectArray[networkObjectIndex];
                        owner.nextNetworkID = UnityEngine.Mathf.Max(owner.nextNetworkID, NUID.ToIndex(networkObject.networkID) + EncryptedValues.GetInt(186382));
                        networkObjectIndex = networkObjectIndex + EncryptedValues.GetInt(186386);
                    }
                    offMeshLinks = owner.rootObject.GetComponentsInChildren<UnityEngine.OffMeshLink>();
                    // Off-mesh links are read only when at least one exists and its count exceeds
                    // the looked-up threshold.
                    if (offMeshLinks != null && offMeshLinks.Length > EncryptedValues.GetInt(186390))
                    {
                        offMeshLinkArray = offMeshLinks;
                        offMeshLinkIndex = EncryptedValues.GetInt(186394);
                        while (offMeshLinkIndex < offMeshLinkArray.Length)
                        {
                            offMeshLink = offMeshLinkArray[offMeshLinkIndex];
                            // Each link is stored in both directions. A link from A to B adds A→B
                            // and B→A, and if a later link also touches A, its entry for A
                            // overwrites the earlier one.
                            owner.offMeshLinkPairs[offMeshLink.startTransform.gameObject] = offMeshLink.endTransform.gameObject;
                            owner.offMeshLinkPairs[offMeshLink.endTransform.gameObject] = offMeshLink.startTransform.gameObject;
                            offMeshLinkIndex = offMeshLinkIndex + EncryptedValues.GetInt(186398);
                        }
                    }
                    // info holds the booth pose, camera values, spawn transform and every test
                    // setting read below.
                    info = owner.currentInfo;
                    // Every stageSettings check in this method treats a null stageSettings as
                    // enabled.
                    if (owner.stageSettings == null || owner.stageSettings.FetchSendInitialPack())
                    {
                        owner.InitCarriedObjectByNetworkObjects(enterInfo, networkObjects);
                    }
                    // A booth already in the scene with a TeleportObject is used as is. The prefab
                    // is instantiated only while boothTeleport is still null after this lookup.
                    boothObject = UnityEngine.GameObject.Find(EncryptedStrings.Get(251603));
                    if (boothObject != null)
                    {
                        owner.boothTeleport = boothObject.GetComponent<TeleportObject>();
                    }
                    if (owner.boothTeleport == null)
                    {
                        if (owner.stageSettings == null || owner.stageSettings.IsSendInitialPackForBooth())
                        {
                            boothPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_BOOTH, typeof(UnityEngine.GameObject), EncryptedValues.GetInt(186402) != 0, null) as UnityEngine.GameObject;
                            boothInstance = UnityEngine.Object.Instantiate(boothPrefab) as UnityEngine.GameObject;
                            // The instance is parented under the stage root and placed with the
                            // booth position and rotation from info, so it lives in the root's
                            // hierarchy.
                            boothInstance.transform.parent = owner.rootObject.transform;
                            boothInstance.transform.position = info.boothPos;
                            boothInstance.transform.eulerAngles = info.boothRot;
                            owner.boothTeleport = boothInstance.GetComponent<TeleportObject>();
                        }
                    }
                    // The proceeding mission list is emptied before any AddMission call in this
                    // step.
                    owner.m_listProceedingMission.Clear();
                    if (owner.mapID != EncryptedValues.GetInt(186406))
                    {
                        // Main missions are added only when mapID differs from the looked-up
                        // value, and each added mission type is logged as a warning.
                        bool hasMissions = owner.stageData.IsMissionIncludeMandatory(EncryptedValues.GetInt(186410) != 0, out mainMissions);
                        mainMissionEnumerator = mainMissions.GetEnumerator();
                        // The enumerator is disposed in finally, so it is released even if
                        // AddMission throws partway through.
                        try
                        {
                            while (mainMissionEnumerator.MoveNext())
                            {
                                mainMission = mainMissionEnumerator.Current;
                                owner.AddMission(new MissionManager.MissionResult(mainMission));
                                AbstractSingleton<Logger>.Instance.LOG_WARNING(EncryptedStrings.Get(251626) + mainMission.missionType);
                            }
                        }
                        finally
                        {
                            ((System.IDisposable)mainMissionEnumerator).Dispose();
                        }
                    }
                    // Client-only runs take extra missions from a second IsMissionIncludeMandatory
                    // query. Otherwise a nonzero enterInfo.subMission selects one mission by ID
                    // through FindMissionMain.
                    if (AbstractSingleton<MainManager>.Instance.clientOnly)
                    {
                        if (owner.stageData.IsMissionIncludeMandatory(EncryptedValues.GetInt(186414) != 0, out testMissions))
                        {
                            testMissionEnumerator = testMissions.GetEnumerator();
                            try
                            {
                                while (testMissionEnumerator.MoveNext())
                                {
                                    testMission = testMissionEnumerator.Current;
                                    owner.AddMission(new MissionManager.MissionResult(testMission));
                                    AbstractSingleton<Logger>.Instance.LOG_WARNING(EncryptedStrings.Get(251665) + testMission.missionType);
                                }
                            }
                            finally
                            {
                                ((System.IDisposable)testMissionEnumerator).Dispose();
                            }
                        }
                    }
                    else if (enterInfo.subMission != 0)
                    {
                        if (owner.stageData.FindMissionMain(enterInfo.subMission, out subMission))
                        {
                            owner.AddMission(new MissionManager.MissionResult(subMission));
                            AbstractSingleton<Logger>.Instance.LOG_WARNING(EncryptedStrings.Get(251665) + subMission.missionType);
                        }
                    }
                    // The isGstar branch only sets the player level from info and takes precedence
                    // over the client-only test player setup below.
                    if (AbstractSingleton<MainManager>.Instance.isGstar)
                    {
                        Network.Instance.GetMyInfo().level = info.testPlayerLevel;
                        owner.levelSync.SetPlayerLevel(info.testPlayerLevel);
                    }
                    else if (AbstractSingleton<MainManager>.Instance.clientOnly && info.testPlayerClass > EncryptedValues.GetInt(186418))
                    {
                        // Client-only runs with testPlayerClass above the looked-up threshold
                        // build a test Player of that class. SetLoginInfo installs it at the end
                        // of this branch.
                        testPlayer = MainManager.GetAnyPlayerInfo(info.testPlayerClass, EncryptedValues.GetInt(186422), EncryptedValues.GetInt(186426), EncryptedValues.GetInt(186430), EncryptedValues.GetInt(186434) != 0, null);
                        testPlayer.level = info.testPlayerLevel;
                        // Fusion and doctor data come from the current login info, so the test
                        // player carries the real account's values for them.
                        testPlayer.fusion_id = Network.Instance.GetMyInfo().fusion_id;
                        testPlayer.fusion_exp = Network.Instance.GetMyInfo().fusion_exp;
                        testPlayer.doctor_ids = Network.Instance.GetMyInfo().doctor_ids;
                        testPlayer.doctor_exps = Network.Instance.GetMyInfo().doctor_exps;
                        owner.levelSync.SetPlayerLevel(testPlayer.level);
                        // testItems starts with the player's existing items, gains the potion item
                        // below and becomes testPlayer.items.
                        testItems = new System.Collections.Generic.List<CommonItem>();
                        if (testPlayer.items != null)
                        {
                            ownedItems = testPlayer.items;
                            itemIndex = EncryptedValues.GetInt(186438);
                            while (itemIndex < ownedItems.Length)
                            {
                                ownedItem = ownedItems[itemIndex];
                                testItems.Add(ownedItem);
                                itemIndex = itemIndex + EncryptedValues.GetInt(186442);
                            }
                        }
                        // A skill is kept only if GameDB knows it and its Req_Class is 0 or equals
                        // the class's Class; each rejected ID is logged with its Req_Class. For
                        // skills [A, B] where B needs another class, both skill arrays and
                        // info.testSkillID end up as [A].
                        if (info.testSkillID != null && info.testSkillID.Length > EncryptedValues.GetInt(186446))
                        {
                            bool hasClassInfo = AbstractSingleton<GameDB>.Instance.GetData(testPlayer.byClass, out classInfo, EncryptedValues.GetInt(186450) != 0);
                            skillIDs = new System.Collections.Generic.List<ushort>();
                            validTestSkillIDs = new System.Collections.Generic.List<int>();
                            testSkillIDs = info.testSkillID;
                            skillIndex = EncryptedValues.GetInt(186454);
                            for (; skillIndex < testSkillIDs.Length; skillIndex = skillIndex + EncryptedValues.GetInt(186478))
                            {
                                skillID = testSkillIDs[skillIndex];
                                if (AbstractSingleton<GameDB>.Instance.GetData(skillID, out skillInfo))
                                {
                                    if (skillInfo.Req_Class == 0 || skillInfo.Req_Class == classInfo.Class)
                                    {
                                        // IDs are narrowed to ushort for the player's arrays,
                                        // while the int list keeps the value written back into
                                        // info.
                                        skillIDs.Add((ushort)skillID);
                                        validTestSkillIDs.Add(skillID);
                                        continue;
                                    }
                                }
                                Logger logger = AbstractSingleton<Logger>.Instance;
                                object[] parts = new object[EncryptedValues.GetInt(186458)];
                                parts[EncryptedValues.GetInt(186462)] = EncryptedStrings.Get(251702);
                                parts[EncryptedValues.GetInt(186466)] = skillID;
                                parts[EncryptedValues.GetInt(186470)] = EncryptedStrings.Get(251767);
                                parts[EncryptedValues.GetInt(186474)] = skillInfo.Req_Class;
                                logger.LOG_ERROR(string.Concat(parts));
                            }
                            // ToArray gives skillIDs and activeSkillIDs separate arrays, so
                            // changing one leaves the other as it is.
                            testPlayer.skillIDs = skillIDs.ToArray();
                            testPlayer.activeSkillIDs = skillIDs.ToArray();
                            info.testSkillID = validTestSkillIDs.ToArray();
                        }
                        // SortSkills runs even without test skills, on whatever skill arrays
                        // GetAnyPlayerInfo produced.
                        testPlayer.SortSkills();
                        // Both potion arrays are sized by potionMaxSlot, and slot i maps to index
                        // i. With three slots, for example, potion_slot becomes [0, 1, 2]. Every
                        // potion_invenslot entry starts at the same looked-up value.
                        testPlayer.potionMaxSlot = (byte)EncryptedValues.GetInt(186482);
                        testPlayer.potion_slot = new byte[testPlayer.potionMaxSlot];
                        testPlayer.potion_invenslot = new byte[testPlayer.potionMaxSlot];
                        potionIndex = EncryptedValues.GetInt(186486);
                        while (potionIndex < testPlayer.potionMaxSlot)
                        {
                            testPlayer.potion_slot[potionIndex] = (byte)potionIndex;
                            testPlayer.potion_invenslot[potionIndex] = (byte)EncryptedValues.GetInt(186490);
                            potionIndex = potionIndex + EncryptedValues.GetInt(186494);
                        }
                        // One potion item is built with a looked-up slot, item ID and count and
                        // added to testItems. Its slot is then written into two potion_invenslot
                        // entries so those entries refer to it.
                        potionItem = new CommonItem();
                        potionItem.Init(EncryptedValues.GetInt(186498) != 0);
                        potionItem.slot = (byte)EncryptedValues.GetInt(186502);
                        potionItem.itemid = EncryptedValues.GetInt(186506);
                        potionItem.count = (short)EncryptedValues.GetInt(186510);
                        testItems.Add(potionItem);
                        testPlayer.potion_invenslot[EncryptedValues.GetInt(186514)] = potionItem.slot;
                        testPlayer.potion_invenslot[EncryptedValues.GetInt(186518)] = potionItem.slot;
                        testPlayer.items = testItems.ToArray();
                        Network.Instance.SetLoginInfo(testPlayer);
                    }
                    // The local player is created on every path; the test equipment block below
                    // reads its InventoryBox.
                    myPlayerObject = MainManager.CreateMyPlayer(EncryptedValues.GetInt(186522) != 0);
                    // This repeats the test-player condition above. The weapon is applied only if
                    // GameDB has it and its Req_Class equals the player's class. Every other
                    // nonzero part ID is copied without a class check.
                    if (AbstractSingleton<MainManager>.Instance.clientOnly && info.testPlayerClass > EncryptedValues.GetInt(186526))
                    {
                        inventory = myPlayerObject.GetComponent<InventoryBox>();
                        if (inventory != null)
                        {
                            if (info.testWEAPONID != 0)
                            {
                                if (AbstractSingleton<GameDB>.Instance.GetData(info.testWEAPONID, out weaponInfo, EncryptedValues.GetInt(186530) != 0))
                                {
                                    if (weaponInfo.Req_Class == Network.Instance.GetMyInfo().byClass)
                                    {
                                        inventory.testWEAPONID = info.testWEAPONID;
                                    }
                                }
                            }
                            if (info.testWEAPON_PART1ID != 0)
                            {
                                inventory.testWEAPON_PART1ID = info.testWEAPON_PART1ID;
                            }
                            if (info.testWEAPON_PART2ID != 0)
                            {
                                inventory.testWEAPON_PART2ID = info.testWEAPON_PART2ID;
                            }
                            if (info.testWEAPON_PART3ID != 0)
                            {
                                inventory.testWEAPON_PART3ID = info.testWEAPON_PART3ID;
                            }
                            if (info.testSHEILDID != 0)
                            {
                                inventory.testSHEILDID = info.testSHEILDID;
                            }
                            if (info.testGOGGLESID != 0)
                            {
                                inventory.testGOGGLESID = info.testGOGGLESID;
                            }
                            if (info.testBELTID != 0)
                            {
                                inventory.testBELTID = info.testBELTID;
                            }
                            if (info.testSHOESID != 0)
                            {
                                inventory.testSHOESID = info.testSHOESID;
                            }
                            if (info.testNECKID != 0)
                            {
                                inventory.testNECKID = info.testNECKID;
                            }
                            if (info.testBRACERID != 0)
                            {
                                inventory.testBRACERID = info.testBRACERID;
                            }
                            if (info.testRINGID != 0)
                            {
                                inventory.testRINGID = info.testRINGID;
                            }
                            if (info.testSUITID != 0)
                            {
                                inventory.testSUITID = info.testSUITID;
                            }
                            if (info.testHELMETID != 0)
                            {
                                inventory.testHELMETID = info.testHELMETID;
                            }
                        }
                    }
                    // defaultFogDensity captures RenderSettings.fogDensity as the stage starts.
                    owner.defaultFogDensity = RenderSettings.fogDensity;
                    // When the main camera has no CameraSmoothRotate, camera setup, blur and the
                    // camera target below are all skipped.
                    cameraRotate = UnityEngine.Camera.main.GetComponent<CameraSmoothRotate>();
                    if (cameraRotate != null)
                    {
                        cameraRotate.Enabled = EncryptedValues.GetInt(186534) != 0;
                        // setDefault runs first, so the info values set next replace the defaults
                        // instead of being reset by them.
                        cameraRotate.setDefault();
                        cameraRotate.wantedRotationAngle = info.cameraAngle;
                        // Wanted and current angle both get info.cameraAngle, so the two start
                        // equal.
                        cameraRotate.currentRotationAngle = info.cameraAngle;
                        cameraRotate.distance = info.cameraDistance;
                        cameraRotate.height = info.cameraHeight;
                        UnityEngine.Camera.main.fieldOfView = info.cameraFOV;
                        owner.cameraAngle = info.cameraAngle;
                        if (owner.stageSettings == null || owner.stageSettings.IsBloomActive())
                        {
                            owner.InitializeBlur();
                        }
                        AbstractSingleton<Logger>.Instance.LOG_WARNING(EncryptedStrings.Get(183405) + cameraRotate.wantedRotationAngle);
                    }
                    // The player takes the position and rotation of info's own GameObject, and its
                    // scale is forced to one.
                    myPlayerObject.transform.position = info.gameObject.transform.position;
                    myPlayerObject.transform.rotation = info.gameObject.transform.rotation;
                    myPlayerObject.transform.localScale = UnityEngine.Vector3.one;
                    myLogic = myPlayerObject.GetComponent<NetworkObject>().GetLogic();
                    // myObjectLogic must be set before setTarget, because the camera's target bone
                    // is fetched through it.
                    owner.myObjectLogic = myLogic;
                    if (cameraRotate != null)
                    {
                        cameraRotate.setTarget(myPlayerObject, EncryptedValues.GetInt(186538) != 0, EncryptedValues.GetInt(186542) != 0, owner.myObjectLogic.GetAppearanceObject().GetBoneByName(EncryptedStrings.Get(251798)));
                    }
                    // With player-in sending enabled, the spawn position and Euler rotation go
                    // through SendPlayerIn. Otherwise SetMyPlayerIn is given only the
                    // NetworkObject.
                    if (owner.stageSettings == null || owner.stageSettings.IsSendingPlayerIn())
                    {
                        Network network = Network.Instance;
                        UnityEngine.Vector3 position = myPlayerObject.transform.position;
                        UnityEngine.Quaternion rotation = myPlayerObject.transform.rotation;
                        network.SendPlayerIn(position, rotation.eulerAngles, myPlayerObject.GetComponent<NetworkObject>());
                    }
                    else
                    {
                        Network.Instance.SetMyPlayerIn(myPlayerObject.GetComponent<NetworkObject>());
                    }
                    // OnMyPlayerCreated runs once the player is placed and handed to Network.
                    owner.OnMyPlayerCreated();
                    // Client-only runs with test partners clear partnerInfos and rebuild it, and
                    // myInfo.partners, from one generated player per test partner class. Each gets
                    // an ID from GetNewNetworkID and a looked-up status.
                    if (AbstractSingleton<MainManager>.Instance.clientOnly)
                    {
                        myInfo = Network.Instance.GetMyInfo();
                        if (info.testPartners != null && info.testPartners.Length > EncryptedValues.GetInt(186546))
                        {
                            owner.partnerInfos.Clear();
                            myInfo.partners = new Player[info.testPartners.Length];
                            partnerIndex = EncryptedValues.GetInt(186550);
                            while (partnerIndex < info.testPartners.Length)
                            {
                                partnerInfo = MainManager.GetAnyPlayerInfo(info.testPartners[partnerIndex], EncryptedValues.GetInt(186554), EncryptedValues.GetInt(186558), EncryptedValues.GetInt(186562), EncryptedValues.GetInt(186566) != 0, null);
                                partnerInfo.uuid = owner.GetNewNetworkID();
                                partnerInfo.status = (byte)EncryptedValues.GetInt(186570);
                                myInfo.partners[partnerIndex] = partnerInfo;
                                owner.partnerInfos.Add(partnerInfo);
                                partnerIndex = partnerIndex + EncryptedValues.GetInt(186574);
                            }
                        }
                    }
                    // RefreshPartners runs on every path, using partnerInfos either as just
                    // rebuilt or as the owner already held it.
                    owner.RefreshPartners();
                    myLogic.SetNetworkState(EncryptedValues.GetInt(186578), EncryptedValues.GetInt(186582));
                    myLogic.SetControllable(EncryptedValues.GetInt(186586) != 0);
                    owner.PlayBGM();
                    // partnerObjects is cleared before spawning, so it ends up holding only this
                    // stage's partner objects.
                    owner.partnerObjects.Clear();
                    if (owner.partnerInfos.Count > EncryptedValues.GetInt(186590))
                    {
                        partnerSlot = EncryptedValues.GetInt(186594);
                        myPlayerLogic = (PlayerLogic)owner.GetMyPlayer();
                        partnerEnumerator = owner.partnerInfos.GetEnumerator();
                        try
                        {
                            while (partnerEnumerator.MoveNext())
                            {
                                partner = partnerEnumerator.Current;
                                // Each partner gets a fresh uuid here, replacing any uuid assigned
                                // in the test block above.
                                partner.uuid = owner.GetNewNetworkID();
                                InitStageIterator self = this;
                                PlayerLogic ownerLogic = myPlayerLogic;
                                Player partnerPlayer = partner;
                                int slot;
                                // slot takes partnerSlot before the increment. The first partner
                                // gets the starting value, and the second gets that value plus the
                                // looked-up step.
                                partnerSlot = (slot = partnerSlot) + EncryptedValues.GetInt(186598);
                                self.partnerObject = ownerLogic.CreatePartner(partnerPlayer, slot, EncryptedValues.GetInt(186602) != 0);
                                // Each spawned partner's active state is set from a looked-up flag
                                // before it is tracked in partnerObjects.
                                partnerObject.SetActive(EncryptedValues.GetInt(186606) != 0);
                                owner.partnerObjects.Add(partnerObject);
                            }
                        }
                        finally
                        {
                            ((System.IDisposable)partnerEnumerator).Dispose();
                        }
                    }
                    // Portal prefabs are queued for preload only when the stage lists portals with
                    // effects, and each such portal then gets an effect at its transform.
                    if (owner.currentInfo.portalsWithEffect != null && owner.currentInfo.portalsWithEffect.Length > EncryptedValues.GetInt(186610))
                    {
                        AbstractGlobalInstance<SceneResources>.GetGlobalInstance().InsertNewEffectForPreload(CONSTANTS.PREFAB_PORTAL, null, EncryptedValues.GetInt(186614));
                        AbstractGlobalInstance<SceneResources>.GetGlobalInstance().InsertNewEffectForPreload(CONSTANTS.PREFAB_PORTAL_EFFECT, null, EncryptedValues.GetInt(186618));
                        portals = owner.currentInfo.portalsWithEffect;
                        portalIndex = EncryptedValues.GetInt(186622);
                        while (portalIndex < portals.Length)
                        {
                            portal = portals[portalIndex];
                            owner.AddPortalEffect(portal.transform);
                            portalIndex = portalIndex + EncryptedValues.GetInt(186626);
                        }
                    }
                    // Preload runs before OnStageReady and before isStageLoaded is set.
                    AbstractGlobalInstance<SceneResources>.GetGlobalInstance().Preload();
                    owner.OnStageReady();
                    owner.isStageLoaded = EncryptedValues.GetInt(186630) != 0;
                    // The help-me and monster alarm banners start only when settings are absent or
                    // allow the mission banner.
                    if (owner.stageSettings == null || owner.stageSettings.IsMissionBannerTypeShow())
                    {
                        owner.StartShowHelpMe();
                        owner.StartShowMonsterAlarm();
                    }
                    // case 0 ends by yielding a WaitForSeconds through current and setting state
                    // for the next call, so the rest of initialization waits that long.
                    current = new UnityEngine.WaitForSeconds(EncryptedValues.GetFloat(186634));
                    state = EncryptedValues.GetInt(186638);
                    return EncryptedValues.GetInt(186662) != 0;
                case 1:
                    // isInitializing changes only after the wait, and the nav indicator's active
                    // state is set only if one exists.
                    owner.isInitializing = EncryptedValues.GetInt(186642) != 0;
                    if (owner.navIndicator != null)
                    {
                        owner.navIndicator.SetActive(EncryptedValues.GetInt(186646) != 0);
                    }
                    // LogStartStageGear receives mapID and the player's ATK, DEF, max HP and
                    // critical rate as they stand after the wait.
                    UpsightControl.LogStartStageGear(owner.mapID, owner.GetMyPlayer().GetStat().GetATK(EncryptedValues.GetInt(186650) != 0), owner.GetMyPlayer().GetStat().DEF, owner.GetMyPlayer().GetStat().GetMaxHP(), owner.GetMyPlayer().GetStat().GetCriticalRate());
                    // state is written again before leaving, and case 1 then reaches the shared
                    // return at the end.
                    state = EncryptedValues.GetInt(186654);
                    break;
            }
            return EncryptedValues.GetInt(186658) != 0;
        }
    }
}
