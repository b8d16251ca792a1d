using GameServerStandIn;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The steps the tests share: the start to the lobby or to a stage, and the game server stand-in on 127.0.0.1.</summary>
    static class PlayerSteps
    {
        /// <summary>The player runs the intro's client-only login, then the lobby level.</summary>
        public static void Lobby()
        {
            var options = UnityPlayer.Options.Parse(new[] { "--frames", "5", "--quiet" });
            UnityPlayer.Player.Start(options);
            UnityPlayer.Player.Run(options);
            EngineLoop.LoadLevelNow(CONSTANTS.SCENE_LOBBY);
            EngineLoop.RunFrame();
        }

        /// <summary>The player starts in client-only mode (its login's player handed to login first) and enters the
        /// map's stage as MainManager.LoadStage does.</summary>
        public static StageObject StartStage(int mapID, System.Action<Player> login = null)
        {
            var options = UnityPlayer.Options.Parse(new[] { "--frames", "20", "--quiet" });
            UnityPlayer.Player.Start(options);
            UnityPlayer.Player.Run(options);
            if (login != null)
                login(Network.Instance.GetMyInfo());
            MainManager.Instance.LoadStage(mapID);
            EngineLoop.RunFrames(60);
            return AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance();
        }

        /// <summary>A monster of the mob table comes into the stage as a spawner brings it, and is registered.</summary>
        public static NetworkObject SpawnMonster(StageObject stage, int mobID)
        {
            GameDB.Mobs mob;
            AbstractSingleton<GameDB>.Instance.GetData(mobID, out mob);
            NetworkObject monster = MainManager.SpawnMonster(ref mob, stage.GetNewNetworkID(), null, true).GetComponent<NetworkObject>();
            stage.RegisterNetworkObject(monster, false, false);
            return monster;
        }

        /// <summary>Network leaves client-only mode and connects to the server stand-in.</summary>
        public static void Connect(GameServer server)
        {
            MainManager.Instance.clientOnly = false;
            Network.Instance.ConnectToServer("127.0.0.1", server.Port);
            for (int i = 0; i < 300 && !Network.Instance.Connected; i++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(Network.Instance.Connected);
        }

        /// <summary>The stand-in's reply closes the client's socket on its receive thread (see the README's hidden
        /// values): it is let finish before the client disconnects and the next test resets the engine.</summary>
        public static void Disconnect()
        {
            for (int wait = 0; wait < 200 && Network.Instance.Connected; wait++) System.Threading.Thread.Sleep(10);
            System.Threading.Thread.Sleep(50);
            Network.Instance.DisconnectSocket();
        }

        /// <summary>The payload of the next request of that protocol the server gets (others are skipped), the
        /// player's frames running meanwhile (a packet held while Network reconnects goes out from its coroutine).</summary>
        public static byte[] Received(GameServer server, PROTOCOL protocol)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < 10000)
            {
                GameServer.Request request;
                while (server.Requests.TryTake(out request, 5))
                    if (request.Protocol == (int)protocol) return request.Payload;
                EngineLoop.RunFrame();
            }
            throw new Xunit.Sdk.XunitException("no " + protocol + " request reached the server");
        }
    }
}
