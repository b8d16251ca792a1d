using GameServerStandIn;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The steps the tests share: the start to the lobby, and the game server stand-in on 127.0.0.1.</summary>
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
