using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class StageObject : AbstractGlobalInstanceWithMission<StageObject>
{
#region [NetworkObject Check]
    private void CheckObjectInBody(NetworkObject obj, bool bIn)
    {
        if (InObjectCheck)
        {
            m_otherInOut[obj] = bIn;
            return;
        }
        InObjectCheck = true;
        if ((int)obj.classType == (int)ObjectType.MONSTER)
        {
            var beforeAlarmMonster = m_alarmMonster.Count;
            var beforeMonByNetID = m_monByNetID.Count;
         
            if (bIn)
            {
                MonsterLogic enemyLogic = (MonsterLogic)obj.GetLogic();
                // Wave 몬스터인지 체크
                if(enemyLogic.IsWaveMonster())
                {
                    m_waveMonByNetID[NUID.GetPlayerNumberID(obj.networkID)] = obj;
                }
                else
                {
                    m_monByNetID[NUID.GetPlayerNumberID(obj.networkID)] = obj;
                    AddInMobList(enemyLogic.appearConditionZoneID, obj);
                }

                bool isAlarm = enemyLogic.IsAlram(SceneSystem.GetSceneID() == MapSetting.WORLD_ID);
                if (isAlarm)
                {
                    m_alarmMonster[NUID.GetPlayerNumberID(obj.networkID)] = obj;
                }
            }
            else
            {
                int zoneID = obj.zoneID;
                bool ret = m_monByNetID.Remove(NUID.GetPlayerNumberID(obj.networkID));
                if(m_waveMonByNetID.Count > 0)
                {
                    ret = m_waveMonByNetID.Remove(NUID.GetPlayerNumberID(obj.networkID));
                }
                if (m_monByType.Count > 0)
                {
                    ret = m_monByType.Remove(NUID.GetPlayerNumberID(obj.networkID));
                }
                if (m_alarmMonster.Count > 0)
                {
                    ret = m_alarmMonster.Remove(NUID.GetPlayerNumberID(obj.networkID));
                }

                MonsterLogic enemy = (MonsterLogic)obj.GetLogic();
                RemoveInMobList(enemy.appearConditionZoneID, obj);
                
                // Barikdae도 없애주어야 함
                List<Barricade> listBarrcade;
                 if (m_zoneBarricade.TryGetValue(zoneID, out listBarrcade))
                 {
                    foreach (var item in listBarrcade)
                    {
                        if (item != null)
                            item.ReadyToDestory();
                    }
                 }

                List<NetworkObject> listMonster;
                if (m_zoneMonster.TryGetValue(zoneID, out listMonster))
                {
                    foreach (var item in listMonster)
                    {
                        if (item != null)
                            item.GetLogic().ReadyToDestory();
                    }
                }
                
                if (beforeAlarmMonster != m_alarmMonster.Count)
                    UpdateMission(CompleteType.MONSTER_BY_TYPE_OUT, m_alarmMonster.Count);

                if (beforeMonByNetID != m_monByNetID.Count)
                    UpdateMission(CompleteType.MONSTER_BY_NETID_OUT, m_monByNetID.Count);
            }
        }
        
        else if ((int)obj.classType == (int)ObjectType.BARRICADE)
        {
            if (bIn)
            {
                Barricade b = (Barricade)obj.GetLogic();

                List<Barricade> list;
                if (m_zoneBarricade.TryGetValue(obj.zoneID, out list))
                {
                    list.Add(b);
                }
                else
                {
                    list = new List<Barricade>();
                    list.Add(b);
                    m_zoneBarricade[obj.zoneID] = list;
                }
            }
            else
            {
                List<Barricade> list;
                if (m_zoneBarricade.TryGetValue(obj.zoneID, out list))
                {
                    if (cur_npcArea != null)
                    {
                        if (cur_npcArea.completeZoneID == obj.zoneID)
                        {
                            cur_npcArea.PlayLookNPCScene(null);
                        }
                    }

                    Barricade b = (Barricade)obj.GetLogic();
                    var ret = list.Remove(b);
                }
            }
        }

        else if ((int)obj.classType == (int)ObjectType.ITEM)
        {
            if (bIn)
            {
                m_itemByNetID[NUID.GetPlayerNumberID(obj.networkID)] = obj;
            }
            else
            {
                var beforeCount = m_itemByNetID.Count;
                var ret = m_itemByNetID.Remove(NUID.GetPlayerNumberID(obj.networkID));
                if (beforeCount != m_itemByNetID.Count)
                    UpdateMission(CompleteType.ITEM_OUT, m_itemByNetID.Count);
            }
        }

        else if ((int)obj.classType == (int)ObjectType.TRAP)
        {
            if (bIn)
            {
                m_trapByNetID[NUID.GetPlayerNumberID(obj.networkID)] = obj;
            }
            else
            {
                var beforeCount = m_trapByNetID.Count;
                var ret = m_trapByNetID.Remove(NUID.GetPlayerNumberID(obj.networkID));
                if (beforeCount != m_trapByNetID.Count)
                    UpdateMission(CompleteType.STEP_OUT, m_trapByNetID.Count);
            }
        }

        else if ((int)obj.classType == (int)ObjectType.NPC)
        {
            if (!bIn)
            {
                // Escort 미션 때문에 임시 작업
                Network.Instance.ResetAggro(obj);

                foreach (var mission in m_listProceedingMission)
                {
                    if (mission.missionData.isMain && mission.missionData.missionType == CompleteType.GUARD_NPC)
                    {
                        if(mission.missionPartner == obj.gameObject)
                        {
                            AbstractSingleton<Logger>.Instance.DE_LOG("Mission Fail by Not Find NPC");
                            FinishMission(false, MissionManager.FinishReason.by_die_partner, null);
                            break;
                        }
                    }
                }
            }
        }

        else if ((int)obj.classType == (int)ObjectType.NPCAREA)
        {
            if (bIn)
            {
                m_npcAreaByNetID[NUID.GetPlayerNumberID(obj.networkID)] = obj;
            }
            else
            {
                var beforeCount = m_npcAreaByNetID.Count;
                var ret = m_npcAreaByNetID.Remove(NUID.GetPlayerNumberID(obj.networkID));
            }
        }
        InObjectCheck = false;

        if (m_otherInOut.Count > 0)
        {
            var newdic = new Dictionary<NetworkObject, bool>(m_otherInOut);

            m_otherInOut.Clear();

            foreach (var item in newdic)
            {
                CheckObjectInBody(item.Key, item.Value);
            }
        }

    }

    public int GetMontserCountInZone(int zoneID_)
    {
        int count = 0;

        foreach (var item in m_monByNetID)
        {
            if (item.Value.zoneID == zoneID_)
            {
                count += 1;
            }
        }

        return count;
    }

    public GameObject GetEquipParticle(GameObject effectTarget_)
    {
        GameObject result = null;

        var bRetrun = m_dicPartnerParticleInfo.TryGetValue(effectTarget_, out result);

        return result;
    }
#endregion

#region [Editor]
    public static bool CheckEditorPlay()
    {
#if !USE_LOCATION
        return true;
#else
        return false;
#endif
    }
#endregion

#region [Common TeleportObject]
    public void PlayTeleportOut()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("Stage Teleport!!");
        if (teleportForHelpCutScene)
        {
            teleportForHelpCutScene.usage = TeleportObject.TeleportUsage.NONE;
            teleportForHelpCutScene.SetPlayer(GetMyPlayer());
        }

    }
#endregion

#region [Net Object Managed]
    // NetID 동기화
    public int GetNewNetworkID()
    {
        return nextNetworkID++;
    }

    public void AddEscapeZombieCount(int escapeZombieCountPoint_)
    {
        SetEscapeZombieCount(m_escapeZombieCount + escapeZombieCountPoint_);
    }
    public void SetEscapeZombieCount(int escapZombieCount_)
    {
        m_escapeZombieCount = escapZombieCount_;
        m_modeMaster.SetGainGold(m_escapeZombieCount);
    }

    public void AddKillZombieCount(int escapeZombieCountPoint_)
    {
        SetKillZombieCount(m_killZombieCount + escapeZombieCountPoint_);
    }
    public void SetKillZombieCount(int killZombieCount_)
    {
        m_killZombieCount = killZombieCount_;
        m_modeMaster.SetGainPEB(m_killZombieCount);
    }

    public void AddRosaFlosPieceCount(int addRosaFlosPieceCount_)
    {
        m_rosaFlosCount += addRosaFlosPieceCount_;
    }
    
    public void SetRosaFlosPieceCount()
    {
        m_rosaFlosCount = 0;
    }

    public int GetRosaFlosPieceCount()
    {
        return m_rosaFlosCount;
    }

    public void AddOpenMissionPointEvent(CommonItem item)
    {
        m_openMissionPointEvent.Add(item);
    }

    public void AddItemPointCandidate(int itemPointCandidate)
    {
        m_itemPointCandidate.Add(itemPointCandidate);
    }

    public void SetdiscardPointTypeLow(int discardPointLow)
    {
        m_discardPointLow = discardPointLow;
    }

    public void AddCompleteZoneCount()
    {
        m_completeZoneCount += 1;
        AddZoneAccessCount(m_completeZoneCount);
        if (Logger.ENABLE_LOG)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("NetworkApp::m_comlpeteZoneCount::" + m_completeZoneCount);
        }
    }
#endregion

#region [Only Client Check]
    public int GetEscapeZombieCount()
    {
        return m_escapeZombieCount;
    }

    public int GetClearPoint()
    {
        return m_currStage.ClearExp;
    }

    public int GetKillZombieCount()
    {
        return m_killZombieCount;
    }
#endregion

#region [Only Client Method]
    public List<CommonItem> GetOpenMissionPointEvent()
    {
        return m_openMissionPointEvent;
    }
#endregion

#region [Relace ClearPoint Check]
    public List<int> GetItemPointCandidate()
    {
        return m_itemPointCandidate;
    }

    public int GetdiscardPointTypeLow()
    {
        return m_discardPointLow;
    }
#endregion

#region [Clear Time Check]
    public int GetCompleteZoneCount()
    {
        return m_completeZoneCount;
    }
#endregion

#region [Time Check]
    public int GetPlayTime()
    {
        return (int)m_playTime;
    }
#endregion

#region[What is this?]
    public int GetPointCompleteTimeBonus()
    {
        int completeTimeBonus = Mathf.Max(0, (m_currStage.ClearTime - GetPlayTime()) * AbstractSingleton<GameDB>.Instance.GetOtherData().scorePerTime);
        int candidero = 0;
        int discardPoint = 0;

        return Mathf.Max(0, completeTimeBonus + candidero + discardPoint);
    }

    public int GetCompleteStarCount()
    {
        return m_currStage.GetStar(GetPointCompleteTimeBonus());
    }
#endregion

#region[Cut Scene]
    public void NowCutScene(bool on, bool allGUI = true)
    {
        m_cutSceneNow = on;
        if (m_cutSceneNow)
        {
            m_modeMaster.HelpMeGUIOut();
        }

        m_modeMaster.PlayCutScene(on, allGUI);

        if (on)
        {
            GetMyPlayer().StopRun();

            m_autoSave = isAutoAttack;
            if (m_autoSave)
            {
                m_modeMaster.SetAutoPlay(false);
            }
        }
        else if (m_autoSave && !isAutoAttack)
        {
            m_modeMaster.SetAutoPlay(true);
        }

        if (m_bStageGlobalEffx != StageGlobalEffx.None)
        {
            if (on)
                ResetStageGlobalEffect();
            else
                SetStageGlobalEffect();
        }
    }

    public bool IsNowCutScene()
    {
        return m_cutSceneNow;
    }
#endregion

#region MovableObject Property Static Method
    /// <summary>
    /// 이동 가능한 타겟에 따른 이동예정 위치를 반환합니다.
    /// </summary>
    private Vector3 ApproachableVectorFromRoute(ref NavMeshPath navPath)
    {
        float minimum_Distance_Square = 5.0f * 5.0f;

        Vector3 defValue = GetMyPlayer().transform.position;
        Vector3 approachableSpot = defValue; //-> 반환값.
        for (int i = 0; i < navPath.corners.Length; ++i)
        {
            Vector3 iThVector = navPath.corners[i];
            float distance = Vector3.Distance(defValue, iThVector);
            if (distance >= minimum_Distance_Square && i > 2)
                return iThVector;
            approachableSpot = iThVector;
        }
        return approachableSpot;
    }

    private bool GetRoutePathBody(AbstractLogic target, out Vector3 targetPos, out NavMeshPath navPath)
    {
        Vector3 startPos = GetMyPlayer().GetHeart().position;
        targetPos = AIStateFindEnemyForPlayer.GetTargetDestination(GetMyPlayer(), target, 5.0f, AIStateFindEnemyForPlayer.UseForwardType.NONE);
        navPath = new NavMeshPath();

        if (true == MovableObject.CalculateNavigationPath(ref startPos, ref targetPos, ref navPath, 300, true))
        {
            return true;
        }
        AbstractSingleton<Logger>.Instance.DE_LOG("[" + startPos + "->" + targetPos + "]" + target.name);
        return false;
    }

    private bool GetRoutePath(AbstractLogic target, out NavMeshPath corners, out Vector3 targetPosition)
    {
        Vector3 targetPos;
        bool ret = GetRoutePathBody(target, out targetPos, out corners);
        targetPosition = targetPos;
        if (ret)
            return true;
        return false;
    }

    public void DebugFindObj()
    {
        List<Network._TempTargetDistanceData> enemys = new List<Network._TempTargetDistanceData>();
        NetworkObject enemy = null;
        float nearstDis = 1244421.0f;
        bool isLocation = false;
        NavMeshPath navPath = null;
        CheckTargetInfoForPlayer(ref enemys, ref navPath, ref enemy, ref nearstDis, ref isLocation, true);
    }
#endregion

#region [Check HelpMe Monster]
    public void StartShowHelpMe()
    {
        StartCoroutine("CheckShowHelpMe");
    }

    IEnumerator CheckShowHelpMe()
    {
        bool check = false;
        while (check == false)
        {
            yield return new WaitForEndOfFrame();

            if (m_modeMaster != null)
            {
                check = true;
                m_modeMaster.OpenMissionGuideWindow();
                StartCoroutine(OnJoinRoom());
            }
        }
    }
#endregion

#region Check Alarm Monster
    public void StartShowMonsterAlarm()
    {
        if (m_modeMaster == null ||IsStageComplete(CompleteType.CITY_STAGE) == true)
        {
            return;
        }

        StartCoroutine("CheckShowMonsterAlarm");
    }

    IEnumerator CheckShowMonsterAlarm()
    {
        bool check = false;
        while (check == false)
        {
            yield return new WaitForEndOfFrame();

            if (m_modeMaster != null)
            {
                yield return new WaitForEndOfFrame();
                check = true;

                if (IsStageComplete(CompleteType.CITY_STAGE) == false)
                {
                   m_modeMaster.OpenOpinion_ActionMessageWindow();
                   StartCoroutine(OnMonsterGroupChanged());
                }
            }
        }
    }
#endregion

#region [UnitHoBaen]
    public NetworkObject GetNearlyMonsterNetworkObject(NetworkObject curTarget_, float radius_)
    {
        float radiusSqure = radius_ * radius_;
        foreach (var item in m_monByNetID)
        {
            if (curTarget_ == item.Value)
                continue;
            float calculSquareValue;
            Vector3 dataSquareValue = item.Value.transform.position - curTarget_.transform.position;
            calculSquareValue = dataSquareValue.sqrMagnitude;
            if (calculSquareValue <= radiusSqure)
            {
                return item.Value;
            }
        }

        return null;
    }
#endregion
}
