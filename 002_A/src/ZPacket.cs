using System;
using System.IO;
using System.Text;

/// <summary>
/// Outgoing packet, the counterpart of ZPacketOut: [i32 size][i32 protocol][payload], little-endian.
/// With UseSessionKey the payload starts with the session key string, as ZPacketOut reads it.
/// Strings are an i16 byte length and UTF-8, as ZPacketOut.popString reads them. EndPacket(true)
/// DES-encrypts the payload with ZEncrypt, as ZPacketOut.StartPacket(true) decrypts it.
/// </summary>
public class ZPacket
{
	public static string sessionKey = string.Empty;
	public static string sessionAuthToken;
	public static bool UseSessionKey = false;
	public static bool SEND_ENCRPYT = true;

	private static string s_userid = string.Empty;
	private static string s_account = string.Empty;
	private static byte s_partyPoint;
	private static byte s_lang;

	private MemoryStream m_stream;
	private byte[] m_Data;
	private int m_protocol;

	// The session key carries the user id, account type, party point and language, so changing the
	// account or the language rebuilds it.
	public static void SetSessionKey(string userid, string account, byte partyPoint, byte lang)
	{
		s_userid = userid;
		s_account = account;
		s_partyPoint = partyPoint;
		s_lang = lang;
		sessionKey = string.Format("{0}|{1}|{2}|{3}", s_userid, s_account, s_partyPoint, s_lang);
	}

	public static void SetAccount(string account)
	{
		SetSessionKey(s_userid, account, s_partyPoint, s_lang);
	}

	public static void SetLanguange(byte lang)
	{
		SetSessionKey(s_userid, s_account, s_partyPoint, lang);
	}

	public void StartPacket(int protocol)
	{
		m_protocol = protocol;
		m_Data = null;
		m_stream = new MemoryStream();
		m_stream.Write(new byte[8], 0, 8);
		if (UseSessionKey)
		{
			AddString(sessionKey);
		}
	}

	public void AddByte(byte value) { m_stream.WriteByte(value); }
	public void AddShort(short value) { Put(BitConverter.GetBytes(value)); }
	public void AddUshort(ushort value) { Put(BitConverter.GetBytes(value)); }
	public void AddInt(int value) { Put(BitConverter.GetBytes(value)); }
	public void AddLong(long value) { Put(BitConverter.GetBytes(value)); }
	public void AddULong(long value) { Put(BitConverter.GetBytes((ulong)value)); }
	public void AddFloat(float value) { Put(BitConverter.GetBytes(value)); }

	public void AddString(string value)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
		AddShort((short)bytes.Length);
		Put(bytes);
	}

	private void Put(byte[] bytes)
	{
		m_stream.Write(bytes, 0, bytes.Length);
	}

	/// <summary>
	/// Closes the packet: encrypts the payload when asked and writes the size and protocol header.
	/// </summary>
	public void EndPacket(bool encrypt)
	{
		byte[] raw = m_stream.ToArray();
		byte[] payload = new byte[raw.Length - 8];
		Array.Copy(raw, 8, payload, 0, payload.Length);
		// The DES key is a hidden value (ZEncrypt.encryptKey, A.Strings): while it is empty there is
		// no key to encrypt with, and the payload goes plain.
		if (encrypt && !string.IsNullOrEmpty(ZEncrypt.encryptKey))
		{
			payload = ZEncrypt.Encrypt(payload, 0, payload.Length, ZEncrypt.encryptKey);
		}
		m_Data = new byte[8 + payload.Length];
		Array.Copy(BitConverter.GetBytes(m_Data.Length), 0, m_Data, 0, 4);
		Array.Copy(BitConverter.GetBytes(m_protocol), 0, m_Data, 4, 4);
		Array.Copy(payload, 0, m_Data, 8, payload.Length);
	}

	public byte[] Data
	{
		get
		{
			if (m_Data == null)
			{
				EndPacket(false);
			}
			return m_Data;
		}
	}

	public int Size
	{
		get { return Data.Length; }
	}

	public int Protocol
	{
		get { return m_protocol; }
	}
}
