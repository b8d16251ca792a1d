using System;
using System.Net.Sockets;
using System.Text;
using GameServerStandIn;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The request side of the network layer against the game server stand-in on 127.0.0.1.</summary>
    [Collection("Engine")]
    public class NetworkTests
    {
        [Fact]
        public void TheLoginRequestReachesTheServerAndItsReplyComesBackUnderItsProtocol()
        {
            using (var server = new GameServer())
            using (var client = new TcpClient("127.0.0.1", server.Port))
            {
                // The login as Network.SendLogin builds it (plain: PRODUCTION_MODE is false), after
                // Network's Awake switched the session key on for every packet.
                ZPacket.UseSessionKey = true;
                ZPacket packet = new ZPacket();
                packet.StartPacket((int)PROTOCOL.LOGIN_S);
                packet.AddString("user-1");
                packet.AddString("null");
                packet.AddString("GUEST");
                packet.AddByte((byte)Language.EN);
                packet.AddByte((byte)0);
                packet.EndPacket(false);
                NetworkStream stream = client.GetStream();
                stream.Write(packet.Data, 0, packet.Size);

                GameServer.Request request;
                Assert.True(server.Requests.TryTake(out request, 5000));
                Assert.Equal((int)PROTOCOL.LOGIN, request.Protocol);
                int pos = 0;
                Assert.Equal(ZPacket.sessionKey, ReadString(request.Payload, ref pos));
                Assert.Equal("user-1", ReadString(request.Payload, ref pos));
                Assert.Equal("null", ReadString(request.Payload, ref pos));
                Assert.Equal("GUEST", ReadString(request.Payload, ref pos));
                Assert.Equal(new byte[] { (byte)Language.EN, 0 }, new[] { request.Payload[pos], request.Payload[pos + 1] });

                byte[] header = new byte[8];
                int read = 0;
                while (read < 8) read += stream.Read(header, read, 8 - read);
                Assert.Equal(8, BitConverter.ToInt32(header, 0));
                Assert.Equal((int)PROTOCOL.LOGIN, BitConverter.ToInt32(header, 4));
            }
        }

        [Fact]
        public void AReplyProtocolFindsTheDecoderRegisteredForIt()
        {
            EngineLoop.Reset();
            Command decoder;
            Assert.True(CommandManager.Instance.commands.TryGetValue((int)PROTOCOL.CS_AUTH_PLATFORM_ACCOUNTINFO, out decoder));
            Assert.IsType<AccountInfoChangeCommand>(decoder);
            Assert.IsType<PlayerLoginCommand>(CommandManager.Instance.commands[(int)PROTOCOL.CHAR_LOGIN]);
        }

        // A string as ZPacket writes it: an i16 byte length, then UTF-8.
        static string ReadString(byte[] data, ref int pos)
        {
            int length = BitConverter.ToInt16(data, pos);
            string text = Encoding.UTF8.GetString(data, pos + 2, length);
            pos += 2 + length;
            return text;
        }
    }
}
