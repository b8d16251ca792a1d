/*
 * Two coroutines on this partial class poll every half second while a target or monster collection
 * is non-empty, tracking whether the local player has stayed within 3.5 units of an anchor
 * position. That stay count decides a retarget flag, which goes into a target-checking call that
 * keeps the path, target, distance and lock state through ref parameters. When a path exists and
 * the matching alarm is shown, they refresh the alarm direction each frame for up to one second
 * toward a point taken from the path. After that, an unlocked target is dropped and its direction
 * display removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Network;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class StageObject : AbstractGlobalInstanceWithMission<StageObject>
{
    #region 定数定義

    public enum GUIType
    {
        HP,
        MISS_PLAYER,
        MISS_MONSTER,
        CRITICAL_PLAYER,
        CRITICAL_MONSTER,
        BLOCK_PLAYER,
        BLOCK_MONSTER,
        NUMBER_PEB,

        /// <summary>
        /// LAST is 8, the count of entries from HP (0) to NUMBER_PEB (7); the aliases below reuse
        /// existing values, so DAMAGE or INGAME_STAGE_GUI_MONSTER_ATTACK compare equal to HP.
        /// </summary>
        LAST,

        // names the callers use
        DAMAGE = HP,
        DODGE = MISS_PLAYER,
        INGAME_STAGE_GUI_MONSTER_ATTACK = HP,
        INGAME_STAGE_GUI_MONSTER_SKILL_DAMAGE = CRITICAL_MONSTER,
        INGAME_STAGE_GUI_MONSTER_DAMAGE = HP,
        INGAME_STAGE_GUI_MONSTER_DAMAGE_SUB = HP,
    }

    public enum CanNotRevivalType
    {
        NONE,
        FUSION_LEVEL_LOW, // 融合度が低すぎて何もできない
        MAP_TIME_LIMIT, // ステージ残り時間が制限以下
    };

    #endregion

    #region システム関数

    private IEnumerator OnJoinRoom()
    {
        // Five polls at 0.5 seconds each means about 2.5 seconds of staying put, plus the time of
        // any one-second alarm loops, before retargeting is allowed.
        int lFollowThreshold = 5;
        List<Network._TempTargetDistanceData> lExceptForWaryData = new List<_TempTargetDistanceData>();

        NetworkObject lTargetNetworkObject = null;
        // Starts at 1000 and is carried between iterations through the ref call.
        float lTargetDistance = 1000.0f;
        bool lIsTargetLocked = false;

        Vector3 lNowPlayerPos = this.GetMyPlayer().transform.position;
        int lFollowCount = 0;
        NavMeshPath lPath = null;
        // 敵がいるかどうかチェック
        while (this.targetGroup.Count > 0)
        {
            // Once isTutorialDone is true the loop only waits, so no tracking or alarm work
            // happens.
            if (this.isTutorialDone)
            {
                yield return new WaitForSeconds(0.5f);
                continue;
            }

            // ローカルプレイヤーが一定距離内に留まっているか
            Vector3 lPlayerPos = this.GetMyPlayer().transform.position;
            // The distance is measured from a fixed anchor, not from the last poll. Moving 2 units
            // counts as staying; reaching 4 units moves the anchor to the new position and
            // restarts the count at 0.
            if (Vector3.Distance(lPlayerPos, lNowPlayerPos) < 3.5f)
            {
                ++lFollowCount;
            }
            else
            {
                lFollowThreshold = 5;
                lFollowCount = 0;
                lNowPlayerPos = lPlayerPos;
            }

            // 追跡対象の設定
            bool lIsValidTarget = (lFollowCount >= lFollowThreshold) &&
                                  (this.GetMyPlayer().getMyPlayerIndex() == PlayerIndex.PLAYER1);
            // Only the PLAYER1 client retargets, and resetting the count means the next retarget
            // needs another five qualifying polls.
            if (lIsValidTarget)
            {
                lFollowCount = 0;
                lFollowThreshold = 5;
                PlayerLogic lPlayerLogic = this.GetMyPlayer().GetComponent<PlayerLogic>();
                if (lPlayerLogic)
                {
                    lPlayerLogic.CheckTargetsDirection();
                }
            }

            // Passing by ref keeps the path, target, distance and lock across iterations, and the
            // same exclusion list is reused every time.
            this.CheckTargetInfoForPlayer(
                ref lExceptForWaryData,
                ref lPath,
                ref lTargetNetworkObject,
                ref lTargetDistance,
                ref lIsTargetLocked,
                lIsValidTarget
                );

            if (lPath == null || !this.wayMessage.IsHelpMeAlarmShown())
            {
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                // 警報中なら移動経路を描画する
                float lStartTime = AbstractSingleton<MainManager>.Instance.GetTime();
                // The do-while runs at least one frame and stops after one second of MainManager
                // time, or sooner if the alarm is hidden.
                do
                {
                    // 敵がいる場所を更新
                    var lTargetPos = this.ApproachableVectorFromRoute(ref lPath);
                    var lDiff = lTargetPos - GetMyPlayer().transform.position;
                    // Within 3 units the alarm is not updated, so it keeps its previous direction.
                    if (lDiff.magnitude > 3.0f)
                    {
                        this.wayMessage.ShowHelpMeAlarm(lDiff, null, false);
                    }
                    yield return null;
                } while (AbstractSingleton<MainManager>.Instance.GetTime() - lStartTime < 1.0f &&
                         this.wayMessage.IsHelpMeAlarmShown());
            }

            // Clearing an unlocked target whose logic is not PLAYER1 lets the next check pick a
            // new one.
            if (lTargetNetworkObject != null && !lIsTargetLocked)
            {
                if (lTargetNetworkObject.GetLogic().getMyPlayerIndex() != PlayerIndex.PLAYER1)
                {
                    // 方向表示削除
                    this.wayMessage.HelpMeGUIOut();
                    lTargetNetworkObject = null;
                }
            }
        }
    }

    /// <summary>
    /// Same loop as OnJoinRoom, but it runs over monsterGroup, uses the monster alarm, and does not
    /// call CheckTargetsDirection on retarget.
    /// </summary>
    private IEnumerator OnMonsterGroupChanged()
    {
        Logger.Instance.DE_LOG("----- MonsterGroupChanged -----");

        int lFollowThreshold = 5;
        List<Network._TempTargetDistanceData> lExceptForWaryData = new List<_TempTargetDistanceData>();

        NetworkObject lTargetNetworkObject = null;
        float lTargetDistance = 1000.0f;
        bool lIsTargetLocked = false;
        Vector3 lNowPlayerPos = this.GetMyPlayer().transform.position;
        int lFollowCount = 0;
        NavMeshPath lPath = null;
        int lminMonsterCountForShowAlarm
            = AbstractSingleton<GameDB>.Instance.GetOtherData().minMonsterCountForShowAlarm;

        while (this.monsterGroup.Count > 0)
        {
            // Tracking runs only when the monster count is at or below the configured value. With
            // a value of 3, four monsters means waiting and three means tracking.
            if (this.isTutorialDone || this.monsterGroup.Count > lminMonsterCountForShowAlarm)
            {
                yield return new WaitForSeconds(0.5f);
                continue;
            }

            // ローカルプレイヤーが一定距離内に留まっているか
            Vector3 lPlayerPos = this.GetMyPlayer().transform.position;
            if (Vector3.Distance(lPlayerPos, lNowPlayerPos) < 3.5f)
            {
                ++lFollowCount;
            }
            else
            {
                lFollowThreshold = 5;
                lFollowCount = 0;
                lNowPlayerPos = lPlayerPos;
            }

            // 追跡対象が変更可能か
            bool lIsValidTarget = (lFollowCount >= lFollowThreshold) &&
                                  (this.GetMyPlayer().getMyPlayerIndex() == PlayerIndex.PLAYER1);
            if (lIsValidTarget)
            {
                lFollowCount = 0;
                lFollowThreshold = 5;
            }

            this.checkMonsterAlarm(
                ref lExceptForWaryData,
                ref lPath,
                ref lTargetNetworkObject,
                ref lTargetDistance,
                ref lIsTargetLocked,
                lIsValidTarget
            );

            if (lPath == null || !this.wayMessage.IsMonsterAlarmShown())
            {
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                // 警報中なら移動経路を描画する
                float lStartTime = AbstractSingleton<MainManager>.Instance.GetTime();
                do
                {
                    // 敵がいる場所を更新
                    var lTargetPos = this.ApproachableVectorFromRoute(ref lPath);
                    var lDiff = lTargetPos - GetMyPlayer().transform.position;
                    if (lDiff.magnitude > 3.0f)
                    {
                        this.wayMessage.ShowMonsterAlarm(lDiff, null, false);
                    }
                    yield return null;
                } while (AbstractSingleton<MainManager>.Instance.GetTime() - lStartTime < 1.0f &&
                         this.wayMessage.IsMonsterAlarmShown());
            }

            // Unlike OnJoinRoom, any unlocked target is cleared on every pass regardless of its
            // player index.
            if (lTargetNetworkObject != null && !lIsTargetLocked)
            {
                // 方向表示削除
                this.wayMessage.MonsterAlarmGUIOut();
                lTargetNetworkObject = null;
            }
        }
    }

    #endregion
}
