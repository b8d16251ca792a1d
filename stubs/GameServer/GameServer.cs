// Stand-in for the game server: no game logic. It listens on 127.0.0.1, reads the client's framed
// requests ([i32 size incl. the 8-byte header][i32 protocol][payload], little-endian) and answers each
// with a reply of the same protocol id, whose payload is empty unless Replies holds one for that id.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServerStandIn
{
	public sealed class GameServer : IDisposable
	{
		public sealed class Request
		{
			public int Protocol;
			public byte[] Payload;
		}

		private readonly TcpListener listener;
		private readonly Thread acceptThread;

		public readonly BlockingCollection<Request> Requests = new BlockingCollection<Request>();
		public readonly ConcurrentDictionary<int, byte[]> Replies = new ConcurrentDictionary<int, byte[]>();

		public GameServer(int port = 0)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			acceptThread = new Thread(AcceptLoop) { IsBackground = true };
			acceptThread.Start();
		}

		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		private void AcceptLoop()
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					new Thread(() => Serve(client)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			catch (InvalidOperationException)
			{
				// Stopped between two accepts.
			}
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				try
				{
					byte[] header = new byte[8];
					while (ReadFull(stream, header, 8))
					{
						int size = BitConverter.ToInt32(header, 0);
						int protocol = BitConverter.ToInt32(header, 4);
						byte[] payload = new byte[Math.Max(0, size - 8)];
						if (!ReadFull(stream, payload, payload.Length))
						{
							return;
						}
						Requests.Add(new Request { Protocol = protocol, Payload = payload });

						byte[] body;
						if (!Replies.TryGetValue(protocol, out body))
						{
							body = new byte[0];
						}
						byte[] reply = new byte[8 + body.Length];
						BitConverter.GetBytes(reply.Length).CopyTo(reply, 0);
						BitConverter.GetBytes(protocol).CopyTo(reply, 4);
						body.CopyTo(reply, 8);
						stream.Write(reply, 0, reply.Length);
					}
				}
				catch (IOException)
				{
				}
			}
		}

		private static bool ReadFull(Stream stream, byte[] buffer, int count)
		{
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(buffer, read, count - read);
				if (n <= 0)
				{
					return false;
				}
				read += n;
			}
			return true;
		}

		public void Dispose()
		{
			listener.Stop();
		}

		// Runs until stopped, on GAME_SERVER_PORT (7908 when unset), printing each request it answers.
		public static void Main(string[] args)
		{
			int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "7908");
			using (GameServer server = new GameServer(port))
			{
				Console.WriteLine("game server stand-in on 127.0.0.1:" + server.Port);
				foreach (Request request in server.Requests.GetConsumingEnumerable())
				{
					Console.WriteLine("request " + request.Protocol + " (" + request.Payload.Length + " bytes)");
				}
			}
		}
	}
}
