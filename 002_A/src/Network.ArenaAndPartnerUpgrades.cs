/*
 * Builds and sends the client's requests to the server for arena play, retention finishes, partner
 * upgrades, skill slots and campaign missions, as part of the Network class. Each Send method
 * stores the caller's handler under its protocol, writes its fields into a ZPacket between
 * StartPacket and EndPacket, and passes the packet to SendPacket. After sending, arena start and
 * finish packets are also kept in a _RetryForStageFinish object. Shared timestamps and flags gate
 * several arena requests, so repeated calls in quick succession are dropped or answered locally.
 * _TempTargetDistanceData pairs a NetworkObject with a priority and a distance, and supplies an
 * ordering for them.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Network : ZTCPPacket
{
    public class _TempTargetDistanceData
    {
        public _TempTargetDistanceData(NetworkObject t, float dist, int priority)
        {
            target = t;
            distance = dist;
            this.priority = priority;
        }

        /// <summary>
        /// Orders by priority ascending, then by distance ascending, so it can be passed to
        /// List.Sort as a Comparison. For example, priority 0 at 5.0 against priority 0 at 3.0
        /// returns 1, which puts the closer one first. Priority 1 at 1.0 against priority 0 at 9.0
        /// also returns 1, because priority is compared before distance.
        /// </summary>
        public static int Compare(_TempTargetDistanceData s1, _TempTargetDistanceData s2)
        {
            if (s1.priority > s2.priority)
                return 1;
            else if (s1.priority < s2.priority)
                return -1;

            if (s1.distance < s2.distance)
                return -1;
            else if (s1.distance > s2.distance)
                return 1;

            return 0;
        }

        public NetworkObject target;
        public float distance;
        public int priority;

        /// <summary>
        /// A target of no priority, with the place in the code that found it, for the logs.
        /// </summary>
        public _TempTargetDistanceData(NetworkObject t, float dist, string caller) : this(t, dist, 0)
        {
            this.caller = caller;
        }

        /// <summary>
        /// The three-argument constructor leaves this null; only the constructor that takes a
        /// caller sets it.
        /// </summary>
        public string caller;
    }

    private sealed partial class _RetryForStageFinish
    {
        /// <summary>
        /// The packet kept for resending, with the game time it was stored; ResetStageFinishPacket
        /// clears both.
        /// </summary>
        public ZPacket retryStageFinishPacket;
        public float timeStageFinishPacket;
        public int retryStageFinishCount;
        public bool retryMsgBoxShown;
        /// <summary>
        /// Given at construction and kept through resets, unlike the other fields.
        /// </summary>
        public GameObject gameObject;
        public string callbackMethod;

        public _RetryForStageFinish(GameObject target, string callbackMethod)
        {
            retryStageFinishPacket = null;
            timeStageFinishPacket = 0.0f;
            retryStageFinishCount = 0;
            retryMsgBoxShown = false;
            gameObject = target;
            this.callbackMethod = callbackMethod;
        }

        /// <summary>
        /// Stores the packet and stamps it with the current game time. The count and the
        /// message-box flag are left unchanged, so a new send calls ResetStageFinishPacket first.
        /// </summary>
        public void SetPacket(ZPacket packet)
        {
            retryStageFinishPacket = packet;
            timeStageFinishPacket = MainManager.Instance.GetTime();
            Logger.Instance.LOG_WARNING("Retry packet set");
        }

        /// <summary>
        /// Returns every field to its constructed value except the target object and the callback
        /// name.
        /// </summary>
        public void ResetStageFinishPacket()
        {
            retryStageFinishPacket = null;
            timeStageFinishPacket = 0.0f;
            retryStageFinishCount = 0;
            retryMsgBoxShown = false;
            Logger.Instance.LOG_WARNING("Retry packet reset");
        }
    }

    /// <summary>
    /// Sends a single byte setting. The PUSH_CHANGE handler slot is overwritten, so a second call
    /// before the reply replaces the first caller's handler.
    /// </summary>
    public void SendPushChange(byte pushon, CallbackHandler handler = null)
    {
        PROTOCOL protocol = PROTOCOL.PUSH_CHANGE;
        _protocolHandlers[protocol] = handler;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.AddByte(pushon);
        packet.EndPacket(Common._Features.KakaoPlatform);

        bool ret = SendPacket(packet, false);
    }

    /// <summary>
    /// Runs the stored ARENA_READY handler, then locks further ready requests until SendArenaReady
    /// finds the last send older than ArenaReadyTimeout.
    /// </summary>
    public void CallbackForArenaReady(int result)
    {
        CallbackServerResponse(PROTOCOL.ARENA_READY, result);
        _isArenaReadyLocked = true;
    }

    public void SendArenaReady(CallbackHandler handler = null)
    {
        Logger.Instance.LOG_WARNING("SendArenaReady in Netowork.cs");
        // While locked, a call made within ArenaReadyTimeout of the last send is dropped with no
        // callback. After that timeout the lock is lifted and the request continues.
        if (_isArenaReadyLocked)
        {
            if (MainManager.Instance.GetTime() - _arenaReadySendTime > Common._Features.ArenaReadyTimeout)
            {
                _isArenaReadyLocked = false;
                Logger.Instance.DE_LOG("ARENA_READY : reset knockback");
            }
            else
            {
                Logger.Instance.LOG_WARNING("ARENA_READY : retry");
                return;
            }
        }

        PROTOCOL protocol = PROTOCOL.ARENA_READY;
        _protocolHandlers[protocol] = handler;

        // A call less than one second after the last send skips the server and reports success
        // locally through CallbackForArenaReady, which also sets the lock. For example, sent at
        // 20.0 and called again at 20.4: no packet goes out and the handler gets TRUE.
        if (_arenaReadySendTime > 0.0f && MainManager.Instance.GetTime() - _arenaReadySendTime < 1.0f)
        {
            CallbackForArenaReady(CacheProtocol.TRUE);
            return;
        }
        // The timestamp moves only when a packet is actually built and sent.
        _arenaReadySendTime = MainManager.Instance.GetTime();

        _isArenaReadyLocked = false;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.AddInt(0);
        packet.EndPacket(Common._Features.KakaoPlatform);

        bool ret = SendPacket(packet);
    }

    public void SendArenaStart(long uuid, CallbackHandler handler = null)
    {
        Logger.Instance.LOG_WARNING("SendArenaStart in Network.cs");
        PROTOCOL protocol = PROTOCOL.ARENA_START;
        _protocolHandlers[protocol] = handler;

        ca0595886a8ee8de734c021e006ea424b = Common._FeatureFloat.StageStartWaitSeconds;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.AddLong(uuid);
        // The squad is written as slot and value pairs only when it has two or more members. Slots
        // start at 1, so the closing zero byte ends the list. For example, squad [7, 9] writes 1,
        // 7, 2, 9, then 0; a null or one-member squad writes only the 0.
        List<int> squad = MainManager.Instance.GetArenaSquad();
        if(squad != null &&squad.Count > 1)
        {
            for(int i = 0; i < squad.Count; i++)
            {
                packet.AddByte((byte)(i + 1));
                packet.AddInt((byte)squad[i]);
            }
        }
        // Runs whether or not the squad was written.
        MainManager.Instance.SetArenaSquad();
        packet.AddByte((byte)0); // terminate
        packet.EndPacket(Common._Features.KakaoPlatform);

        // Resetting before the send clears the count and the message-box flag left by an earlier
        // start. The retry object is created once and reused, and SetPacket afterwards records
        // this packet and its time.
        if (_arenaStartRetry != null)
            _arenaStartRetry.ResetStageFinishPacket();

        bool ret = SendPacket(packet, true);

        if (_arenaStartRetry == null)
            _arenaStartRetry = new _RetryForStageFinish(gameObject, "NetworkRetryToSendArenaStartPacket");
        _arenaStartRetry.SetPacket(packet);
    }

    public void SendArenaFinish(byte victory = 2, CallbackHandler handler = null)
    {
        // With no auth key or a zero target uuid, nothing is sent and the handler is neither
        // stored nor called.
        if (_arenaAuthKey == null)
            return;
        if (_arenaTargetUuid == 0)
            return;
        Logger.Instance.LOG_WARNING("SendArenaFinish to " + _arenaTargetUuid + ", victory = " + victory);
        PROTOCOL protocol = PROTOCOL.ARENA_FINISH;
        _protocolHandlers[protocol] = handler;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.AddLong(_arenaTargetUuid);
        packet.AddString(_arenaAuthKey);
        packet.AddByte(victory);

        packet.EndPacket(Common._Features.KakaoPlatform);

        if (_arenaFinishRetry != null)
            _arenaFinishRetry.ResetStageFinishPacket();

        bool ret = SendPacket(packet, true);

        if (_arenaFinishRetry == null)
            _arenaFinishRetry = new _RetryForStageFinish(gameObject, "NetworkRetryToSendArenaFinishPacket");
        _arenaFinishRetry.SetPacket(packet);

        // Stage data is reset only after the packet has been stored for retry.
        ResetStageData();
    }

    public void ResetWaitForArenaRanking()
    {
        _isWaitingForArenaRanking = false;
    }

    public bool IsWaitingForArenaRanking()
    {
        return _isWaitingForArenaRanking;
    }

    public void SendArenaRanking(int start, int end, byte _class, int listType, CallbackHandler handler = null)
    {
        // The flag is set before the send and cleared only by ResetWaitForArenaRanking, so every
        // later ranking request is dropped until that is called.
        if(_isWaitingForArenaRanking)
        {
            // 이전에 보낸 Protocol의 응답을 받지 못했을 경우 무시.
            Logger.Instance.LOG_WARNING("isWaitingForArenaRanking");
            return;
        }
        _isWaitingForArenaRanking = true;

        PROTOCOL protocol = PROTOCOL.ARENA_RANKING;
        _protocolHandlers[protocol] = handler;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.AddInt(start);
        packet.AddInt(end);
        packet.AddByte(_class);
        packet.AddByte((byte)listType);
        packet.EndPacket(Common._Features.KakaoPlatform);

        bool ret = SendPacket(packet);
    }

    public void SendArenaReward(CallbackHandler handler = null)
    {
        // One-second throttle; a send time of zero means nothing was sent yet, so the first call
        // passes. For example, sent at 10.0: a call at 10.5 is dropped with no callback, and a
        // call at 11.2 is sent.
        if (_arenaRewardSendTime > 0.0f && MainManager.Instance.GetTime() - _arenaRewardSendTime < 1.0f)
        {
            return;
        }
        _arenaRewardSendTime = MainManager.Instance.GetTime();

        PROTOCOL protocol = PROTOCOL.ARENA_REWARD;
        _protocolHandlers[protocol] = handler;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.EndPacket(Common._Features.KakaoPlatform);

        bool ret = SendPacket(packet);
    }

    public void SendArenaOpponent(CallbackHandler handler = null)
    {
        ca0595886a8ee8de734c021e006ea424b = MainManager.Instance.GetTime();
        // The opponent list is replaced with an empty list before each request.
        _arenaOpponents = new List<Player>();

        PROTOCOL protocol = PROTOCOL.ARENA_OPPONENT;
        _protocolHandlers[protocol] = handler;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.EndPacket(Common._Features.KakaoPlatform);

        bool ret = SendPacket(packet);
    }

    public void SendRetentionFinish(short doctorid, CallbackHandler handler = null)
    {
        // DoctorID 에 대한 콜백을 따로 둔다, 변형 처리를 위해
        if (_retentionFinishHandlers == null)
            _retentionFinishHandlers = new Dictionary<short, CallbackHandler>();
        // Keeps one handler per doctor id; sending the same id again replaces the earlier handler.
        if (_retentionFinishHandlers.ContainsKey(doctorid))
            _retentionFinishHandlers[doctorid] = handler;
        else
            _retentionFinishHandlers.Add(doctorid, handler);

        PROTOCOL protocol = PROTOCOL.RETENTIONFINISH;
        // The protocol slot always points to the shared RetentionFinishCallback, created once and
        // bound to this gameObject by method name, which then routes the reply by doctor id.
        if (_retentionFinishCallback == null)
            _retentionFinishCallback = new CallbackHandler(gameObject, "RetentionFinishCallback");
        _protocolHandlers[protocol] = _retentionFinishCallback;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.AddShort(doctorid);
        packet.EndPacket(Common._Features.KakaoPlatform);

        bool ret = SendPacket(packet);
    }
    public void RetentionFinishCallback(object data)
    {
        // The stored handler runs only when the result is TRUE; any other result is dropped with
        // no call. A null handler is skipped, and the dictionary entry stays after use.
        RetentionFinishCommand.RetentionFinishResult retentionFinishResult = (RetentionFinishCommand.RetentionFinishResult)data;
        if (retentionFinishResult.result == CacheProtocol.TRUE)
        {
            CallbackHandler handler;
            if (_retentionFinishHandlers.TryGetValue(retentionFinishResult.doctorID, out handler) && handler != null)
                handler.Callback(data);
        }

    }

    /// <summary>
    /// The field order is type, uuid, skill type, then skill id, which sets the packet layout.
    /// </summary>
    public void SendPartnerSkillUpgrade(long partner_uuid, ushort skillid, byte type = 1, byte skilltype = 1, CallbackHandler handler = null)
    {
        PROTOCOL protocol = PROTOCOL.PARTNERSKILLUPGRADE;
        _protocolHandlers[protocol] = handler;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.AddByte(type);
        packet.AddLong(partner_uuid);
        packet.AddByte(skilltype);
        packet.AddUshort(skillid);
        packet.EndPacket(Common._Features.KakaoPlatform);

        bool ret = SendPacket(packet);
    }

    public void SendPartnerGradeUpgrade(long partner_uuid, byte type = 1, CallbackHandler handler = null)
    {
        PROTOCOL protocol = PROTOCOL.PARTNERGRADEUPGRADE;
        _protocolHandlers[protocol] = handler;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.AddByte(type);
        packet.AddLong(partner_uuid);
        packet.EndPacket(Common._Features.KakaoPlatform);

        bool ret = SendPacket(packet);
    }

    /// <summary>
    /// The target uuid is written before the source uuid.
    /// </summary>
    public void SendPartnerEnchant(long target_uuid, long source_uuid, byte type = 1, CallbackHandler handler = null)
    {
        PROTOCOL protocol = PROTOCOL.PARTNERENCHANT;
        _protocolHandlers[protocol] = handler;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.AddByte(type);
        packet.AddLong(target_uuid);
        packet.AddLong(source_uuid);
        packet.EndPacket(Common._Features.KakaoPlatform);

        bool ret = SendPacket(packet);
    }

    public void SendSkillSlotChange(byte skill_type, byte skill_slot, byte skill_uuid, CallbackHandler handler = null)
    {
        PROTOCOL protocol = PROTOCOL.SKILLSLOTCHANGE;
        _protocolHandlers[protocol] = handler;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);
        packet.AddByte(skill_type);
        packet.AddByte(skill_slot);
        packet.AddByte(skill_uuid);
        packet.EndPacket(Common._Features.KakaoPlatform);

        bool ret = SendPacket(packet);
    }

    /// <summary>
    /// Writes the target byte, then the mission string; the handler slot is overwritten, as in the
    /// other senders.
    /// </summary>
    public void SendCampaignCheckMission(byte target, string mission, CallbackHandler handler = null)
    {
        PROTOCOL protocol = PROTOCOL.CAMPAIGN_CHECK_MISSION;
        _protocolHandlers[protocol] = handler;

        ZPacket packet = new ZPacket();
        packet.StartPacket((int)protocol);

        packet.AddByte(target);
        packet.AddString(mission);
        packet.EndPacket(Common._Features.KakaoPlatform);

        SendPacket(packet);
    }
}
