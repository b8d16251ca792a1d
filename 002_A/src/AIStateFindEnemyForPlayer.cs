/*
 * An AI state that picks a target for a character and moves it into attack range, plus static
 * helpers that do the same job. Do reads the target effect type from the current skill and, if
 * asked, looks for a key barricade. It then calls GetTarget to choose a target and
 * CanProperDestinationToTarget to find a reachable standing point, which GetTargetDestination
 * places and the movable object's path query confirms. When a point is found the character walks
 * or dashes there and the target change is announced with a network event. When no point is found
 * and a barricade was located, the character heads for the barricade instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AIStateFindEnemyForPlayer : AIState
{
    /// <summary>
    /// Default search range of the first constructor. GetTarget caps its first pass at the sight
    /// range and only uses the full value for its second pass.
    /// </summary>
    public const float MAX_SEARCH_RANGE = 1000;

    /// <summary>
    /// Selects where GetTargetDestination puts the standing point relative to the target's facing.
    /// These types only take effect when the stop distance is above zero.
    /// </summary>
    public enum UseForwardType
    {
        NONE,
        AUTO,
        FORWARD,
        BACKWARD,
        // names the callers use: a spot on either flank picked at random, and the plain stop on
        // the line from the user
        RANDOM,
        /// <summary>
        /// None and DistanceResult share NONE's value, so any comparison against NONE treats all
        /// three the same.
        /// </summary>
        None = NONE,
        DistanceResult = NONE,
    }

    /// <summary>
    /// Whose aggro a summoned monster takes over: its summoner's attackers, the enemies around it.
    /// </summary>
    public enum AggroCopyType
    {
        /// <summary>
        /// The value is the enemy target effect code, so the AbstractLogic overload of
        /// GetFirstAggroTarget can pass it on unchanged as a target effect type.
        /// </summary>
        COPY_ATTACKER = CommonDefine.TargetEffectTypeCode.ENEMY,
    }

    /// <summary>
    /// Passed to GetTarget as the center object of the search.
    /// </summary>
    NetworkObject m_center;
    float m_searchRange;
    /// <summary>
    /// When false, Do selects the target without computing a path or moving, and findTarget stays
    /// false.
    /// </summary>
    bool m_goTo;
    /// <summary>
    /// When true, Do moves at twice the Parameter run speed and plays the dash action.
    /// </summary>
    bool m_dash;
    bool m_checkHeight;
    /// <summary>
    /// Only the second constructor can set this, which makes Do look for a key barricade.
    /// </summary>
    bool m_checkBarricade;

    public AIStateFindEnemyForPlayer(AbstractLogic logic, string name, NetworkObject center = null, float searchRange = MAX_SEARCH_RANGE, bool goTo = true, bool dash = false) : base(logic,name) {
        m_checkHeight = false;

        m_center = center;
        m_searchRange = searchRange;
        m_goTo = goTo;
        m_dash = dash;
        // With this constructor, height checking ends up on and barricade checking off.
        m_checkHeight = true;
        m_checkBarricade = false;
    }

    public AIStateFindEnemyForPlayer(AbstractLogic logic, string name, bool checkHeight, bool checkBarricade = false) : base(logic, name)
    {
        m_checkHeight = false;

        m_center = m_center;
        // This constructor searches only FIND_RANGE, always moves toward the target and never
        // dashes.
        m_searchRange = AIState.FIND_RANGE;
        m_goTo = true;
        m_dash = false;
        m_checkHeight = checkHeight;
        m_checkBarricade = checkBarricade;
    }

    public static Vector3 GetTargetDestination(AbstractLogic user, AbstractLogic target, float distanceFromTarget = 0, UseForwardType useTargetForward = UseForwardType.NONE) {
        return GetTargetDestination(user, target.GetTransform(), target, distanceFromTarget, useTargetForward);
    }

    public static Vector3 GetTargetDestination(AbstractLogic user, Transform target, AbstractLogic targetLogic, float distanceFromTarget = 0, UseForwardType useTargetForward = UseForwardType.NONE)
    {
        // Starts from the target's position and only moves off it when a stop distance above zero
        // results.
        Vector3 resultDest = target.position;
        float distance = distanceFromTarget;
        NavMeshObstacle obstacle = (targetLogic != null) ? targetLogic.GetNavMeshObstcle() : target.GetComponent<NavMeshObstacle>();
        if (obstacle != null) {
            // Keeps the point outside the target's obstacle. For example, a radius of 1.5 with
            // distanceFromTarget 0 gives a distance of 2.5.
            distance = Mathf.Max(distance, obstacle.radius + 1);
        }
       
        if (distance > 0) {
            Vector3 targetDir = resultDest - user.GetTransform().position;
            float targetDistance = targetDir.magnitude;
            if (useTargetForward == UseForwardType.RANDOM)
            {
                useTargetForward = (UnityEngine.Random.value < 0.5f) ? UseForwardType.FORWARD : UseForwardType.BACKWARD;
            }
            if (useTargetForward != UseForwardType.NONE)
            {
                // The offset from the target is at least 2, even when the requested distance is
                // smaller.
                float forwardDist = Mathf.Max(2f, distance);// 타겟이 머리를 돌려 나를 바라볼 경우를 대비해서 추가
                if (useTargetForward == UseForwardType.AUTO)
                {
                    // A negative dot means the target faces the user, so forward points to the
                    // user's side. Otherwise -forward does. Either way AUTO lands on the side of
                    // the target nearer the user.
                    if (Vector3.Dot(target.forward, targetDir.normalized) < 0)
                    {
                        targetDir = target.forward * forwardDist;
                    }
                    else
                    {
                        targetDir = -target.forward * forwardDist;
                    }

                }
                else if (useTargetForward == UseForwardType.FORWARD)
                {
                    targetDir = target.forward * forwardDist;

                }
                else if(useTargetForward == UseForwardType.BACKWARD)
                {
                    targetDir = -target.forward * forwardDist;
                }



                // The facing offset is added to the target's position, not to the user's.
                resultDest += targetDir;

            }
            else
            {
                // Stops short of the target along the user-to-target line. With the user 10 away
                // and a distance of 2.5, the point is 7.5 from the user. A user already within 2.5
                // gets a 0.1 step toward the target.
                float maxDistance = Mathf.Max(0.1f, (targetDistance - distance));
                targetDir.Normalize();
                resultDest = (targetDir * maxDistance) + user.GetTransform().position;
            }

        }
        return resultDest;
    }

    //1-26. auto의 경우 대상 머리위치(forward)를 체크해 우측좌측중 하나로감
    public static bool CanProperDestinationToTarget(AbstractLogic self, float attackRange, AbstractLogic _target, out Vector3 dest) {
        MovableObject path = self.GetMovableObejct();
        Transform target = _target.GetTransform();
        Vector3 newTargetDest = target.position;
        
        // The 0.1 margin keeps the stop inside attack range. For example, a range of 5 gives 4.9.
        float distanceFromTarget = attackRange -0.1f;
        float localTargetDistance = distanceFromTarget;
        UseForwardType equalPosCheck = UseForwardType.NONE;

        NavMeshObstacle navMesh = null;

        //2. 로비, 레이드 인경우
        if (MainManager.Instance.stageType == (int)StageType.RAID|| MainManager.Instance.stageType == (int)StageType.LOBBY )


        {
            // 20. navMesh를 타는 놈이면 자기 체크함.
            navMesh = _target.GetNavMeshObstcle();
            // When the target is facing the user, BACKWARD is passed. Otherwise AUTO is passed,
            // which resolves to -forward with the same positions. Either way the first try is a
            // spot behind the target.
            if (navMesh != null) {

                Vector3 targetDir = newTargetDest - self.GetTransform().position;

                equalPosCheck = UseForwardType.AUTO;

                if (Vector3.Dot(target.forward, targetDir.normalized) < 0) {
                    equalPosCheck = UseForwardType.BACKWARD;
                }
                
                newTargetDest = GetTargetDestination(self, _target, localTargetDistance, equalPosCheck);
                // The point already sits at the right distance, so the path query is given a stop
                // distance of zero.
                localTargetDistance = 0;
            }
        }
        
        bool isOk = false;
        // GetProperDestination reports through isOk whether the point can be reached.
        dest = path.GetProperDestination(newTargetDest, localTargetDistance, out isOk);

        if (!isOk) { 
            if (attackRange > 2)
            {
               
                // Retries once with a range of 2, which becomes a 1.9 stop distance. A range of 2
                // or less does not recurse again.
                return CanProperDestinationToTarget(self, 2, _target, out dest);
            }else
            {
                // After the spot behind the target fails, tries the spot in front of it at the
                // original distance, passing the extra true flag to the path query.
                if (equalPosCheck != UseForwardType.NONE && navMesh != null)
                {
                    if (equalPosCheck == UseForwardType.BACKWARD || equalPosCheck == UseForwardType.AUTO) {
                        equalPosCheck = UseForwardType.FORWARD;
                    }
                    else
                    {
                        equalPosCheck = UseForwardType.BACKWARD;
                    }

                    newTargetDest = GetTargetDestination(self, _target, distanceFromTarget, equalPosCheck);
                 
                    dest = path.GetProperDestination(newTargetDest, localTargetDistance, out isOk, true);
                 
                }else
                {
                    if (Logger.ENABLE_LOG)
                    {
                        Logger.Instance.LOG_ERROR("Can't find path:" + ((Component)self).name + " target : " + target.name + " @" + target.position + " dest:" + dest + "dist:" + localTargetDistance + "destNew:" + newTargetDest);
                    }
                }
            }
        }
         

        return isOk;
    }

    public static NetworkObject GetFirstAggroTarget(NetworkObject me, int targetEffecType)
    {
        // Among the aggro targets around me, returns the one whose CanGiveTargetEffect priority is
        // highest. Returns null when the list is null or empty.
        List<NetworkObject> tmp = Network.Instance.GetAggroTargetsAround(me.GetTransform().position);
        if (tmp != null)
        {
            // Starting at NONE means a candidate is only taken with a priority strictly above
            // NONE. Ties keep the earlier entry in the list.
            int prior = (int)AbstractLogic.GameTargetAffiliationPriorityType.NONE;
            NetworkObject target = null;
            for (int i = 0; i < tmp.Count; ++i)
            {
                NetworkObject cur = tmp[i];
                int curPri = me.GetLogic().CanGiveTargetEffect(cur, targetEffecType);
                if (prior < curPri)
                {
                    //우선순위가 높음.
                    target = cur;
                    prior = curPri;
                }
            }
            if (target != null)
            {
                return target;
            }
        }
        return null;

    }

    public static NetworkObject GetTarget(NetworkObject me, float farRange, AbstractLogic currentTarget, NetworkObject centerObject = null, int targetEffecType = (int)CommonDefine.TargetEffectTypeCode.ENEMY, bool checkHeight = true, bool keepLastTargetAlways = false)
    {
        // METALIC objects use the aggro list first and fall back to the distance search only when
        // it yields nothing.
        if (me.classType == NetworkObject.ObjectClassType.METALIC)
        {
            NetworkObject first = AIStateFindEnemyForPlayer.GetFirstAggroTarget(me, targetEffecType);
            if (first != null) {
                return first;
            }
        }
        // The first pass searches no farther than the AI sight range, even when farRange is
        // larger.
        NetworkObject target = Network.Instance.GetClosestTarget(me, Mathf.Min(CommonDefine.RANGE_AI_SEE_ENEMY, farRange), targetEffecType, currentTarget, centerObject, checkHeight);

        if (target == null && 0 < farRange) {
            //가장 가까운 대상 찾기.
            //근접 거리에서 못찾았다면, 일단 가장 멀리있어도 최대 시야 거리까지 모두 포함해서 적을 찾는다.
            target = Network.Instance.GetClosestTarget(me, farRange, targetEffecType, (keepLastTargetAlways) ? currentTarget : null, centerObject, checkHeight);
        }
        return target;
    }

    public override void Do() {
            // Defaults to enemies. The current skill's TargetEffect replaces this only when it is
            // a valid target effect code.
            int targetType = (int)CommonDefine.TargetEffectTypeCode.ENEMY;

            ActionIndex actInd = GetLogic().GetCurActionID();
            ActionObject act = ((Component)GetLogic()).GetComponent<ActionObject>();
            if (act != null)
            {
                int id = act.GetCurrentID(actInd);
                GameDB.Skills skillData;
                if (GetLogic().TryGetSkill(id, out skillData))
                {
                    if (AbstractLogic.IsTargetEffectCode(skillData.TargetEffect))
                    {
                        targetType = skillData.TargetEffect;
                    }
                    else
                    {
                        actInd = ActionIndex.NONE;
                    }
                }

            }
            
            
            Barricade barricadeBlocker = null;
            if (m_checkBarricade)
            {
                // Key A's barricade is searched first. Key B's is searched only if that search
                // found nothing.
                InGameItemType barrType = InGameItemType.KEY_BARRICADE_A;
                if (GetLogic().getInstanceItemCount(barrType) > 0)
                {
                    barricadeBlocker = AIStateTransitionCheckUnlock.Search(GetLogic(), GetLogic(), barrType);
                }
                if (barricadeBlocker == null)
                {

                    barrType = InGameItemType.KEY_BARRICADE_B;
                    if (GetLogic().getInstanceItemCount(barrType) > 0)
                    {
                        barricadeBlocker = AIStateTransitionCheckUnlock.Search(GetLogic(), GetLogic(), barrType);
                    }
                }
            }
            NetworkObject me = ((Component)GetLogic()).GetComponent<NetworkObject>();

            
             // The character's own auto-attack flag decides whether the current target is kept in
             // the wide search pass.
             NetworkObject closest = GetTarget(me, m_searchRange, GetLogic().GetTargetEnemy(), m_center, targetType, m_checkHeight, ((Component)GetLogic()).GetComponent<NetworkObject>().GetLogic().stageObject.isAutoAttack);

            if (closest != null)
            {
                if (barricadeBlocker != null)
                {
                    // Squared distances keep the same order as real ones, so a closer barricade
                    // wins without square roots.
                    float blockDistance = Vector3.SqrMagnitude(GetLogic().GetTransform().position - barricadeBlocker.GetTransform().position);
                    float enemyDistance = Vector3.SqrMagnitude(GetLogic().GetTransform().position - closest.GetTransform().position);
                    if (blockDistance < enemyDistance)
                    {
                        if (Logger.ENABLE_LOG)
                        {
                            Logger.Instance.DE_LOG("blocker closer");
                        }
                        closest = null;
                    }
                }
            }
  
            bool findTarget = false;

            // Uses Unity's implicit bool on the component, which is false for null or destroyed
            // objects.
            if (closest)
            {
                bool isselected = true;
                if (m_goTo)
                {
                    Vector3 dest;
                    
                    findTarget = CanProperDestinationToTarget(GetLogic(), GetLogic().GetAttackRange(), closest.GetLogic(), out dest);
                    if (findTarget)
                    {
                        // Walk speed is the default. Dash uses twice the run speed and falls back
                        // to walk speed when no Parameter component exists.
                        float useSpd = Parameter.AI_SPEED_WALK;
                        if (m_dash)
                        {
                            Parameter param = ((Component) GetLogic()).GetComponent<Parameter>();
                            if (param) //dash
                            {
                                useSpd = param.RUN * 2;
                            }
                        }
                        bool isOk = GetLogic().GoToPoint(dest, Vector3.up, true, false, useSpd);
                        

                        if (m_dash)
                        {
                            if (act != null)
                            {
                                // The dash action is only started when no action pose is playing,
                                // so an ongoing action is not interrupted.
                                if (GetLogic().GetActionPoseState() == AbstractLogic.ActionPoseState.NONE)
                                {
                                    act.SetAction(ActionIndex.DASH, false, false, 0, false, 0, null, 2);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Logger.ENABLE_LOG)
                        {
                            Logger.Instance.DE_LOG("unreachable " + ((Component)GetLogic()).name + " >>>> " + closest.name);
                        }
                    }

                    // A target with no reachable point is not selected. Without goTo it stays
                    // selected.
                    isselected = findTarget;





                }
                else
                {
                    if (Logger.ENABLE_LOG)
                    {
                        Logger.Instance.DE_LOG("not go" + ((Component)GetLogic()).name + " >>>> " + closest.name);
                    }
                }
                if (isselected)
                {
                    //같은놈이면 건너뜀
                    bool isSame = GetLogic().CheckTargetChange(global::Defines.Key.TARGET, closest.GetLogic());
                    // The selection event is only sent when CheckTargetChange returns true. Its
                    // payload is "True:" followed by the target's network id as a long.
                    if (isSame)
                    {
                        AIState.RequestEvent(GetLogic().GetNetworkObject(), (int) Defines.NetworkEvent.EventIndex.TARGET_SELEC,
                            "True:" + NUID.ToLong(closest.networkID).ToString());
                    }
                   
                }

       
            }
            else
            {
                // With no target, the key-only overload is checked, and the event payload is the
                // key name itself.
                bool isTargetOk = GetLogic().CheckTargetChange(global::Defines.Key.TARGET);
                if (isTargetOk)
                {
                    AIState.RequestEvent(((Component)GetLogic()).GetComponent<NetworkObject>(), (int) Defines.NetworkEvent.EventIndex.TARGET_SELEC,
                        global::Defines.Key.TARGET);
                }
            }

            
            // Reached when no path was found, when goTo is off, or when a closer barricade removed
            // the enemy. In any of these cases the character goes to the barricade if one was
            // found.
            if (!findTarget) {


            // 7-2-0 인게임 전부 사용
            if (barricadeBlocker != null)
            {
                        if (Logger.ENABLE_LOG)
                        {
                            Logger.Instance.DE_LOG("Barricade:" + barricadeBlocker.name);
                        }
                        BarricadeWithKey b = barricadeBlocker.GetComponent<BarricadeWithKey>();
                        Vector3 destLook = barricadeBlocker.GetTransform().position;
                        if (b != null)
                        {
                            // For a keyed barricade, the character walks to its trigger rather
                            // than to the barricade itself.
                            destLook = b.trigger.transform.position;
                        }
                        bool gotoB = GetLogic().GoToPoint(destLook, Vector3.up, true, true, AIState.FIND_RANGE, false);
            }
            }

    }

    /// <summary>
    /// The first aggro target around a character, by the side its copy type names.
    /// </summary>
    public static NetworkObject GetFirstAggroTarget(AbstractLogic me, AggroCopyType copyType)
    {
        // Converts the copy type to its target effect code and uses the NetworkObject overload.
        return GetFirstAggroTarget(me.GetNetworkObject(), (int)copyType);
    }
}
