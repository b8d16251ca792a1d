/*
 * Static helpers that size, write and read primitive values, strings and nested messages in
 * big-endian form over BinaryWriter and BinaryReader. For each type, a Get...Length method returns
 * the byte count its Save... method writes, and the Load... method reads those bytes back; message
 * classes call these in a fixed field order, and all three must agree. Integers are byte-swapped
 * with the IPAddress host/network order helpers, floats and doubles by reversing their bytes, and
 * strings carry a 4-byte big-endian length prefix. The message helpers put a message into
 * sub-message mode for the length of a call, so nested messages are written and read without their
 * ID.
 */
using System;
using System.Net;
using System.Text;
using System.IO;

namespace RENRELIA.XDR.Translator
{
    /// <summary>
    /// Has only static members, so callers use it without creating an instance.
    /// </summary>
    public sealed class Serializer
    {
        //
        // boolean
        //
        public static int GetBooleanLength(bool b) {
            // BinaryWriter writes a bool as one byte, so every boolean costs exactly 1 byte.
            return 1;
        }
        public static int GetBooleanLength(bool[] b) {
            // Array overloads repeat the scalar form for each element and write no element count,
            // so Load callers must pass an array already sized to the expected count.
            return 1 * b.Length;
        }
        public static void SaveBoolean(BinaryWriter stream, bool b) {
            stream.Write(b);
        }
        public static void SaveBoolean(BinaryWriter stream, bool[] b) {
            for (int i = 0; i < b.Length; ++i) SaveBoolean(stream, b[i]);
        }
        public static bool LoadBoolean(BinaryReader stream) {
            // Reads one byte; any nonzero value is true.
            return stream.ReadBoolean();
        }
        public static void LoadBoolean(BinaryReader stream, bool[] b) {
            for (int i = 0; i < b.Length; ++i) b[i] = LoadBoolean(stream);
        }

        //
        // char
        //
        public static int GetCharLength(char c) {
	        // A char goes out as one 16-bit big-endian code unit, so a surrogate pair takes two
	        // chars and 4 bytes.
	        return 2;
        }
        public static int GetCharLength(char[] c) {
	        return 2 * c.Length;
        }
        public static void SaveChar(BinaryWriter stream, char c) {
	        // Casting through short lets HostToNetworkOrder swap the two bytes; LoadChar undoes
	        // the swap the same way.
	        stream.Write((short)IPAddress.HostToNetworkOrder((short)c));
        }
        public static void SaveChar(BinaryWriter stream, char[] c) {
	        for (int i = 0; i < c.Length; ++i) SaveChar(stream, c[i]);
        }
        public static char LoadChar(BinaryReader stream) {
            return (char)IPAddress.NetworkToHostOrder(stream.ReadInt16());
        }
        public static void LoadChar(BinaryReader stream, char[] c) {
	        for (int i = 0; i < c.Length; ++i) c[i] = LoadChar(stream);
        }

        //
        // byte
        //
        public static int GetByteLength(byte b) {
	        return 1;
        }
        public static int GetByteLength(byte[] b) {
	        return 1 * b.Length;
        }
        public static void SaveByte(BinaryWriter stream, byte b) {
	        stream.Write(b);
        }
        public static void SaveByte(BinaryWriter stream, byte[] b) {
	        for (int i = 0; i < b.Length; ++i) SaveByte(stream, b[i]);
        }
        public static byte LoadByte(BinaryReader stream) {
        	return stream.ReadByte();
        }
        public static void LoadByte(BinaryReader stream, byte[] b) {
	        for (int i = 0; i < b.Length; ++i) b[i] = LoadByte(stream);
        }

        public static int GetSByteLength(sbyte b) {
	        return 1;
        }
        public static int GetSByteLength(sbyte[] b) {
	        return 1 * b.Length;
        }
        public static void SaveSByte(BinaryWriter stream, sbyte b) {
	        stream.Write(b);
        }
        public static void SaveSByte(BinaryWriter stream, sbyte[] b) {
	        for (int i = 0; i < b.Length; ++i) SaveSByte(stream, b[i]);
        }
        public static sbyte LoadSByte(BinaryReader stream) {
        	return stream.ReadSByte();
        }
        public static void LoadSByte(BinaryReader stream, sbyte[] b) {
	        for (int i = 0; i < b.Length; ++i) b[i] = LoadSByte(stream);
        }

        //
        // ushort
        //
        public static int GetUShortLength(ushort s) {
	        return 2;
        }
        public static int GetUShortLength(ushort[] s) {
	        return 2 * s.Length;
        }
        public static void SaveUShort(BinaryWriter stream, ushort s) {
	        // The ushort is reinterpreted as a short only for the swap and cast back, so values
	        // above 32767 keep their bit pattern; for example, 0xFFFF stays 0xFFFF.
	        stream.Write((ushort)IPAddress.HostToNetworkOrder((short)s));
        }
        public static void SaveUShort(BinaryWriter stream, ushort[] s) {
	        for (int i = 0; i < s.Length; ++i) SaveUShort(stream, s[i]);
	    }
        public static ushort LoadUShort(BinaryReader stream) {
            return (ushort)IPAddress.NetworkToHostOrder(stream.ReadInt16());
        }
        public static void LoadUShort(BinaryReader stream, ushort[] s) {
	        for (int i = 0; i < s.Length; ++i) s[i] = LoadUShort(stream);
        }

        public static int GetShortLength(short s) {
	        return 2;
        }
        public static int GetShortLength(short[] s) {
	        return 2 * s.Length;
        }
        public static void SaveShort(BinaryWriter stream, short s) {
	        stream.Write((short)IPAddress.HostToNetworkOrder(s));
        }
        public static void SaveShort(BinaryWriter stream, short[] s) {
	        for (int i = 0; i < s.Length; ++i) SaveShort(stream, s[i]);
	    }
        public static short LoadShort(BinaryReader stream) {
            return (short)IPAddress.NetworkToHostOrder(stream.ReadInt16());
        }
        public static void LoadShort(BinaryReader stream, short[] s) {
	        for (int i = 0; i < s.Length; ++i) s[i] = LoadShort(stream);
        }

        //
        // uint
        //
        public static int GetUIntLength(uint n) {
	        return 4;
        }
        public static int GetUIntLength(uint[] n) {
	        return 4 * n.Length;
        }
        public static void SaveUInt(BinaryWriter stream, uint n) {
	        // The cast to int only reinterprets the bits for the byte swap; 4 bytes are written
	        // for any uint value.
	        stream.Write((int)IPAddress.HostToNetworkOrder((int)n));
        }
        public static void SaveUInt(BinaryWriter stream, uint[] n) {
	        for (int i = 0; i < n.Length; ++i) SaveUInt(stream, n[i]);
        }
        public static uint LoadUInt(BinaryReader stream) {
            // Casting the swapped int back to uint restores values above int.MaxValue, since the
            // bits are unchanged.
            return (uint)IPAddress.NetworkToHostOrder(stream.ReadInt32());
        }
        public static void LoadUInt(BinaryReader stream, uint[] n) {
	        for (int i = 0; i < n.Length; ++i) n[i] = LoadUInt(stream);
        }

        public static int GetIntLength(int n) {
	        return 4;
        }
        public static int GetIntLength(int[] n) {
	        return 4 * n.Length;
        }
        public static void SaveInt(BinaryWriter stream, int n) {
	        stream.Write((int)IPAddress.HostToNetworkOrder(n));
        }
        public static void SaveInt(BinaryWriter stream, int[] n) {
	        for (int i = 0; i < n.Length; ++i) SaveInt(stream, n[i]);
        }
        public static int LoadInt(BinaryReader stream) {
            return (int)IPAddress.NetworkToHostOrder(stream.ReadInt32());
        }
        public static void LoadInt(BinaryReader stream, int[] n) {
	        for (int i = 0; i < n.Length; ++i) n[i] = LoadInt(stream);
        }

        //
        // ulong
        //
        public static int GetULongLength(ulong l) {
	        return 8;
        }
        public static int GetULongLength(ulong[] l) {
	        return 8 * l.Length;
        }
        public static void SaveULong(BinaryWriter stream, ulong l) {
	        // Same reinterpret-swap-reinterpret pattern as uint, over 8 bytes.
	        stream.Write((ulong)IPAddress.HostToNetworkOrder((long)l));
        }
        public static void SaveULong(BinaryWriter stream, ulong[] l) {
	        for (int i = 0; i < l.Length; ++i) SaveULong(stream, l[i]);
        }
        public static ulong LoadULong(BinaryReader stream) {
            return (ulong)IPAddress.NetworkToHostOrder(stream.ReadInt64());
        }
        public static void LoadULong(BinaryReader stream, ulong[] l) {
	        for (int i = 0; i < l.Length; ++i) l[i] = LoadULong(stream);
        }

        public static int GetLongLength(long l) {
	        return 8;
        }
        public static int GetLongLength(long[] l) {
	        return 8 * l.Length;
        }
        public static void SaveLong(BinaryWriter stream, long l) {
	        stream.Write((long)IPAddress.HostToNetworkOrder(l));
        }
        public static void SaveLong(BinaryWriter stream, long[] l) {
	        for (int i = 0; i < l.Length; ++i) SaveLong(stream, l[i]);
        }
        public static long LoadLong(BinaryReader stream) {
            return (long)IPAddress.NetworkToHostOrder(stream.ReadInt64());
        }
        public static void LoadLong(BinaryReader stream, long[] l) {
	        for (int i = 0; i < l.Length; ++i) l[i] = LoadLong(stream);
        }

        //
        // float
        //
        public static int GetFloatLength(float f) {
            return 4;
        }
        public static int GetFloatLength(float[] f) {
            return 4 * f.Length;
        }
        /// <summary>
        /// BitConverter gives the float's bytes in host order; reversing them gives big-endian
        /// order on a little-endian host, matching the integer fields, and LoadFloat reverses them
        /// again before converting.
        /// </summary>
        public static void SaveFloat(BinaryWriter stream, float f) {
            Byte[] b = BitConverter.GetBytes(f);
            Array.Reverse(b);
            stream.Write(b);
        }
        public static void SaveFloat(BinaryWriter stream, float[] f) {
            for (int i = 0; i < f.Length; ++i) SaveFloat(stream, f[i]);
        }
        public static float LoadFloat(BinaryReader stream) {
            // ReadBytes returns fewer than 4 bytes at end of stream, and BitConverter.ToSingle
            // then throws instead of returning a value.
            Byte[] b = stream.ReadBytes(4);
            Array.Reverse(b);
            return BitConverter.ToSingle(b,0);
        }
        public static void LoadFloat(BinaryReader stream, float[] f) {
            for (int i = 0; i < f.Length; ++i) f[i] = LoadFloat(stream);
        }

        //
        // double
        //
        public static int GetDoubleLength(double d) {
            return 8;
        }
        public static int GetDoubleLength(double[] d) {
            return 8 * d.Length;
        }
        public static void SaveDouble(BinaryWriter stream, double d) {
            // Same byte reversal as for floats, over 8 bytes.
            Byte[] b = BitConverter.GetBytes(d);
            Array.Reverse(b);
            stream.Write(b);
        }
        public static void SaveDouble(BinaryWriter stream, double[] d) {
            for (int i = 0; i < d.Length; ++i) SaveDouble(stream, d[i]);
        }
        public static double LoadDouble(BinaryReader stream) {
            Byte[] b = stream.ReadBytes(8);
            Array.Reverse(b);
            return BitConverter.ToDouble(b,0);
        }
        public static void LoadDouble(BinaryReader stream, double[] d) {
            for (int i = 0; i < d.Length; ++i) d[i] = LoadDouble(stream);
        }

        //
        // string
        //
        public static int GetStringLength(string strValue) {
	        // An empty encoding name makes the overloads below use Encoding.Default, whose bytes
	        // depend on the runtime platform.
	        return GetStringLength(strValue, String.Empty);
        }
        /// <summary>
        /// The length is the 4-byte prefix plus the encoded byte count, not the character count.
        /// Example: "héllo" in UTF-8 is 6 bytes, giving 10; null or "" gives just 4.
        /// </summary>
        public static int GetStringLength(string strValue, string encodingType) {
	        if (strValue == null || strValue.Length == 0)
		        return 4;
	        if (encodingType.Length == 0)
		        return 4 + Encoding.Default.GetBytes(strValue).Length;
	        return 4 + Encoding.GetEncoding(encodingType).GetBytes(strValue).Length;
        }

        public static int GetStringLength(string[] strValue) {
	        return GetStringLength(strValue, String.Empty);
        }
        /// <summary>
        /// Sums each element's 4-byte prefix plus its encoded bytes; no element count is added,
        /// matching the array form of SaveString.
        /// </summary>
        public static int GetStringLength(string[] strValue, string encodingType) {
	        int nLength = 0;
	        for (int i = 0; i < strValue.Length; ++i) {
		        int arrayHeaderLength = 4;
		        if (strValue[i] == null || strValue[i].Length == 0)
			        nLength += arrayHeaderLength;
		        else if (encodingType.Length == 0)
			        nLength += Encoding.Default.GetBytes(strValue[i]).Length + arrayHeaderLength;
		        else
			        nLength += Encoding.GetEncoding(encodingType).GetBytes(strValue[i]).Length + arrayHeaderLength;
	        }
	        return nLength;
        }

        public static void SaveString(BinaryWriter stream, string strValue) {
	        SaveString(stream, strValue, String.Empty);
        }
        /// <summary>
        /// Null and empty strings are both written as a zero length with no bytes, so a reader
        /// cannot tell them apart. A named encoding is resolved through Encoding.GetEncoding, which
        /// throws for an unknown name.
        /// </summary>
        public static void SaveString(BinaryWriter stream, string strValue, string encodingType) {	
	        if (strValue == null || strValue.Length == 0)
		        stream.Write(0);
	        else if (encodingType.Length == 0) {
		        // Prefix and payload both come from the same encoding, so the count matches the
		        // bytes that follow it.
		        stream.Write(IPAddress.HostToNetworkOrder((int)Encoding.Default.GetBytes(strValue).Length));
		        stream.Write(Encoding.Default.GetBytes(strValue));
	        } else {
		        stream.Write(IPAddress.HostToNetworkOrder((int)Encoding.GetEncoding(encodingType).GetBytes(strValue).Length));
		        stream.Write(Encoding.GetEncoding(encodingType).GetBytes(strValue));
	        }
        }

        public static void SaveString(BinaryWriter stream, string[] strValue) {
	        SaveString(stream, strValue, String.Empty);
        }
        /// <summary>
        /// Writes each element as the single-value SaveString does, one after another, with no
        /// leading count.
        /// </summary>
        public static void SaveString(BinaryWriter stream, string[] strValue, string encodingType) {
            for (int i = 0; i < strValue.Length; ++i) {
                if (strValue[i] == null || strValue.Length == 0)
                    stream.Write(0);
                else if (encodingType.Length == 0)
                {
                    stream.Write(IPAddress.HostToNetworkOrder((int)Encoding.Default.GetBytes(strValue[i]).Length));
                    stream.Write(Encoding.Default.GetBytes(strValue[i]));
                }
                else
                {
                    stream.Write(IPAddress.HostToNetworkOrder((int)Encoding.GetEncoding(encodingType).GetBytes(strValue[i]).Length));
                    stream.Write(Encoding.GetEncoding(encodingType).GetBytes(strValue[i]));
                }
            }
        }

        public static string LoadString(BinaryReader stream) {
	        return LoadString(stream, String.Empty);
        }
        /// <summary>
        /// Reads the big-endian length prefix, then that many bytes. A zero or negative length
        /// returns null without reading further, so an empty string saved earlier loads back as
        /// null.
        /// </summary>
        public static string LoadString(BinaryReader stream, string encodingType) {	
	        int length = (int)IPAddress.NetworkToHostOrder(stream.ReadInt32());
	        if (length > 0) {
		        // Uses ReadStringBytes so that a large prefix does not allocate its full size
		        // before the data arrives.
		        byte[] b = ReadStringBytes(stream, length);
		        if (encodingType.Length == 0)
			        return Encoding.Default.GetString(b);
		        return Encoding.GetEncoding(encodingType).GetString(b);
	        }
	        return null;
        }

        public static void LoadString(BinaryReader stream, string[] strValue) {
	        LoadString(stream, strValue, String.Empty);
        }
        /// <summary>
        /// Fills the caller's array in place; the array's length decides how many strings are read,
        /// since the stream carries no count.
        /// </summary>
        public static void LoadString(BinaryReader stream, string[] strValue, string encodingType) {
	        for (int i = 0; i < strValue.Length; ++i) {
		        int length = (int)IPAddress.NetworkToHostOrder(stream.ReadInt32());
		        if (length > 0) {
			        byte[] b = ReadStringBytes(stream, length);
			        if (encodingType.Length == 0)
				        strValue[i] = Encoding.Default.GetString(b);
			        else
				        strValue[i] = Encoding.GetEncoding(encodingType).GetString(b);
		        } else
			        strValue[i] = null;
	        }
        }

        // Reads up to length bytes in chunks, so the buffer only grows with the data actually received.
        private static byte[] ReadStringBytes(BinaryReader stream, int length) {
            // A string of up to 81920 bytes takes one ReadBytes call; a larger one is gathered in
            // chunks of that size.
            const int chunkSize = 81920;
            if (length <= chunkSize)
                return stream.ReadBytes(length);
            using (MemoryStream buffer = new MemoryStream()) {
                int remaining = length;
                // Example: length 200000 requests 81920, 81920, then 36160 bytes. A short chunk
                // means the stream ended, so the loop stops and the result is shorter than length.
                while (remaining > 0) {
                    int request = Math.Min(remaining, chunkSize);
                    byte[] chunk = stream.ReadBytes(request);
                    buffer.Write(chunk, 0, chunk.Length);
                    remaining -= chunk.Length;
                    if (chunk.Length < request)
                        break;
                }
                return buffer.ToArray();
            }
        }

        //
        // XDR
        //
        public static int GetMessageLength(IMessage Message) {
	        // The caller's flag is saved and restored afterwards, so the message keeps its own
	        // mode; the length counted in between leaves out the nested ID.
	        bool mFlag = Message.GetSubMessageFlag();
	        Message.SetSubMessageFlag(true);

	        int length = Message.GetLength();

	        Message.SetSubMessageFlag(mFlag); // restore message flag

	        return length;
        }
        /// <summary>
        /// Total of each element's nested length; an empty array gives 0.
        /// </summary>
        public static int GetMessageLength(IMessage[] Message) {
	        int length = 0;
	        for (int i = 0; i < Message.Length; ++i) {
		        length += GetMessageLength(Message[i]);
	        }
	        return length;
        }
        /// <summary>
        /// Writes only the message's fields, with no ID; finally puts the flag back even if Save
        /// throws.
        /// </summary>
        public static void SaveMessage(BinaryWriter stream, IMessage Message) {
	        bool mFlag = Message.GetSubMessageFlag();
	        Message.SetSubMessageFlag(true);
	
	        try {
	            Message.Save(stream);
	        } finally {
		        Message.SetSubMessageFlag(mFlag); // restore message flag
	        }
        }
        /// <summary>
        /// Generic form that casts and forwards to the IMessage overload.
        /// </summary>
        public static void SaveMessage<T>(BinaryWriter stream, T Message) where T : IMessage {
            SaveMessage(stream, (IMessage)Message);
        }
        public static void SaveMessage(BinaryWriter stream, IMessage[] Message) {
            for (int i = 0; i < Message.Length; ++i) {
                SaveMessage(stream, Message[i]);
            }
        }
        /// <summary>
        /// Loads in sub-message mode, so no ID is read or checked for the nested message. The
        /// object must already exist and is filled in place; the flag is restored even if Load
        /// throws.
        /// </summary>
        public static void LoadMessage(BinaryReader stream, IMessage Message) {	
	        bool mFlag = Message.GetSubMessageFlag();
	        Message.SetSubMessageFlag(true);
	
	        try {
	            Message.Load(stream);
	        } finally {
		        Message.SetSubMessageFlag(mFlag); // restore message flag
	        }
        }
        public static void LoadMessage<T>(BinaryReader stream, T Message) where T : IMessage {
            LoadMessage(stream, (IMessage)Message);
        }
        /// <summary>
        /// Each element must already be a constructed message of the expected type, because it is
        /// loaded in place in array order.
        /// </summary>
        public static void LoadMessage(BinaryReader stream, IMessage[] Message) {
	        for (int i = 0; i < Message.Length; ++i) {
		        LoadMessage(stream, Message[i]);
	        }
        }
    }
}
