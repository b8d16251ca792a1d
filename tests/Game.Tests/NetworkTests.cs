using System;
using System.Text;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Records the replies a screen's handler gets (the handlers are reached by method name).</summary>
    public class ReplyWatcher : MonoBehaviour
    {
        public object Got;
        public void OnReply(object data) { Got = data; }
    }

    /// <summary>
    /// One job of each group (network.md §2), sent by the game's own sender to the game server stand-in on
    /// 127.0.0.1: the request reaches the socket as the game builds it, the decoder registered for the reply's
    /// protocol (the server answers under the request's) is the job's, and what the decoder hands on under that
    /// protocol reaches the handler the sender registered.
    /// </summary>
    [Collection("Engine")]
    public class NetworkTests : IDisposable
    {
        readonly GameServer server = new GameServer();
        readonly ReplyWatcher watcher;

        public NetworkTests()
        {
            EngineLoop.Reset();
            Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Port.ToString());
            MainManager.Instance.clientOnly = false;
            Network.Instance.Restart(true, false);
            for (int frame = 0; frame < 500 && !Network.Instance.Connected; frame++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(2);
            }
            Assert.True(Network.Instance.Connected);
            watcher = new GameObject("screen").AddComponent<ReplyWatcher>();
        }

        public void Dispose()
        {
            PlayerSteps.Disconnect();
            server.Dispose();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
        }

        CallbackHandler Handler() { return new CallbackHandler(watcher.gameObject, "OnReply"); }

        /// <summary>The request the server read, its payload after the session key every packet starts with.</summary>
        Payload Sent(PROTOCOL protocol, Type decoder)
        {
            GameServer.Request request;
            Assert.True(server.Requests.TryTake(out request, 5000));
            Assert.Equal((int)protocol, request.Protocol);
            Assert.IsType(decoder, CommandManager.Instance.commands[request.Protocol]);
            var payload = new Payload(request.Payload);
            Assert.Equal(ZPacket.sessionKey, payload.Str());
            return payload;
        }

        /// <summary>The reply's decoder hands its result on under the reply's protocol, as the commands do.</summary>
        void Replies(PROTOCOL reply)
        {
            Network.Instance.CallbackServerResponse(reply, "reply");
            Assert.Equal("reply", watcher.Got);
        }

        [Fact]
        public void SessionTheLoginGoesOutWithTheAccountAndLanguage()
        {
            Network.Instance.SendLogin("user-1", Handler(), null, GamePlatform.AccountType.GUEST);

            Payload p = Sent(PROTOCOL.LOGIN, typeof(LoginCommand));
            Assert.Equal("user-1", p.Str());
            Assert.Equal("null", p.Str());
            Assert.Equal("GUEST", p.Str());
            Assert.Equal((byte)GameDB.lang, p.U8());
            Assert.Equal(0, p.U8());
            Replies(PROTOCOL.kLogin);
        }

        [Fact]
        public void StagesTheStageStartCarriesTheMapAndItsKinds()
        {
            Network.Instance.SendStageStart(101, 2, 3, Handler());

            Payload p = Sent(PROTOCOL.STAGE_START, typeof(StageStartCommand));
            Assert.Equal(101, p.U16());
            Assert.Equal(2, p.U8());
            Assert.Equal(3, p.U8());
            Assert.Equal(0L, p.I64());
            Replies(PROTOCOL.GAME_START);
        }

        [Fact]
        public void EconomyAShopPurchaseNamesTheProductAndItsTarget()
        {
            Network.Instance.SendShopBuyItem(77, 5L, Handler());

            Payload p = Sent(PROTOCOL.SHOP_BUY_ITEM, typeof(ShopBuyItemCommand));
            Assert.Equal(77, p.I32());
            Assert.Equal(5L, p.I64());
            Replies(PROTOCOL.SHOP_BUY_ITEM);
        }

        [Fact]
        public void EconomyAGachaDrawNamesItsKindAndCount()
        {
            Network.Instance.SendShopGacha((byte)EGachaType.PARTNER, 1, Handler());

            Payload p = Sent(PROTOCOL.SHOP_GACHA_REQUEST, typeof(ShopGachaRequestCommand));
            Assert.Equal((int)EGachaType.PARTNER, p.U8());
            Assert.Equal(1, p.U8());
        }

        [Fact]
        public void SocialTheFriendListIsAskedForAndAnsweredToTheFriendScreen()
        {
            Network.Instance.SendFriendList(true, Handler());

            Sent(PROTOCOL.FRIEND_LIST, typeof(FriendListCommand));
            Replies(PROTOCOL.GC_FRIEND_LIST_RSP);
        }

        [Fact]
        public void AFriendListAskedForAgainWithinTwoSecondsIsAnsweredFromTheLastOne()
        {
            EngineLoop.RunFrames(3);  // a send stamped at the clock's zero counts as none
            Network.Instance.SendFriendList(true, Handler());
            Sent(PROTOCOL.FRIEND_LIST, typeof(FriendListCommand));

            Network.Instance.SendFriendList(false, Handler());
            EngineLoop.RunFrames(20);
            Assert.Equal(Network.Instance.GetFriendList(), watcher.Got);
            GameServer.Request again;
            Assert.False(server.Requests.TryTake(out again, 100));
        }

        [Fact]
        public void InventoryEquippingSendsTheItemsSlot()
        {
            Network.Instance.SendItemEquip(new CommonItem { slot = 7 });

            Payload p = Sent(PROTOCOL.INVEN_EQUIP, typeof(InvenEquipCommand));
            Assert.Equal(7, p.U8());
        }

        [Fact]
        public void ModesTheArenaIsReadiedAndAnswered()
        {
            Network.Instance.SendArenaReady(Handler());

            Payload p = Sent(PROTOCOL.ARENA_BATTLE_READY, typeof(ArenaBattleReadyCommand));
            Assert.Equal(0, p.I32());
            Replies(PROTOCOL.ARENA_READY);
        }

        [Fact]
        public void AReconnectWhileTheReceiveWaitsKeepsTheNewConnection()
        {
            // The reconnect closes the socket whose receive waits for the server, which ends that receive
            // on another thread (a few times, as that end may come before or after the new socket).
            for (int reconnect = 0; reconnect < 5; reconnect++)
            {
                Network.Instance.ConnectToBeforeServer();
                for (int frame = 0; frame < 60 && !Network.Instance.Connected; frame++)
                {
                    EngineLoop.RunFrame();
                    System.Threading.Thread.Sleep(2);
                }
                System.Threading.Thread.Sleep(50);
                Assert.True(Network.Instance.Connected);
            }
        }

        /// <summary>Reads a payload as ZPacket writes it: little-endian numbers, a string as an i16 byte length and UTF-8.</summary>
        class Payload
        {
            readonly byte[] data;
            int pos;
            public Payload(byte[] data) { this.data = data; }
            public byte U8() { return data[pos++]; }
            public int U16() { pos += 2; return BitConverter.ToUInt16(data, pos - 2); }
            public int I32() { pos += 4; return BitConverter.ToInt32(data, pos - 4); }
            public long I64() { pos += 8; return BitConverter.ToInt64(data, pos - 8); }
            public string Str()
            {
                int length = BitConverter.ToInt16(data, pos);
                pos += 2 + length;
                return Encoding.UTF8.GetString(data, pos - length, length);
            }
        }
    }
}
