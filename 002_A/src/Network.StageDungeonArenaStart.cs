using UnityEngine;
using System.Collections.Generic;
#if(!UNITY_WEBPLAYER && !SERVER_BUILD)
using System;
using System.Net.Sockets;
#endif
using static GameDB;

public partial class Network : ZTCPPacket {

    /// <summary>
    /// 스킬을 시전하기 위한 대상자들을 추출하는 메서드
    /// </summary>
    public NetworkObject GetClosestTarget(NetworkObject user, float skillRange, int targetEffect, AbstractLogic lastTarget = null, NetworkObject centerObject = null, bool checkHeight = true)
    {
        Vector3 centerPosition = (centerObject != null) ? centerObject.GetTransform().position : user.GetTransform().position;

        NetworkObject returnValue = null;

        c5a5bceef169380c2491104e6a9a2e465.Clear ();
        
        int lastTargetPriority = 99;
        NetworkObject lastTargetObject = null;
        
        foreach (KeyValuePair<NUID, NetworkObject> pair in this._networkObjects)
        {
            NetworkObject target = pair.Value;

            int targetPriority = user.GetLogic().CanGiveTargetEffect(target, targetEffect);
            if (targetPriority <= 0)
                continue;
            
            float distance;
            bool available = CanAttackable((target.GetTransform().position - centerPosition), skillRange, out distance, checkHeight);
            if (available) {

                // 마지막 타겟이 존재할 경우 설정.
                if ((lastTarget != null) && (lastTarget == target.GetLogic())) {
                    lastTargetPriority = targetPriority;
                    lastTargetObject = target;
                }
            }

            if (available) {
                c5a5bceef169380c2491104e6a9a2e465.Add (new _TempTargetDistanceData (target, distance, targetPriority));
            }
        }

        if(c5a5bceef169380c2491104e6a9a2e465.Count > 0) {
            int resultPriority = 99;
            c5a5bceef169380c2491104e6a9a2e465.Sort (_TempTargetDistanceData.Compare);

            MovableObject userMovableObject = user.GetComponent<MovableObject>();

            if(userMovableObject) {
                foreach(var data in c5a5bceef169380c2491104e6a9a2e465) {
                    bool reachable = false;

                    if(data.target.classType == ComponentType.Player) {
                        reachable = AIStateFindEnemyForPlayer.CanProperDestinationToTarget(user.GetLogic(), user.GetLogic().GetAttackRange(), data.target.GetLogic(), out centerPosition);
                    } else {                        
                        centerPosition = AIStateFindEnemyForPlayer.GetTargetDestination(user.GetLogic(), data.target.GetLogic(), 2.0f, AIStateFindEnemyForPlayer.UseForwardType.RANDOM);

                        NavMeshPath path = new NavMeshPath ();
                        reachable = userMovableObject.SetDestinationTarget (centerPosition, ref path, false);
                    } 

                    if (reachable) {
                        returnValue = data.target;
                        resultPriority = data.priority;
                        break;
                    }
                    
                }
            } else {
                returnValue = c5a5bceef169380c2491104e6a9a2e465[0].target;
                resultPriority = c5a5bceef169380c2491104e6a9a2e465[0].priority;
            }
          
            // 최종 타겟은 우선순위 1순위 타겟이 우선권을 가진다.
            return (lastTargetPriority < resultPriority) ? lastTargetObject : returnValue;
        }
        
        // 해당되는 타켓이 없으면 null을 돌려주어 호출한 곳에서 판단하자.
        return returnValue;
    }


    /// <summary>
    /// 스킬을 시전하기 위한 대상자들을 추출하는 메서드
    /// </summary>
    public List<AbstractLogic> GetTargetsForSkill(NetworkObject user, Skills skillData, AbstractLogic currentTarget = null)
    {
        ce3ac698c576d85c6ccaa63f544f18aa4.Clear ();

        switch(skillData.TargetEffect) {
        // 자기 자신
        case SkillTargetType.SELF:
            ce3ac698c576d85c6ccaa63f544f18aa4.Add (user.GetLogic());
            break;
        // 최우선 공격
        case SkillTargetType.ENEMY_SINGLE:
        case SkillTargetType.PARTY_SINGLE:
        case SkillTargetType.ENEMY_AUTO_SINGLE:
            NetworkObject closestOne = GetClosestTarget(user, skillData.AR, skillData.TargetEffect, currentTarget);
            if (closestOne != null) {
                ce3ac698c576d85c6ccaa63f544f18aa4.Add(closestOne.GetLogic());
            }
            break;
            
        case SkillTargetType.ENEMY_MULTI:
        case SkillTargetType.ENEMY_RANDOM_MULTI:
        case SkillTargetType.PARTY_MULTI:
        case SkillTargetType.ENEMY_AUTO_MULTI:
        case SkillTargetType.ENEMY_NA_MULTI:

            c11a8d99a8e4d9998feacf1d30589ad4c.Clear ();

            foreach (KeyValuePair<NUID, NetworkObject> pair in this._networkObjects)
            {
                NetworkObject target = pair.Value;
                
                int targetPriority = user.GetLogic().CanGiveTargetEffect(target, skillData.TargetEffect);
                if (targetPriority <= 0)
                    continue;
                
                float distance;
                
                bool available = CanAttackable((target.GetTransform().position - user.GetTransform().position), skillData.AR, out distance);


                if (available) {
                    c11a8d99a8e4d9998feacf1d30589ad4c.Add(new _TempTargetDistanceData(target, distance, targetPriority));
                    ce3ac698c576d85c6ccaa63f544f18aa4.Add(target.GetLogic());
                }
            }

            if (ce3ac698c576d85c6ccaa63f544f18aa4.Count > skillData.TargetEffectMax) {
                AbstractSingleton<Logger>.Instance.DE_LOG("Target Cached Count = " + ce3ac698c576d85c6ccaa63f544f18aa4.Count + ", Max Target count = " + skillData.TargetEffectMax);

                c11a8d99a8e4d9998feacf1d30589ad4c.Sort(_TempTargetDistanceData.Compare);
                ce3ac698c576d85c6ccaa63f544f18aa4.Clear();

                foreach(var data in c11a8d99a8e4d9998feacf1d30589ad4c) {
                    ce3ac698c576d85c6ccaa63f544f18aa4.Add(data.target.GetLogic());

                    if (ce3ac698c576d85c6ccaa63f544f18aa4.Count >= skillData.TargetEffectMax) {
                        break;
                    }
                }
            }
            break;

        // 광역 공격
        case SkillTargetType.ENEMY_AREA:
        case SkillTargetType.ENEMY_AUTO_AREA:
            NetworkObject mainOne = GetClosestTarget(user, skillData.AR, skillData.TargetEffect, currentTarget);
            if (mainOne != null) {    
                ce3ac698c576d85c6ccaa63f544f18aa4.Add(mainOne.GetLogic());
                c11a8d99a8e4d9998feacf1d30589ad4c.Clear();

                foreach (KeyValuePair<NUID, NetworkObject> pair in this._networkObjects)
                {
                    NetworkObject target = pair.Value;
                    
                    int targetPriority = user.GetLogic().CanGiveTargetEffect(target, skillData.TargetEffect);
                       
                    if (targetPriority <= 0 || target.networkID == mainOne.networkID)
                        continue;
                    
                    float distance;
                    
                    bool available = CanAttackable((target.GetTransform().position - mainOne.GetTransform().position), skillData.AR2, out distance);

                    if (available) {
                        c11a8d99a8e4d9998feacf1d30589ad4c.Add(new _TempTargetDistanceData(target, distance, targetPriority));

                        ce3ac698c576d85c6ccaa63f544f18aa4.Add(target.GetLogic());
                    }
                }

                if (ce3ac698c576d85c6ccaa63f544f18aa4.Count > skillData.TargetEffectMax) {
                    AbstractSingleton<Logger>.Instance.DE_LOG("Target Cached Count = " + ce3ac698c576d85c6ccaa63f544f18aa4.Count + ", Max Target count = " + skillData.TargetEffectMax);

                    c11a8d99a8e4d9998feacf1d30589ad4c.Sort(_TempTargetDistanceData.Compare);
                    ce3ac698c576d85c6ccaa63f544f18aa4.Clear();
                    ce3ac698c576d85c6ccaa63f544f18aa4.Add(mainOne.GetLogic());

                    foreach(var data in c11a8d99a8e4d9998feacf1d30589ad4c) {
                        if (ce3ac698c576d85c6ccaa63f544f18aa4.Count >= skillData.TargetEffectMax) {
                            break;
                        }
                        
                        ce3ac698c576d85c6ccaa63f544f18aa4.Add(data.target.GetLogic());
                    }
                }
            }
            break;
        default:
            AbstractSingleton<Logger>.Instance.LOG_ERROR ("Not-Declared TargetEffect = " + skillData.TargetEffect);
            break;
        }    

        if (ce3ac698c576d85c6ccaa63f544f18aa4.Count > 0)
            return ce3ac698c576d85c6ccaa63f544f18aa4;

        AbstractSingleton<Logger>.Instance.DE_LOG("Not-Found TargetEffect = " + skillData.TargetEffect);
        
        return null;
    }

    /// <summary>
    /// 스테이지에 등장하는 객체들을 관리하기 위한 메서드
    /// </summary>
    public void RegisterStageObject(NetworkObject obj) {
        this._networkObjects[obj.networkID] = obj;

        if(obj.classType == ComponentType.Player) {
            this._foundNetObjs [obj.networkID] = obj;
        }
    }

    /// <summary>
    /// 게임 시작을 위한 명령.
    /// </summary>
    public void StageStart(bool host, int mapID, string authKey, int subMission, StageObject.JailInfo[] jailInfos, CommonItem[] dropList, int maxGold, int maxPEB, long[] joinPartnerIDs, List<int> usingBuffItems)
    {
        this.isHost = host;
        this.c84bca51f16c5375bd85513ee607163c1 = authKey;
        
        if (host) {
            if(AbstractSingleton<MainManager>.Instance.gameMode == GameMode.Login)
                AbstractSingleton<MainManager>.Instance.gameMode = GameMode.Lobby;
        }

        this.c0a8c5e7feadfcf94fefc7cc278ca0691 = new StageObject.StageStartResult(mapID, subMission, jailInfos, dropList, maxGold, maxPEB, 0, joinPartnerIDs, usingBuffItems);

        CallbackServerResponse(PROTOCOL.GAME_START, this.c0a8c5e7feadfcf94fefc7cc278ca0691);
    }

    private int tempScore {
        get {
            return this._protectedScore.GetValue();
        }
        set {
            this._protectedScore.SetValue(value);
        }
    }

    private int tempPEB {
        get {
            return this.c0e2e391aed7289054b50fad49fc70de8.GetValue();
        }
        set {
            this.c0e2e391aed7289054b50fad49fc70de8.SetValue(value);
        }
    }
    
    private int tempGold {
        get {
            return this.c184eb540b0589d94c3176fcc199c2f98.GetValue();
        }
        set {
            this.c184eb540b0589d94c3176fcc199c2f98.SetValue(value);
        }
    }
    
    private int tempHP {
        get {
            return this.ca0b5833978cdd8522a27a789b35b2ab1.GetValue();
        }
        set {
            this.ca0b5833978cdd8522a27a789b35b2ab1.SetValue(value);
        }
    }

    public void SetDungeonTempData(int score, int PEB, int gold, int HP, bool auto) {

        this.tempScore = score;
        this.tempPEB = PEB;
        this.tempGold = gold;
        this.tempHP = HP;

        this.cbfe92955ce10674c329397192ac7df65 = auto;
    }

    private void ResetDungeonTempData() {
        this.tempScore = 0;
        this.tempPEB = 0;
        this.tempGold = 0;
        this.tempHP = 0;

        this.cbfe92955ce10674c329397192ac7df65 = false;
    }

    public int GetDungeonScore() {
        return this.tempScore;
    }
    
    public int GetDungeonPEB() {
        return this.tempPEB;
    }
    
    public int GetDungeonGold() {
        return this.tempGold;
    }
    
    public int GetDungeonHP() {
        return this.tempHP;
    }

    public bool GetDungeonAuto() {
        return this.cbfe92955ce10674c329397192ac7df65;
    }

    public void SetTestFinalParameter(int finalATK, int finalDEF, int finalHP, int finalLV) {
        this.c9e0841e4ca4eda7846aac10d2259734a = finalATK;
        this.cf84c9ae65516b5ca32006ef6b26dfdc8 = finalDEF;
        this.c3235bff7a76b08a4391882eccc86fd40 = finalHP;
        this.cac43128b9bb22d28cb5d4aa803fe80ea = finalLV;
    }


    public int GetFinalATK() {
        return this.c9e0841e4ca4eda7846aac10d2259734a;
    }
    
    public int GetFinalDEF() {
        return this.cf84c9ae65516b5ca32006ef6b26dfdc8;
    }
    
    public int GetFinalHP() {
        return this.c3235bff7a76b08a4391882eccc86fd40;
    }
    
    public int GetFinalLV() {
        return this.cac43128b9bb22d28cb5d4aa803fe80ea;
    }

    /// <summary>
    /// 던전 게임 시작을 위한 명령.
    /// </summary>
    public void DungeonStart(int stageID, string authKey, List<int> usingBuffItems)
    {
        this.c443069ae80de9fbc4453ab5915858fc2 = authKey;
        this.cc44c313257646c79bde3e6ffda4395a2 = usingBuffItems;

        this.isHost = true;
        this._networkObjects.Clear();
        this._foundNetObjs.Clear();
        
        this.ResetDungeonTempData();
        this.c0a8c5e7feadfcf94fefc7cc278ca0691 = new StageObject.StageStartResult(stageID, 0, null, null, 0, 0, 0, null, usingBuffItems);
        
        CallbackServerResponse(PROTOCOL.CS_DUNGEONUNLIMITED_START, this.c0a8c5e7feadfcf94fefc7cc278ca0691);
    }

    public void DungeonNext(int stageID) {
        this._networkObjects.Clear();
        this._foundNetObjs.Clear();
        
        this.isHost = false;
        
        this.c0a8c5e7feadfcf94fefc7cc278ca0691 = new StageObject.StageStartResult(stageID, 1, null, null, 0, 0, 0, null, this.cc44c313257646c79bde3e6ffda4395a2);
        
        CallbackServerResponse(PROTOCOL.CS_DUNGEONUNLIMITED_CHECK, this.c0a8c5e7feadfcf94fefc7cc278ca0691);
    }

    public StageObject.StageStartResult GetStageStartResult() {
        var result = this.c0a8c5e7feadfcf94fefc7cc278ca0691;
        this.c0a8c5e7feadfcf94fefc7cc278ca0691 = null;
        
        return result;
    }

    public List<Player> GetLastUsingPartners() {
        return this.cd88878e035db957b7f4b8184898a3a0f;
    }

    public void SetArenaOpponent(List<Player> opponents, long time) {
        c5d30a6b1d68cdf43572c0eb00aae4883 = opponents;
        c1088ef0234016c1d76b644d8a1164b07 = time;
    }

    public List<Player> GetArenaOpponent() {
        return this.c5d30a6b1d68cdf43572c0eb00aae4883;
    }

    public long GetArenaOpponentsNextTime() {
        return this.c1088ef0234016c1d76b644d8a1164b07;
    }

    public int FindArenaOpponent(long uuid) {
        if(this.c5d30a6b1d68cdf43572c0eb00aae4883 != null) {
            for(int i = 0; i<this.c5d30a6b1d68cdf43572c0eb00aae4883.Count; ++i) {
                if(this.c5d30a6b1d68cdf43572c0eb00aae4883[i].uuiddb == uuid) {
                    return i;
                }
            }
        }
        
        return -1;
    }

    public Player FindArenaOpponentPlayer(long uuid) {
        if(this.c5d30a6b1d68cdf43572c0eb00aae4883 != null) {
            for(int i = 0; i<this.c5d30a6b1d68cdf43572c0eb00aae4883.Count; ++i) {
                if(this.c5d30a6b1d68cdf43572c0eb00aae4883[i].uuiddb == uuid) {
                    return this.c5d30a6b1d68cdf43572c0eb00aae4883[i];
                }
            }
        }
        
        return null;
    }

    /// <summary>
    /// 게임 시작을 위한 명령.
    /// </summary>
    public void ArenaStart(long targetuuid, string authKey, List<int> usingBuffItems)
    {
        this.c8b57f852f6b563e76708689fc7ec8ff7 = authKey;
        this.c17122c4e6f05f0a56fbe5b8c0e90e525 = targetuuid;

        this.isHost = false;
        this._networkObjects.Clear();
        this._foundNetObjs.Clear();
        
        this.c0a8c5e7feadfcf94fefc7cc278ca0691 = new StageObject.StageStartResult(9001, 0, null, null, 0, 0, targetuuid, null, usingBuffItems);
        
        CallbackServerResponse(PROTOCOL.ARENA_START, this.c0a8c5e7feadfcf94fefc7cc278ca0691);
    }
}
