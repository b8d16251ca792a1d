/*
 * Round-trip tests for serialized messages: Save writes a message into a memory stream and returns
 * the bytes, and Load reads them into a fresh instance. The tests check fields one by one, compare
 * the byte count with GetLength, and re-save the loaded copy to compare the bytes. They also check
 * that bytes from one message type are rejected by another.
 */
using System.IO;
using RENRELIA.nomad_1_3;
using RENRELIA.XDR;
using Xunit;

namespace Game.Tests
{
    public class XdrMessageTests
    {
        /// <summary>
        /// Writes the whole message into an in-memory stream, and ToArray returns every byte
        /// written whatever the stream's position.
        /// </summary>
        static byte[] Save(IMessage message)
        {
            var memory = new MemoryStream();
            message.Save(new BinaryWriter(memory));
            return memory.ToArray();
        }

        /// <summary>
        /// The new() constraint lets Load build an empty instance that the reader then fills in.
        /// </summary>
        static T Load<T>(byte[] bytes) where T : IMessage, new()
        {
            var message = new T();
            message.Load(new BinaryReader(new MemoryStream(bytes)));
            return message;
        }

        [Fact]
        public void RequestWithNestedMessagesAndMapsLoadsBackFieldForField()
        {
            var request = new ReqManualLoginByOAuth { oAuthProvider = "google", endpoint = "e", extraDataInfo = "x" };
            request.header.gameNo = 10053;
            request.header.memberNo = 4400000123L;
            request.header.verProtocol = 3;
            request.commonData.udid = "device-1";
            request.oAuthData.verifier = "token";
            request.biData["os"] = "android";
            request.extraData["k"] = "v";

            byte[] bytes = Save(request);
            // GetLength must predict exactly how many bytes Save writes.
            Assert.Equal(request.GetLength(), bytes.Length);
            var back = Load<ReqManualLoginByOAuth>(bytes);

            Assert.Equal(10053, back.header.gameNo);
            Assert.Equal(4400000123L, back.header.memberNo);
            Assert.Equal((short)3, back.header.verProtocol);
            Assert.Equal("device-1", back.commonData.udid);
            Assert.Equal("token", back.oAuthData.verifier);
            Assert.Equal("google", back.oAuthProvider);
            Assert.Equal("android", back.biData["os"]);
            Assert.Equal("v", back.extraData["k"]);
            // Saving the loaded copy must give identical bytes, so no field is dropped or
            // reordered on the way back.
            Assert.Equal(bytes, Save(back));
        }

        [Fact]
        public void AnswerWithNestedHeaderAndListLoadsBack()
        {
            var answer = new AnsAmigoMatesList { returnMessage = "ok" };
            answer.header.status = 7;
            answer.header.transactionId = 99L;
            answer.opponents.Add("a");
            // A non-ASCII entry checks that multi-byte strings come back unchanged.
            answer.opponents.Add("한글");

            byte[] bytes = Save(answer);
            var back = Load<AnsAmigoMatesList>(bytes);

            Assert.Equal(7, back.header.status);
            Assert.Equal(99L, back.header.transactionId);
            Assert.Equal(new[] { "a", "한글" }, back.opponents);
            Assert.Equal("ok", back.returnMessage);
            Assert.False(back.header.GetSubMessageFlag());
        }

        [Fact]
        public void LoadingAnotherMessagesBytesThrows()
        {
            byte[] bytes = Save(new AnsAmigoMatesList());
            // Reading AnsAmigoMatesList bytes as ReqManualLoginByOAuth must fail with
            // XDRException.
            Assert.Throws<XDRException>(() => Load<ReqManualLoginByOAuth>(bytes));
        }
    }
}
