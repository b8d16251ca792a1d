/*
 * Encrypts and decrypts a byte range with DES and returns a new array. The key comes from a slice
 * of the given string, and the IV is filled from A.Constants.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using A;


public class ZEncrypt
{
	public static string encryptKey = A.Strings.Get(32238);

	public static byte[] Encrypt(byte[] EncryptInput, int inputOffset, int inputCount, string key)
	{
		Byte[] EncryptOutput = new Byte[A.Constants.GetInt(25104)];
		Byte[] keyArray = new Byte[A.Constants.GetInt(25108)];
		A.Constants.FillArray(keyArray, 25112);
		try
		{
			// EncryptOutput ends up holding the key passed to CreateEncryptor, and keyArray is its
			// IV. DES needs 8-byte values, so the substring must encode to exactly 8 UTF-8 bytes
			// or the call throws.
			EncryptOutput = System.Text.Encoding.UTF8.GetBytes(key.Substring(A.Constants.GetInt(25121), A.Constants.GetInt(25125)));
			DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
			MemoryStream outStream = new MemoryStream();
			CryptoStream cryptStream = new CryptoStream(outStream, provider.CreateEncryptor(EncryptOutput, keyArray), CryptoStreamMode.Write);

			cryptStream.Write(EncryptInput, inputOffset, inputCount);
			// FlushFinalBlock writes the last padded block, so outStream is read only after it.
			// With the default PKCS7 padding, 13 input bytes give 16 and 16 give 24.
			cryptStream.FlushFinalBlock();

			byte[] EncryptPacket = outStream.ToArray();

			outStream.Close();
			cryptStream.Close();
			return EncryptPacket;
		}
		catch (System.Exception ex)
		{
			throw ex;
		}
	}

	public static byte[] Decrypt(byte[] DecryptInput, int inputOffset, int inputCount, string key)
	{
		Byte[] DecryptOutput = new Byte[A.Constants.GetInt(25133)];
		Byte[] keyArray = new Byte[A.Constants.GetInt(25137)];
		A.Constants.FillArray(keyArray, 25141);
		try
		{
			DecryptOutput = System.Text.Encoding.UTF8.GetBytes(key.Substring(A.Constants.GetInt(25150), A.Constants.GetInt(25154)));

			DESCryptoServiceProvider provider = new DESCryptoServiceProvider();

			MemoryStream outStream = new MemoryStream();
			CryptoStream cryptStream = new CryptoStream(outStream, provider.CreateDecryptor(DecryptOutput, keyArray), CryptoStreamMode.Write);

			cryptStream.Write(DecryptInput, inputOffset, inputCount);
			// Here FlushFinalBlock strips the padding and throws a CryptographicException when the
			// key or data do not match.
			cryptStream.FlushFinalBlock();

			byte[] DecryptPacket = outStream.ToArray();

			outStream.Close();
			cryptStream.Close();
			return DecryptPacket;
		}
		catch (System.Exception ex)
		{
			throw ex;
		}
	}
}
