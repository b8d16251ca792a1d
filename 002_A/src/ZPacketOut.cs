/*
 * Wraps a copy of a received packet and reads it field by field with a forward cursor. StartPacket
 * must run before any pop call. It moves the cursor past the header and can decrypt the body in
 * place through ZEncrypt.Decrypt. When the static UseSessionKey is set, it also takes a leading
 * string as sessionKey.
 */
using System;
using System.IO;
using System.Text;
using A;


public class ZPacketOut
{
	private byte[] m_Data;
	private int m_size;
	private int m_protocol;
	private int m_pos;
	public static bool UseSessionKey = false;
	public string sessionKey = string.Empty;

	public ZPacketOut(byte[] data, int size)
	{
		m_Data = new byte[size];
		Array.Copy(data, m_Data, size);
		// The header's length is overwritten below, so Size is the size argument and not the
		// header field.
		m_size = BitConverter.ToInt32(m_Data, A.Constants.GetInt(25246));
		m_protocol = BitConverter.ToInt32(m_Data, A.Constants.GetInt(25250));
		m_pos = A.Constants.GetInt(25254);
		m_size = size;
	}

	public ZPacketOut(byte[] data, int from, int size, int info = 0)
	{
		m_Data = new byte[size];

		Array.Copy(data, from, m_Data, A.Constants.GetInt(25258), size);
		m_size = BitConverter.ToInt32(m_Data, A.Constants.GetInt(25262));
		m_protocol = BitConverter.ToInt32(m_Data, A.Constants.GetInt(25266));
		// info only sets the starting cursor, and StartPacket resets it to HEADER_SIZE.
		m_pos = info;
		m_size = size;
	}

	public static int HEADER_SIZE = A.Constants.GetInt(25270);
	public static int BUFFER_SIZE = A.Constants.GetInt(25274);

	public void StartPacket(bool encrypt = false)
	{
		m_pos = HEADER_SIZE;

		if (encrypt)
		{
			byte[] temp = ZEncrypt.Decrypt(m_Data, HEADER_SIZE, m_size - HEADER_SIZE, ZEncrypt.encryptKey);

			Array.Clear(m_Data, A.Constants.GetInt(25162), m_Data.Length);
			m_size = HEADER_SIZE + temp.Length;

			{
				// A MemoryStream over an existing array cannot grow. The rewritten header and the
				// shorter plaintext fit in m_Data, which keeps its original length.
				MemoryStream writer = new MemoryStream(m_Data);
				byte[] lenBuf = BitConverter.GetBytes(m_size);  
				writer.Write(lenBuf, A.Constants.GetInt(25166), lenBuf.Length);

				byte[] protocolBuf = BitConverter.GetBytes(m_protocol);  
				writer.Write(protocolBuf, A.Constants.GetInt(25170), protocolBuf.Length);
				writer.Write(temp, A.Constants.GetInt(25174), temp.Length);

				writer.Close();
			}
		}

		if (UseSessionKey)
		{
			sessionKey = popString();
		}
	}

	// Data
	public byte[] Data
	{
		get
		{
			// Returns the internal array, so callers can change the packet, and after decryption
			// its length can exceed Size.
			return m_Data;
		}
	}

	// Size
	public int Size
	{
		get
		{
			return m_size;
		}
	}

	// Protocol
	public int Protocol
	{
		get
		{
			return m_protocol;
		}
	}

	public int Pos
	{
		get
		{
			return m_pos;
		}
	}

	public float popFloat()
	{
		float value = A.Constants.GetFloat(25178);
		value = BitConverter.ToSingle(m_Data, m_pos);
		m_pos += A.Constants.GetInt(25182);

		return value;
	}

	public int popInt()
	{
		int value = A.Constants.GetInt(25186);
		// There is no check against m_size here, and a read past the end of m_Data throws from
		// BitConverter.
		value = BitConverter.ToInt32(m_Data, m_pos);
		m_pos += A.Constants.GetInt(25190);
		
		return value;
	}

	public long popLong()
	{
		// When too few bytes remain before m_size, this returns a fallback from A.Constants and
		// does not move the cursor, as popByte does.
		if (m_pos + A.Constants.GetInt(25194) > m_size) { return A.Constants.GetInt(25198);}

		long value = A.Constants.GetInt(25202);
		value = BitConverter.ToInt64(m_Data, m_pos);
		m_pos += A.Constants.GetInt(25206);
		return value;
	}

	public short popShort()
	{
		short value = (short)A.Constants.GetInt(25210);
		value = BitConverter.ToInt16(m_Data, m_pos);
		m_pos += A.Constants.GetInt(25214);
		return value;
	}

	public ushort popUShort()
	{
		ushort value = (ushort)A.Constants.GetInt(25218);
		value = BitConverter.ToUInt16(m_Data, m_pos);
		m_pos += A.Constants.GetInt(25222);
		return value;
	}

	public byte popByte()
	{
		if (m_pos + A.Constants.GetInt(25226) > m_size) { return (byte)A.Constants.GetInt(25230); }

		byte value = m_Data[m_pos];
		m_pos += A.Constants.GetInt(25234);

		return value;
	}

	public string popString()
	{
		if (m_pos + A.Constants.GetInt(25238) > m_size) { return string.Empty; }

		// The guard covers only the length prefix. A prefix of 3 followed by the bytes of "abc"
		// returns "abc" and moves the cursor past the prefix and those 3 bytes.
		short length = BitConverter.ToInt16(m_Data, m_pos);
		m_pos += A.Constants.GetInt(25242);

		string value = System.Text.Encoding.UTF8.GetString(m_Data, m_pos, length);
		m_pos += length;
		return value;
	}
}
