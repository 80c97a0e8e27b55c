using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

/// <summary>
/// AES（Rijndael、ブロック長256bit、CBC、PKCS7）で文字列を暗号化・復号し、Base64で受け渡す。
/// 失敗したときは空文字を返す。
/// </summary>
public class CryptAES
{
	/// <summary>
	/// 通信用の鍵で暗号化
	/// </summary>
	public static string getEncryptString(string text)
	{
		return EncryptRJ256(Defs.AES_KEY, Defs.AES_IV, text);
	}

	/// <summary>
	/// 通信用の鍵で復号
	/// </summary>
	public static string getDecryptString(string text)
	{
		return DecryptRJ256(Defs.AES_KEY, Defs.AES_IV, text);
	}

	/// <summary>
	/// 指定の鍵で暗号化
	/// </summary>
	public static string getEncryptStringKey(string text, string key)
	{
		return EncryptRJ256(key, Defs.AES_IV, text);
	}

	public static string EncryptRJ256(string key, string iv, string text)
	{
		try {
			return Convert.ToBase64String(process(true, key, iv, Encoding.UTF8.GetBytes(text)));
		} catch (Exception) {
			return string.Empty;
		}
	}

	public static string DecryptRJ256(string key, string iv, string text)
	{
		try {
			return Encoding.UTF8.GetString(process(false, key, iv, Convert.FromBase64String(text)));
		} catch (Exception) {
			return string.Empty;
		}
	}

	private static byte[] process(bool isEncrypt, string key, string iv, byte[] input)
	{
		PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new RijndaelEngine(256)), new Pkcs7Padding());
		cipher.Init(isEncrypt, new ParametersWithIV(new KeyParameter(toBytes32(key)), toBytes32(iv)));
		return cipher.DoFinal(input);
	}

	/// <summary>
	/// UTF-8で32バイトにする（足りなければ0で埋め、長ければ切る）
	/// </summary>
	private static byte[] toBytes32(string str)
	{
		byte[] bytes = new byte[32];
		byte[] src = Encoding.UTF8.GetBytes(str);
		Array.Copy(src, bytes, Math.Min(src.Length, bytes.Length));
		return bytes;
	}
}
