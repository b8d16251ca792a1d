/*
 * Takes one queued incoming packet per call and applies it to the local game world. The packet is
 * dequeued under packetQueueLock and then routed by protocol number: a command registered in
 * CommandManager handles it if one exists, otherwise the switch reads the fields itself. Each case
 * calls StartPacket and then pops fields in the exact order the sender wrote them. It looks up the
 * target NetworkObject in networkObjects by NUID.Key(uuid) and calls its logic. The shared state
 * read and changed here is networkObjects, networkObjectActives, isHost and the static HostUUID.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Network : ZTCPPacket
{
    /// <summary>
    /// Handles at most one packet per call, and an empty queue returns at once, so draining the
    /// queue takes repeated calls.
    /// </summary>
    public override void ProcessNewPacket()
    {
        ZPacketOut packetIn = null;

        // The empty check and the dequeue share one lock, so no other thread can take the last
        // packet between them. All the handling below runs after the lock is released, which keeps
        // the lock held only briefly.
        lock (packetQueueLock)
        {
            if (packetQueue.Count == 0)
                return;

            packetIn = packetQueue.Dequeue();
        }
        // The protocol picks the route: a registered command first, then the switch. A protocol
        // with neither falls to default and is discarded.
        int protocol = packetIn.Protocol;

        // Command 객체를 사용해서 통신을 할 수 있으면 사용하고
        if (AbstractSingleton<CommandManager>.Instance.commands.ContainsKey(protocol))
        {
            // Every command-handled protocol except L_REQ_LOGIN reports a successful server
            // response with an empty message before the command runs.
            if (protocol != (int)ZNET.L_REQ_LOGIN)
            {
                AbstractSingleton<MainManager>.Instance.ServerResponse(true, string.Empty);
            }

            // The ContainsKey check above found this key. The return below means a protocol is
            // handled by the command or the switch, never both.
            Command command = AbstractSingleton<CommandManager>.Instance.commands[protocol];
            command.Request(packetIn);
            return;
        }

        // 아닌 경우에는 하나씩 통신을 구현한다
        switch (protocol)
        {
            case (int)ZNET.R_LOGIN_OK:
                {
                    // StartPacket comes before any pop in every case. The pops read fields
                    // strictly in sequence, so changing their order or skipping one would misread
                    // every later field.
                    packetIn.StartPacket();
                    int uuid = packetIn.popInt();
                    // Compares the received uuid with this client's own static uuid. With an own
                    // uuid of 7, receiving 7 sets isHost true and receiving 3 sets it false.
                    isHost = (Network.uuid == uuid);
                    AbstractSingleton<Logger>.Instance.DE_LOG("바보1 내 uuid : " + uuid + " 내가 호스트냐 : " + isHost);
                }
                break;

            case (int)ZNET.R_CHARACTER_LIST_ACK:
                {
                    packetIn.StartPacket();

                    // 1. 몇명이 있는가
                    Player player = new Player();

                    // The first int is either a player uuid or the R_CHARACTER_LIST_ACK_OK value,
                    // which ends the list. An empty list is that value alone. The log line calls
                    // it a head count, but the loop uses it as a uuid.
                    int n = packetIn.popInt();
                    AbstractSingleton<Logger>.Instance.DE_LOG("바보2 0. 접속자 인원 : " + n);
                    // Trace: the ints 12, the fields for 12, 15, the fields for 15, then the
                    // terminator value process two players and stop. A player whose uuid equals
                    // the terminator's numeric value would end the list instead.
                    while (n != (int)ZNET.R_CHARACTER_LIST_ACK_OK)
                    {
                        //2. 그들의 정보는 어떠한가
                        player.uuid = n;
                        AbstractSingleton<Logger>.Instance.DE_LOG("바보2 1. 접속자 uuid : " + n);

                        // Each record is read in this order: userid, playername, class byte,
                        // level, exp, face byte, hair byte, one item id, position, Euler rotation,
                        // game mode, stage, state.
                        player.userid = packetIn.popString();
                        player.playername = packetIn.popString();
                        player.byClass = packetIn.popByte();
                        player.level = packetIn.popInt();
                        player.exp = packetIn.popInt();
                        player.face = packetIn.popByte();
                        player.hair = packetIn.popByte();

                        // Each record carries one item id. It is wrapped in a one-element items
                        // array with slot M_OFF.
                        int itemid = packetIn.popInt();
                        player.items = new CommonItem[1];
                        player.items[0] = new CommonItem();
                        player.items[0].itemid = itemid;
                        player.items[0].slot = (byte)ZNET.M_OFF;
                        AbstractSingleton<Logger>.Instance.DE_LOG("바보2 2. 접속자가 끼고 있는 아이템 : " + itemid);
                        
                        Vector3 position = Vector3.zero;
                        Vector3 rotationEuler = Vector3.zero;
                        position.x = packetIn.popFloat();
                        position.y = packetIn.popFloat();
                        position.z = packetIn.popFloat();
                        rotationEuler.x = packetIn.popFloat();
                        rotationEuler.y = packetIn.popFloat();
                        rotationEuler.z = packetIn.popFloat();
                        // The three angles are read as Euler degrees and converted to a quaternion
                        // for the transform.
                        Quaternion rotation = Quaternion.Euler(rotationEuler);

                        int classType = packetIn.popInt();
                        // The int is cast straight to GameMode without any range check.
                        player.gameMode = (GameMode)classType;

                        int stage = packetIn.popInt();
                        int state = packetIn.popInt();
                        AbstractSingleton<Logger>.Instance.DE_LOG("바보2 3. 접속자 현재 층 스테이지 : " + stage);

                        // uuid here is this client's own static id. The own record is still fully
                        // read, which keeps the stream aligned, but nothing is created for it.
                        if (uuid != player.uuid)
                        {
                            // Another player in Multi_Normal switches this client's MainManager
                            // mode to Multi_Normal. A Multi_BossRaid player seen by a non-host is
                            // rewritten to Multi_Disable before the character is created.
                            if (player.gameMode == GameMode.Multi_Normal)
                            {
                                // 내가 멀티 허용을 해놓는다
                                AbstractSingleton<MainManager>.Instance.gameMode = GameMode.Multi_Normal;
                            }
                            else if (player.gameMode == GameMode.Multi_BossRaid && isHost == false)
                            {
                                // 내가 Host가 아니라면 일단 멀티 못함
                                player.gameMode = GameMode.Multi_Disable;
                            }
                            AbstractSingleton<Logger>.Instance.DE_LOG("바보2 4. 접속자 허용된 모드 : " + player.gameMode);
                            

                            // 필요시 캐릭터 생성
                            NetworkObject networkObjectExist = null;
                            // A uuid that is already registered is logged as an error and left as
                            // it is, so repeated list packets create no duplicates. The Add calls
                            // below would throw on an existing key.
                            if (networkObjects.TryGetValue(NUID.Key(player.uuid), out networkObjectExist))
                            {
                                AbstractSingleton<Logger>.Instance.LOG_ERROR(string.Format("바보2 5. {0}는 이미 만들어진 캐릭터라서 생성하지 않습니다.", player.uuid));
                            }
                            else
                            {
                                // The new character is placed at the received pose and registered
                                // under the same key in both networkObjects and
                                // networkObjectActives. SetNetworkState then applies the received
                                // state and stage.
                                GameObject go = MainManager.CreateOtherPlayer(player, false, false, false, false);
                                go.transform.position = position;
                                go.transform.rotation = rotation;

                                NetworkObject networkObject = go.GetComponent<NetworkObject>();
                                AbstractSingleton<Logger>.Instance.DE_LOG("바보2 5. 접속자 캐릭터 생성 : " + player.uuid + " presser는 " + player.playername);

                                networkObjects.Add(NUID.Key(player.uuid), networkObject);
                                networkObjectActives.Add(NUID.Key(player.uuid), networkObject);
                                networkObject.GetLogic().SetNetworkState(state, stage);
                            }

                        }
                        // Reads the next uuid or the terminator. This runs on every iteration,
                        // including skipped and duplicate records, so the loop always advances
                        // through the stream.
                        n = packetIn.popInt();
                    }
                }

                break;

            case (int)ZNET.R_CHARACTER_OUT:
                {
                    packetIn.StartPacket();
                    // A departure packet carrying this client's own uuid is ignored entirely.
                    int uuid = packetIn.popInt();

                    if (uuid != Network.uuid)
                    {
                        NetworkObject networkObject = null;
                        if (networkObjects.TryGetValue(NUID.Key(uuid), out networkObject))
                        {
                            // OutFromServer runs while the object is still in both dictionaries,
                            // and the object is removed from both afterwards.
                            networkObject.GetLogic().OutFromServer();
                            bool bRemove = networkObjects.Remove(NUID.Key(uuid));
                            bool bRemove2 = networkObjectActives.Remove(NUID.Key(uuid));
                        }

                        // count is the number of active entries minus one, and this check runs
                        // even when the uuid was not found. Example: two active entries drop to
                        // one after the removal, so count is 0 and a non-host client promotes
                        // itself to host.
                        int count = networkObjectActives.Count - 1;
                        if (isHost == false && count == 0)
                        {
                            AbstractSingleton<Logger>.Instance.DE_LOG("9. 남은 인원은 나혼자 입니다. 호스트로 자동 승격합니다. 아마 BossRaid일겁니다. 게속 하세요");
                            isHost = true;
                        }
                    }
                }
                break;

            case (int)ZNET.R_START_MOVE:
                {
                    packetIn.StartPacket();
                    // The uuid and position are read and passed to ReceiveStop. For an unknown
                    // uuid the packet is read and dropped.
                    int uuid = packetIn.popInt();

                    Vector3 position = Vector3.zero;
                    position.x = packetIn.popFloat();
                    position.y = packetIn.popFloat();
                    position.z = packetIn.popFloat();

                    NetworkObject networkObject = null;
                    if (networkObjects.TryGetValue(NUID.Key(uuid), out networkObject))
                    {
                        networkObject.GetLogic().ReceiveStop(position);
                    }
                }
                break;

            case (int)ZNET.R_MOVE:
                {
                    packetIn.StartPacket();
                    int uuid = packetIn.popInt();

                    Vector3 position = Vector3.zero;
                    position.x = packetIn.popFloat();
                    position.y = packetIn.popFloat();
                    position.z = packetIn.popFloat();

                    // This packet carries only the Y rotation, which is passed to ReceiveRun
                    // together with the constant true.
                    float fRotationY = packetIn.popFloat();

                    NetworkObject networkObject = null;
                    if (networkObjects.TryGetValue(NUID.Key(uuid), out networkObject))
                    {
                        networkObject.GetLogic().ReceiveRun(position, true, fRotationY);
                    }
                }
                break;

            case (int)ZNET.S_MOVE: // 나를 리시브 하지 않으므로 Sleep 이 없다
                // S_MOVE is a list like the character list. Each record holds uuid, classType,
                // state, position, Euler rotation and stage, and the S_MOVE_OK value in the uuid
                // slot ends the list.
                AbstractSingleton<Logger>.Instance.DE_LOG("send 8 < size :  " + packetIn.Size);
                packetIn.StartPacket();
                {
                    int uuid = packetIn.popInt();
                    while (uuid != (int)ZNET.S_MOVE_OK)
                    {
                        int classType = packetIn.popInt();
                        int state = packetIn.popInt();

                        Vector3 position = Vector3.zero;
                        Vector3 rotationEuler = Vector3.zero;
                        position.x = packetIn.popFloat();
                        position.y = packetIn.popFloat();
                        position.z = packetIn.popFloat();
                        rotationEuler.x = packetIn.popFloat();
                        rotationEuler.y = packetIn.popFloat();
                        rotationEuler.z = packetIn.popFloat();

                        int stage = packetIn.popInt();

                        // Fields of unknown uuids are still fully read above, so the next record
                        // starts at the right position.
                        NetworkObject networkObject = null;
                        if (networkObjects.TryGetValue(NUID.Key(uuid), out networkObject))
                        {
                            // A received classType that differs from the stored one is logged as
                            // an error, and the object is not updated.
                            if (classType == (int)networkObject.classType)
                            {
                                // Permanently hidden objects only get a warning and keep their
                                // current state.
                                if (networkObject.GetLogic().IsHiddenPermanently())
                                {
                                    AbstractSingleton<Logger>.Instance.LOG_WARNING(string.Format("S_MOVE] {0}는 죽어가는 사람이라 무시합니다.", networkObject.name));
                                }
                                else
                                {
                                    // The pose is applied first, then the object is reactivated,
                                    // its visibility handler runs, state and stage are set, and it
                                    // is registered with the global StageObject instance.
                                    networkObject.GetTransform().position = position;
                                    networkObject.GetTransform().eulerAngles = rotationEuler;
                                    networkObject.gameObject.SetActive(true);
                                    networkObject.GetLogic().OnBecameVisible();
                                    networkObject.GetLogic().SetNetworkState(state, stage);
                                    AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().RegisterNetworkObject(networkObject, true, false);
                                    AbstractSingleton<Logger>.Instance.DE_LOG("S_MOVE] 정보 갱신 " + networkObject.name);
                                }
                            }
                            else
                            {
                                AbstractSingleton<Logger>.Instance.LOG_ERROR(string.Format("===============> bug <================= uuid {0} 리시브한 classType {1} 내가 가진 classType {2}", uuid, classType, networkObject.classType));
                            }
                        }
                        // Reads the next record's uuid or the S_MOVE_OK terminator.
                        uuid = packetIn.popInt();
                    }
                }
                break;


            // 무엇이 죽었든 간에 오는 루틴
            case (int)ZNET.R_OUT_FROM_SERVER:
                packetIn.StartPacket();
                {
                    // This packet puts classType before uuid, and it removes the entry from
                    // networkObjects only. networkObjectActives keeps it, unlike with
                    // R_CHARACTER_OUT.
                    int classType = packetIn.popInt();
                    int uuid = packetIn.popInt();

                    NetworkObject networkObject = null;
                    if (networkObjects.TryGetValue(NUID.Key(uuid), out networkObject))
                    {
                        // On a classType mismatch the object stays registered and only an error is
                        // logged.
                        if (classType == (int)networkObject.classType)
                        {
                            networkObject.GetLogic().OutFromServer();
                            bool bRemove = networkObjects.Remove(NUID.Key(uuid));
                        }
                        else
                        {
                            AbstractSingleton<Logger>.Instance.LOG_ERROR(string.Format("===============> bug <================= uuid {0} 리시브한 classType {1} 내가 가진 classType {2}", uuid, classType, networkObject.classType));
                        }
                    }
                }
                break;

            // 몬스터가 정지하면 오는 루틴
            case (int)ZNET.R_STOP:
                packetIn.StartPacket();
                {
                    int classType = packetIn.popInt();
                    int uuid = packetIn.popInt();

                    Vector3 position = Vector3.zero;
                    position.x = packetIn.popFloat();
                    position.y = packetIn.popFloat();
                    position.z = packetIn.popFloat();

                    NetworkObject networkObject = null;
                    if (networkObjects.TryGetValue(NUID.Key(uuid), out networkObject))
                    {
                        if (classType == (int)networkObject.classType)
                        {
                            // HostUUID is set to the sender's key just for the ReceiveStop call
                            // and then set back to the owner key. This brackets the call so that
                            // only code running inside it sees the sender's key.
                            Network.HostUUID = NUID.Key(uuid);
                            networkObject.GetLogic().ReceiveStop(position);
                            Network.HostUUID = NUID.Key(NUID.OWNER_UUID);
                        }
                        else
                        {
                            AbstractSingleton<Logger>.Instance.LOG_ERROR(string.Format("===============> bug <================= uuid {0} 리시브한 classType {1} 내가 가진 classType {2}", uuid, classType, networkObject.classType));
                        }
                    }
                }
                break;

            // 몬스터가 일하기 시작하면 오는 루틴
            case (int)ZNET.R_RUN:
                packetIn.StartPacket();
                {
                    int classType = packetIn.popInt();
                    int uuid = packetIn.popInt();

                    Vector3 position = Vector3.zero;
                    Vector3 rotationEuler = Vector3.zero;
                    position.x = packetIn.popFloat();
                    position.y = packetIn.popFloat();
                    position.z = packetIn.popFloat();
                    rotationEuler.x = packetIn.popFloat();
                    rotationEuler.y = packetIn.popFloat();
                    rotationEuler.z = packetIn.popFloat();

                    // ReceiveRun gets true only when running is exactly 1. Any other value gives
                    // false.
                    int running = packetIn.popInt();

                    NetworkObject networkObject = null;
                    if (networkObjects.TryGetValue(NUID.Key(uuid), out networkObject))
                    {
                        if (classType == (int)networkObject.classType)
                        {
                            // The same HostUUID bracket as in R_STOP is used around ReceiveRun.
                            Network.HostUUID = NUID.Key(uuid);
                            networkObject.GetLogic().ReceiveRun(position, (running == 1));

                            Network.HostUUID = NUID.Key(NUID.OWNER_UUID);
                        }
                        else
                        {
                            AbstractSingleton<Logger>.Instance.LOG_ERROR(string.Format("===============> bug <================= uuid {0} 리시브한 classType {1} 내가 가진 classType {2}", uuid, classType, networkObject.classType));
                        }
                    }
                }
                break;

            // Logic Rotate -> Animator.Attack, Animator.HitAnyState
            case (int)ZNET.R_ATTACK:
                packetIn.StartPacket();
                {
                    int classType = packetIn.popInt();
                    int uuid = packetIn.popInt();

                    Vector3 position = Vector3.zero;
                    position.x = packetIn.popFloat();
                    position.y = packetIn.popFloat();
                    position.z = packetIn.popFloat();

                    int skillID = packetIn.popInt();

                    // count records follow, each a target uuid and a hit-type byte. Targets not
                    // found locally are skipped together with their hit type, so targets and
                    // hitTypes stay the same length and index-aligned. Example: with count 3 and
                    // an unknown middle target, both lists get two entries.
                    int count = packetIn.popInt();
                    List<AbstractLogic> targets = new List<AbstractLogic>();
                    List<HitType> hitTypes = new List<HitType>();

                    for (int i = 0; i < count; i++)
                    {
                        int targetUUID = packetIn.popInt();
                        // The byte is cast straight to HitType without any range check.
                        HitType hitType = (HitType)packetIn.popByte();
                        NetworkObject networkObject = null;
                        if (networkObjects.TryGetValue(NUID.Key(targetUUID), out networkObject))
                        {
                            targets.Add(networkObject.GetLogic());
                            hitTypes.Add(hitType);
                        }
                    }

                    NetworkObject attackerObject = null;
                    // The attacker's rotation comes from its current local transform, not from the
                    // packet. If the attacker is unknown, the whole attack is dropped after being
                    // read.
                    if (networkObjects.TryGetValue(NUID.Key(uuid), out attackerObject))
                    {
                        attackerObject.GetLogic().ReceiveAttack(position, attackerObject.GetTransform().rotation, skillID, targets, hitTypes);
                    }
                }
                break;

            // 누군가 공격 모드로 변신하면 Logic Transform 공격 방어력 등을 변동합니다
            case (int)ZNET.R_BUFF_ME:
                packetIn.StartPacket();
                {
                    int classType = packetIn.popInt();
                    int uuid = packetIn.popInt();

                    Vector3 position = Vector3.zero;
                    position.x = packetIn.popFloat();
                    position.y = packetIn.popFloat();
                    position.z = packetIn.popFloat();

                    // Of the buff fields, only setType, buffType and skillId reach the logic.
                    // Position, duplicate, maxDuration and value are read but not used.
                    int duplicate = packetIn.popInt();
                    int maxDuration = packetIn.popInt();
                    int value = packetIn.popInt();
                    int skillId = packetIn.popInt();
                    int buffType = packetIn.popInt();
                    int setType = packetIn.popInt();

                    NetworkObject networkObject = null;
                    if (networkObjects.TryGetValue(NUID.Key(uuid), out networkObject))
                    {
                        if (classType == (int)networkObject.classType)
                        {
                            networkObject.GetLogic().ChangeNetworkState(setType, buffType, skillId);
                        }
                        else
                        {
                            AbstractSingleton<Logger>.Instance.LOG_ERROR(string.Format("===============> bug <================= uuid {0} 리시브한 classType {1} 내가 가진 classType {2}", uuid, classType, networkObject.classType));
                        }
                    }
                    else
                    {
                        // Unlike the other classType-checked cases, an unknown uuid is logged as
                        // an error here.
                        AbstractSingleton<Logger>.Instance.LOG_ERROR(string.Format("===============> bug <================= uuid {0} 리시브한 classType {1} 찾기 실패", uuid, classType));
                    }
                }

                break;


            // 보스가 시작 페이즈를 통지 받습니다
            case (int)ZNET.R_START_PHASE:

                packetIn.StartPacket();
                {
                    // The field order is phaseId, dataInt, uuid, missionId, then a string. phaseId
                    // is only logged, while dataInt, missionId and the string go to SetIntStrData.
                    int phaseId = packetIn.popInt();
                    int dataInt = packetIn.popInt();
                    int uuid = packetIn.popInt();
                    int missionId = packetIn.popInt();
                    string str = packetIn.popString();
                    AbstractSingleton<Logger>.Instance.DE_LOG("(3/5) R_START_PHASE phaseId=" + phaseId + ", uuid=" + uuid + ", missionId=" + missionId + ", str=" + str);
                    NetworkObject networkObject = null;
                    if (networkObjects.TryGetValue(NUID.Key(uuid), out networkObject))
                    {
                        networkObject.GetLogic().SetIntStrData(dataInt, missionId, str);
                    }
                }

                break;

            // A protocol that has no case and no command is dequeued without any effect.
            default:
                break;
        }
    }
}
