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

        _closestTargetDistances.Clear ();
        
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
                _closestTargetDistances.Add (new _TempTargetDistanceData (target, distance, targetPriority));
            }
        }

        if(_closestTargetDistances.Count > 0) {
            int resultPriority = 99;
            _closestTargetDistances.Sort (_TempTargetDistanceData.Compare);

            MovableObject userMovableObject = user.GetComponent<MovableObject>();

            if(userMovableObject) {
                foreach(var data in _closestTargetDistances) {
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
                returnValue = _closestTargetDistances[0].target;
                resultPriority = _closestTargetDistances[0].priority;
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
        _skillTargets.Clear ();

        switch(skillData.TargetEffect) {
        // 자기 자신
        case SkillTargetType.SELF:
            _skillTargets.Add (user.GetLogic());
            break;
        // 최우선 공격
        case SkillTargetType.ENEMY_SINGLE:
        case SkillTargetType.PARTY_SINGLE:
        case SkillTargetType.ENEMY_AUTO_SINGLE:
            NetworkObject closestOne = GetClosestTarget(user, skillData.AR, skillData.TargetEffect, currentTarget);
            if (closestOne != null) {
                _skillTargets.Add(closestOne.GetLogic());
            }
            break;
            
        case SkillTargetType.ENEMY_MULTI:
        case SkillTargetType.ENEMY_RANDOM_MULTI:
        case SkillTargetType.PARTY_MULTI:
        case SkillTargetType.ENEMY_AUTO_MULTI:
        case SkillTargetType.ENEMY_NA_MULTI:

            _skillTargetDistances.Clear ();

            foreach (KeyValuePair<NUID, NetworkObject> pair in this._networkObjects)
            {
                NetworkObject target = pair.Value;
                
                int targetPriority = user.GetLogic().CanGiveTargetEffect(target, skillData.TargetEffect);
                if (targetPriority <= 0)
                    continue;
                
                float distance;
                
                bool available = CanAttackable((target.GetTransform().position - user.GetTransform().position), skillData.AR, out distance);


                if (available) {
                    _skillTargetDistances.Add(new _TempTargetDistanceData(target, distance, targetPriority));
                    _skillTargets.Add(target.GetLogic());
                }
            }

            if (_skillTargets.Count > skillData.TargetEffectMax) {
                AbstractSingleton<Logger>.Instance.DE_LOG("Target Cached Count = " + _skillTargets.Count + ", Max Target count = " + skillData.TargetEffectMax);

                _skillTargetDistances.Sort(_TempTargetDistanceData.Compare);
                _skillTargets.Clear();

                foreach(var data in _skillTargetDistances) {
                    _skillTargets.Add(data.target.GetLogic());

                    if (_skillTargets.Count >= skillData.TargetEffectMax) {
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
                _skillTargets.Add(mainOne.GetLogic());
                _skillTargetDistances.Clear();

                foreach (KeyValuePair<NUID, NetworkObject> pair in this._networkObjects)
                {
                    NetworkObject target = pair.Value;
                    
                    int targetPriority = user.GetLogic().CanGiveTargetEffect(target, skillData.TargetEffect);
                       
                    if (targetPriority <= 0 || target.networkID == mainOne.networkID)
                        continue;
                    
                    float distance;
                    
                    bool available = CanAttackable((target.GetTransform().position - mainOne.GetTransform().position), skillData.AR2, out distance);

                    if (available) {
                        _skillTargetDistances.Add(new _TempTargetDistanceData(target, distance, targetPriority));

                        _skillTargets.Add(target.GetLogic());
                    }
                }

                if (_skillTargets.Count > skillData.TargetEffectMax) {
                    AbstractSingleton<Logger>.Instance.DE_LOG("Target Cached Count = " + _skillTargets.Count + ", Max Target count = " + skillData.TargetEffectMax);

                    _skillTargetDistances.Sort(_TempTargetDistanceData.Compare);
                    _skillTargets.Clear();
                    _skillTargets.Add(mainOne.GetLogic());

                    foreach(var data in _skillTargetDistances) {
                        if (_skillTargets.Count >= skillData.TargetEffectMax) {
                            break;
                        }
                        
                        _skillTargets.Add(data.target.GetLogic());
                    }
                }
            }
            break;
        default:
            AbstractSingleton<Logger>.Instance.LOG_ERROR ("Not-Declared TargetEffect = " + skillData.TargetEffect);
            break;
        }    

        if (_skillTargets.Count > 0)
            return _skillTargets;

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
        this._stageAuthKey = authKey;
        
        if (host) {
            if(AbstractSingleton<MainManager>.Instance.gameMode == GameMode.Login)
                AbstractSingleton<MainManager>.Instance.gameMode = GameMode.Lobby;
        }

        this._stageStartResult = new StageObject.StageStartResult(mapID, subMission, jailInfos, dropList, maxGold, maxPEB, 0, joinPartnerIDs, usingBuffItems);

        CallbackServerResponse(PROTOCOL.GAME_START, this._stageStartResult);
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
            return this._protectedPEB.GetValue();
        }
        set {
            this._protectedPEB.SetValue(value);
        }
    }
    
    private int tempGold {
        get {
            return this._protectedGold.GetValue();
        }
        set {
            this._protectedGold.SetValue(value);
        }
    }
    
    private int tempHP {
        get {
            return this._protectedHP.GetValue();
        }
        set {
            this._protectedHP.SetValue(value);
        }
    }

    public void SetDungeonTempData(int score, int PEB, int gold, int HP, bool auto) {

        this.tempScore = score;
        this.tempPEB = PEB;
        this.tempGold = gold;
        this.tempHP = HP;

        this._dungeonAuto = auto;
    }

    private void ResetDungeonTempData() {
        this.tempScore = 0;
        this.tempPEB = 0;
        this.tempGold = 0;
        this.tempHP = 0;

        this._dungeonAuto = false;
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
        return this._dungeonAuto;
    }

    public void SetTestFinalParameter(int finalATK, int finalDEF, int finalHP, int finalLV) {
        this._finalATK = finalATK;
        this._finalDEF = finalDEF;
        this._finalHP = finalHP;
        this._finalLV = finalLV;
    }


    public int GetFinalATK() {
        return this._finalATK;
    }
    
    public int GetFinalDEF() {
        return this._finalDEF;
    }
    
    public int GetFinalHP() {
        return this._finalHP;
    }
    
    public int GetFinalLV() {
        return this._finalLV;
    }

    /// <summary>
    /// 던전 게임 시작을 위한 명령.
    /// </summary>
    public void DungeonStart(int stageID, string authKey, List<int> usingBuffItems)
    {
        this._dungeonAuthKey = authKey;
        this._usingBuffItems = usingBuffItems;

        this.isHost = true;
        this._networkObjects.Clear();
        this._foundNetObjs.Clear();
        
        this.ResetDungeonTempData();
        this._stageStartResult = new StageObject.StageStartResult(stageID, 0, null, null, 0, 0, 0, null, usingBuffItems);
        
        CallbackServerResponse(PROTOCOL.CS_DUNGEONUNLIMITED_START, this._stageStartResult);
    }

    public void DungeonNext(int stageID) {
        this._networkObjects.Clear();
        this._foundNetObjs.Clear();
        
        this.isHost = false;
        
        this._stageStartResult = new StageObject.StageStartResult(stageID, 1, null, null, 0, 0, 0, null, this._usingBuffItems);
        
        CallbackServerResponse(PROTOCOL.CS_DUNGEONUNLIMITED_CHECK, this._stageStartResult);
    }

    public StageObject.StageStartResult GetStageStartResult() {
        var result = this._stageStartResult;
        this._stageStartResult = null;
        
        return result;
    }

    public List<Player> GetLastUsingPartners() {
        return this._lastUsingPartners;
    }

    public void SetArenaOpponent(List<Player> opponents, long time) {
        _arenaOpponents = opponents;
        _arenaOpponentsNextTime = time;
    }

    public List<Player> GetArenaOpponent() {
        return this._arenaOpponents;
    }

    public long GetArenaOpponentsNextTime() {
        return this._arenaOpponentsNextTime;
    }

    public int FindArenaOpponent(long uuid) {
        if(this._arenaOpponents != null) {
            for(int i = 0; i<this._arenaOpponents.Count; ++i) {
                if(this._arenaOpponents[i].uuiddb == uuid) {
                    return i;
                }
            }
        }
        
        return -1;
    }

    public Player FindArenaOpponentPlayer(long uuid) {
        if(this._arenaOpponents != null) {
            for(int i = 0; i<this._arenaOpponents.Count; ++i) {
                if(this._arenaOpponents[i].uuiddb == uuid) {
                    return this._arenaOpponents[i];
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
        this._arenaAuthKey = authKey;
        this._arenaTargetUuid = targetuuid;

        this.isHost = false;
        this._networkObjects.Clear();
        this._foundNetObjs.Clear();
        
        this._stageStartResult = new StageObject.StageStartResult(9001, 0, null, null, 0, 0, targetuuid, null, usingBuffItems);
        
        CallbackServerResponse(PROTOCOL.ARENA_START, this._stageStartResult);
    }
}
