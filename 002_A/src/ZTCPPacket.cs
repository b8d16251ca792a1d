/*
 * Maintains one TCP client connection for a Unity component. It connects with a polled five-second
 * timeout, reads length-prefixed packets on socket callbacks, and hands them to the main thread
 * through a locked queue. ConnectToServer starts an asynchronous connect, and the
 * CheckConnectTimeOut coroutine finishes it: it starts the receive chain and flushes sends that
 * arrived in the meantime. ReceiveComplete reassembles packets in fullPacket across reads and
 * enqueues each whole one; ProcessNewPacket dequeues one per call for ProcessNewPacketProtocol,
 * which subclasses override. SendPacket defers, reconnects or sends, and a send that cannot
 * connect after three checks may be parked and offered again through a popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

public class ZTCPPacket : MonoBehaviour
{
	private const string CHECK_CONNECT_TIMEOUT = "CheckConnectTimeOut";

	/// <summary>
	/// Set by ShutdownSocket when the link drops after an error or a closed peer; nothing in this
	/// class clears it.
	/// </summary>
	protected bool disConnectFlag;

	private Socket handler;
	private int bufferSize;
	private byte[] recvBuffer;
	/// <summary>
	/// Reassembly buffer: unparsed bytes from earlier reads sit at the front, up to inBufferLength,
	/// and each new read is appended behind them.
	/// </summary>
	private byte[] fullPacket;
	/// <summary>
	/// Count of leftover bytes at the front of fullPacket that are carried into the next receive.
	/// </summary>
	private int inBufferLength;
	/// <summary>
	/// Start of the packet being parsed within fullPacket; it is reset to 0 whenever leftovers are
	/// moved to the front.
	/// </summary>
	private int curProcPos;
	private System.Threading.Thread recvThread;
	private bool isConnecting;
	private int serverPort;
	/// <summary>
	/// True from BeginConnect until CheckConnectTimeOut decides; it blocks overlapping connects and
	/// makes SendPacket defer.
	/// </summary>
	private bool isTryingConnect;
	/// <summary>
	/// Retries left after the current attempt: a negative value, the default, stops silently on
	/// failure, and 0 shows the failure popup.
	/// </summary>
	private int retryCount;
	IAsyncResult connectResult;
	/// <summary>
	/// True from BeginSend until SendCallback runs.
	/// </summary>
	private bool isSendPacketLatestSuccess;

	public float currentSendTime;
	// Set when a connection comes up and on each send (the engine forbids its clock in a field initializer).
	private float lastSuccessSendTime;
	private float lastSendTick;
	public bool Connected;
    public float SEND_VALID_TIME = 180;
    /// <summary>
    /// Filled on the socket callback thread and drained by ProcessNewPacket; every access goes
    /// through packetQueueLock.
    /// </summary>
    protected Queue<ZPacketOut> packetQueue = new Queue<ZPacketOut>();
	/// <summary>
	/// Packets whose connect-and-send attempts failed, held until the user answers the retry popup.
	/// </summary>
	private List<ZPacket> retryPackets = new List<ZPacket>();

	/// <summary>
	/// The default receive chunk is 4096 bytes; fullPacket is sized to the largest packet that
	/// ReceiveComplete accepts.
	/// </summary>
	public ZTCPPacket(int newBufferSize = 4096)
	{
		// Save the parameters
		bufferSize = newBufferSize;
		// Allocate the buffer
		recvBuffer = new byte[bufferSize];
		fullPacket = new byte[ZPacketOut.BUFFER_SIZE];
	}

	/// <summary>
	/// Static, so one lock is shared by every instance of this class.
	/// </summary>
	protected static System.Object packetQueueLock = new System.Object();

	~ZTCPPacket()
	{
		Shutdown();
	}

	public string sessionKey = string.Empty;

    public virtual void Shutdown()
	{
		// Only an established connection closes its socket here, but the state below is reset in
		// every case, so a later connect starts parsing from an empty buffer.
		if (Connected)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("ZTCPPacket.Shutdown " + handler);
			if (handler != null)
			{
				// Cleared before the close, so the receive that the close ends sees its socket is no longer in use.
				Socket closed = handler;
				handler = null;
				closed.Close();
			}
		}
		isConnecting = false;
		Connected = false;
		inBufferLength = 0;
		curProcPos = 0;
		Array.Clear(fullPacket, 0, fullPacket.Length);
	}

	private string serverName = string.Empty;
	/// <summary>
	/// Sends made while a connect is pending; CheckConnectTimeOut sends them once connected, and
	/// they stay here if the connect fails.
	/// </summary>
	private List<POST_PROCESS_PACKET> connectedPPP = new List<POST_PROCESS_PACKET>();

	public void ConnectToServer(string address, int port, int retryCount = -1)
	{
        // Returning here also stops the retry paths, which call this repeatedly, from replacing a
        // socket whose connect is still pending.
        if (isTryingConnect)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("ZTCPPacket.ConnectToServer already trying to connect");
            return;
        }
		Shutdown();
		AbstractSingleton<Logger>.Instance.DE_LOG("ZTCPPacket.ConnectToServer " + retryCount);
		handler = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
		isTryingConnect = true;
		this.retryCount = retryCount;
		connectResult = handler.BeginConnect(address, port, null, null);
		// Stopping by name first leaves only one timeout watcher running; the name must match the
		// string passed to StartCoroutine below.
		StopCoroutine("CheckConnectTimeOut");
		Coroutine coroutine = StartCoroutine("CheckConnectTimeOut");
		ZPacket.sessionKey = sessionKey;
		serverName = address;
		serverPort = port;
	}

	private IEnumerator CheckConnectTimeOut()
	{
		float timer = RealTime.time;
		// Polls once per frame until the socket reports connected or 5 seconds of real time have
		// passed.
		while (RealTime.time - timer < 5f && !(handler != null && handler.Connected))
		{
			yield return null;
		}
		isTryingConnect = false;

        if (handler != null && handler.Connected)
		{
			if (connectResult != null)
			{
				handler.EndConnect(connectResult);
				connectResult = null;
			}
			isSendPacketLatestSuccess = false;
			lastSuccessSendTime = Time.time;
			Connected = true;
			// The receive chain starts before the deferred sends are flushed, so replies to them
			// can be read.
			ReceiveLoop();

			// The list is emptied before sending so that each deferred packet is sent once.
			List<ZTCPPacket.POST_PROCESS_PACKET> tempPacket = new List<POST_PROCESS_PACKET>(connectedPPP);
			connectedPPP.Clear();
			foreach (POST_PROCESS_PACKET data in tempPacket)
			{
				SendPacket(data.packet, data.mustRetry);
			}
		}
		else
		{
			connectResult = null;
			if (handler != null)
			{
				handler.Close();
				AbstractSingleton<Logger>.Instance.LOG_ERROR("Connecting Failed! socket is closed");
				handler = null;
			}

			// Example: ConnectToBeforeServer passes 3, so up to four attempts of up to 5 seconds
			// each run before the count reaches 0 and the popup shows.
			if (this.retryCount > 0)
			{
				ConnectToServer(serverName, serverPort, this.retryCount - 1);
			}
			else if (this.retryCount == 0)
			{
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
					string.Empty,
					AbstractSingleton<GameDB>.Instance.GetText(101),
					true,
					null,
					null,
					UIWidget.Pivot.Center,
					string.Empty,
					string.Empty,
					null,
					true);
			}
		}
	}

	/// <summary>
	/// Call this from the main thread; it handles at most one packet per call, and the handler runs
	/// outside the lock so the receive callback is not held up by it.
	/// </summary>
	public virtual void ProcessNewPacket()
	{
		ZPacketOut tempPacket = null;
		lock (packetQueueLock)
		{
			if (packetQueue.Count == 0)
			{
				return;
			}
			tempPacket = packetQueue.Dequeue();
		}
		ProcessNewPacketProtocol(tempPacket);
	}

	public virtual void ProcessNewPacketProtocol(ZPacketOut pkc)
	{
	}

	/// <summary>
	/// Each call posts one receive and ReceiveComplete posts the next, so reads on a connection run
	/// one after another.
	/// </summary>
	void ReceiveLoop()
	{
		try
		{
			IAsyncResult recvResult =
					handler.BeginReceive(
						recvBuffer,
						0,
						recvBuffer.Length,
						SocketFlags.None,
						ReceiveComplete,
						handler);
		}
		catch (Exception e)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("ZTCPPacket.ReceiveLoop Exception " + e.Message);
			ShutdownSocket();
		}
	}

	/// <summary>
	/// Runs on a socket callback thread rather than the main thread, which is why packets are
	/// handed over through the locked queue.
	/// </summary>
	void ReceiveComplete(IAsyncResult result)
	{
		try
		{
			// A receive started on a socket that a reconnect has since replaced ends here too.
			if (handler == null || handler != result.AsyncState)
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("ReceiveComplete Error!...");
				return;
			}
			int offset = handler.EndReceive(result);
			AbstractSingleton<Logger>.Instance.DE_LOG("ZTCPPacket.ReceiveComplete result size " + offset);

			if (offset == 0)
			{
				// _Network#Shutdown 메소드에서 ZTCPPacket#Shutdown 메소드를 호출하나
				// 언제나 정상적으로 복상되지 않는다.
				// 따라서 핸들링이 되지 않아서 프로그램이 다운되는 현상이 발생한다.
				// 이를 방지하기 위해서 _Network#Shutdown 메소드 대신 이 부분에서 Shutdown 처리를 해준다.
				ShutdownSocket();
				return;
			}

			// Copy new received data to the buffer
			Buffer.BlockCopy(recvBuffer, 0, fullPacket, inBufferLength, offset);

			// Adjust in buffer length to contain new data
			int dataLength = inBufferLength + offset;

			AbstractSingleton<Logger>.Instance.DE_LOG(
				"offset " + offset +
				", inBufferLength " + inBufferLength +
				", dataLength " + dataLength);

			// Loop while we have more data
			while (true)
			{
				// Current processing position + packet header is greater than the in buffer,
				// then we need to wait for more packets
				if (curProcPos + ZPacketOut.HEADER_SIZE > dataLength)
				{
					// Example: with 3 bytes left past curProcPos and a longer header, those 3
					// bytes move to the front, inBufferLength becomes 3, and the next read is
					// appended at offset 3.
					int remainingData = dataLength - curProcPos;

					// Copy the rest of the data to the front of the buffer
					Buffer.BlockCopy(fullPacket, curProcPos, fullPacket, 0, remainingData);
					curProcPos = 0;
					inBufferLength = remainingData;
					break;
				}

				// Read packet header
				int packetSize = BitConverter.ToInt32(fullPacket, curProcPos);

				// Corrupt packet, this should not happen but close socket in any case
				if (packetSize < ZPacketOut.HEADER_SIZE)
				{
					ShutdownSocket();
					break;
				}

				// Larger packet buffer
				if (packetSize > ZPacketOut.BUFFER_SIZE)
				{
					ShutdownSocket();
					break;
				}

				// Wait for more packets
				if (curProcPos + packetSize > dataLength)
				{
					// Moved to the front unless already there, so its rest and the next receive fit behind it.
					if (curProcPos > 0)
					{
						// Example: with dataLength 50, curProcPos 40 and packetSize 20, the 10
						// bytes at 40 move to 0, inBufferLength becomes 10, and the next read
						// lands at offset 10.
						int remainingData = dataLength - curProcPos;
						Buffer.BlockCopy(fullPacket, curProcPos, fullPacket, 0, remainingData);
						curProcPos = 0;
						inBufferLength = remainingData;
					}
					else
					{
						// curProcPos is 0 here, so this sets inBufferLength to dataLength and the
						// partial packet stays where it is.
						inBufferLength += offset;
					}
					break;
				}

				// Parse packet
				var pkc = new ZPacketOut(fullPacket, curProcPos, packetSize);

				// Put the packet in the recv queue
				lock (packetQueueLock)
				{
					packetQueue.Enqueue(pkc);
					AbstractSingleton<Logger>.Instance.DE_LOG(
						"packet added protocol " + pkc.Protocol +
						", size " + packetSize +
						", curProcPos " + curProcPos);
				}

				// Point to the next packet
				curProcPos += packetSize;

				// if we have parsed the full in buffer, reset indices and exit the while loop
				if (curProcPos >= dataLength)
				{
					// Everything has been parsed, so the next read starts at the front of an
					// emptied buffer.
					inBufferLength = 0;
					curProcPos = 0;
					Array.Clear(fullPacket, 0, fullPacket.Length);
					break;
				}
			}

			// The next receive is posted only after parsing, so two callbacks never touch
			// fullPacket and the indices at once.
			ReceiveLoop();
		}
		catch (Exception ex)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("ReceiveComplete Exception " + ex.Message);
			ShutdownSocket();
		}
	}

	/// <summary>
	/// Unlike Shutdown, this calls Socket.Shutdown instead of Close and leaves the parse indices
	/// and buffer as they are; ConnectToServer resets them through Shutdown. ShutdownBody lets
	/// subclasses react.
	/// </summary>
	private void ShutdownSocket()
	{
		if (handler != null)
		{
			try
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("ZTCPPacket.ShutdownSocket");
				handler.Shutdown(SocketShutdown.Both);
				handler = null;
			}
			catch (Exception e)
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("ZTCPPacket.ShutdownSocket Exception " + e.Message);
				handler = null;
			}
		}

		isConnecting = false;
		Connected = false;
		disConnectFlag = true;
		ShutdownBody();
	}

	protected virtual void ShutdownBody()
	{
	}

	/// <summary>
	/// Returns true when the packet was sent, deferred until the pending connect finishes, or
	/// skipped in client-only mode. Returns false when a reconnect was started and the packet was
	/// handed to ConnectAndSendPacket.
	/// </summary>
	protected bool SendPacket(ZPacket packet, bool mustRetry = true)
	{
        if (isTryingConnect && !AbstractSingleton<MainManager>.Instance.clientOnly)
        {
			AbstractSingleton<Logger>.Instance.DE_LOG("SendPacket while connecting " + (PROTOCOL)packet.Protocol);
			connectedPPP.Add(new POST_PROCESS_PACKET(packet, mustRetry));
			return true;
        }

		if (!TryConnect(packet, mustRetry))
		{
			return false;
		}

		SendPacketBody(packet, mustRetry);
		return true;
	}

	public void ConnectToBeforeServer()
	{
		ConnectToServer(serverName, serverPort, 3);
	}

	private bool TryConnect(ZPacket packet, bool mustRetry)
	{
		if (!Connected && !AbstractSingleton<MainManager>.Instance.clientOnly)
		{
			// ConnectToServer only starts the connect, so Connected is normally still false right
			// after it; the packet then goes to ConnectAndSendPacket and false is returned.
			ConnectToServer(serverName, serverPort, 3);
			if (!Connected)
			{
				Coroutine coroutine = StartCoroutine(ConnectAndSendPacket(packet, mustRetry));
				return false;
			}
		}
		return true;
	}

	private IEnumerator ConnectAndSendPacket(ZPacket sendDataByte, bool mustRetry)
	{
		if (sendDataByte != null)
		{
			// Protocols that Network.IsRetryPacket marks are dropped here instead of being resent.
			if (Network.IsRetryPacket((PROTOCOL)sendDataByte.Protocol))
			{
				AbstractSingleton<Logger>.Instance.DE_LOG("ConnectAndSendPacket " + (PROTOCOL)sendDataByte.Protocol);
				yield break;
			}
		}

		// Three checks one real-time second apart; ConnectToServer returns early while an earlier
		// connect is pending, so these calls start a new connect only after that one finishes.
		int connectLoop = 3;
		while (connectLoop > 0)
		{
			try
			{
				if (!Connected)
				{
					ConnectToServer(serverName, serverPort, 3);
				}
				if (sendDataByte != null)
				{
					AbstractSingleton<Logger>.Instance.DE_LOG("ConnectAndSendPacket " + connectLoop + " " + (PROTOCOL)sendDataByte.Protocol);
				}
				if (Connected)
				{
					if (sendDataByte != null)
					{
						SendPacketBody(sendDataByte, mustRetry);
					}
					yield break;
				}
			}
			catch (Exception ex)
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("ConnectAndSendPacket Exception " + ex.Message);
			}
			float timer = RealTime.time;
			while (RealTime.time - timer < 1f)
			{
				yield return null;
			}
			--connectLoop;
		}
		// After three failed checks the packet is parked only if the caller asked for it.
		if (mustRetry)
		{
			AddRetryPacket(sendDataByte);
		}
	}

	/// <summary>
	/// Null is ignored; each parked packet shows the retry popup, which is given this object and
	/// the name NetworkRetryToConnect, and then starts another reconnect with three retries.
	/// </summary>
	private void AddRetryPacket(ZPacket packet)
	{
		if (packet != null)
		{
			retryPackets.Add(packet);
			AbstractSingleton<Logger>.Instance.DE_LOG("AddRetryPacket " + (PROTOCOL)packet.Protocol + " " + retryPackets.Count);
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
				string.Empty,
				AbstractSingleton<GameDB>.Instance.GetText(100),
				true,
				gameObject,
				"NetworkRetryToConnect",
                UIWidget.Pivot.Left,
				AbstractSingleton<GameDB>.Instance.GetText(102),
				string.Empty,
				null,
				true);
			ConnectToBeforeServer();
		}
	}

	/// <summary>
	/// The list is copied and cleared first. Resends use mustRetry false, so a packet that fails
	/// again is dropped rather than parked and prompted a second time. Declining drops every parked
	/// packet.
	/// </summary>
	private void NetworkRetryToConnect(bool result)
	{
		if (result)
		{
			List<ZPacket> tempPackets = new List<ZPacket>(retryPackets);
			retryPackets.Clear();
			foreach (ZPacket retryPacket in tempPackets)
			{
				StartCoroutine(ConnectAndSendPacket(retryPacket, false));
			}
		}
		else
		{
			retryPackets.Clear();
		}
	}

	/// <summary>
	/// The connection is checked again because ConnectAndSendPacket calls this directly.
	/// </summary>
	private void SendPacketBody(ZPacket packet, bool mustRetry)
	{
		if (!TryConnect(packet, mustRetry))
		{
			return;
		}
		if (AbstractSingleton<MainManager>.Instance.clientOnly)
		{
			return;
		}
		try
		{
			// The timestamps and the in-flight flag are set before BeginSend, so they record the
			// attempt even if it throws.
			lastSuccessSendTime = Time.time;
            lastSendTick = System.DateTime.Now.ToFileTimeUtc();
			isSendPacketLatestSuccess = true;
			IAsyncResult sendResult = handler.BeginSend(
				packet.Data,
				0,
				packet.Size,
				SocketFlags.None,
				new AsyncCallback(SendCallback),
				handler);
		}
		catch (Exception ex)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("SendPacketBody Exception " + ex.Message);
			ShutdownSocket();
			// ShutdownSocket has cleared Connected, so this starts a reconnect and a resend of the
			// same packet.
			bool result = TryConnect(packet, mustRetry);
		}
	}

	void SendCallback(IAsyncResult ar)
	{
		isSendPacketLatestSuccess = false;
		try
		{
			// Completions for a socket that has been shut down or replaced are ignored.
			if (handler == null || handler != ar.AsyncState)
			{
				return;
			}
			int bytesSent = handler.EndSend(ar);
		}
		catch (Exception e)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("SendCallback Exception " + e.Message);
			ShutdownSocket();
		}
	}

	/// <summary>
	/// A send deferred while connecting, with its retry choice kept for when it is flushed.
	/// </summary>
	private sealed class POST_PROCESS_PACKET
	{
		public ZPacket packet;
		public bool mustRetry;

		public POST_PROCESS_PACKET(ZPacket packet, bool mustRetry)
		{
			this.packet = packet;
			this.mustRetry = mustRetry;
		}
	}
}
