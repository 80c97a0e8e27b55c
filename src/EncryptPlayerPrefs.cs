/*
 * Stores strings and JSON objects in Unity PlayerPrefs, encrypted with CryptAES using the key and
 * SIV held in Defs. Each enum overload uses the enum member's name as the PlayerPrefs key and
 * forwards to the string overload. The JSON methods serialize or parse with MiniJSON and go
 * through setString or getString, so every stored value passes through encryption.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class EncryptPlayerPrefs
{
	public static string getString(Defs.PLAYER_PREFS_KEY playerPrefsKey)
	{
		return getString(playerPrefsKey.ToString());
	}

	public static string getString(string playerPrefsKey)
	{
		string result = string.Empty;
		string @string = PlayerPrefs.GetString(playerPrefsKey);
		// A missing key reads as empty, and empty is returned without decrypting.
		if (@string != string.Empty)
		{
			result = CryptAES.DecryptRJ256(Defs.PLAYER_PREFS_AES_KEY, Defs.PLAYER_PREFS_AES_SIV, @string);
		}
		return result;
	}

	public static Dictionary<string, object> getJsonObject(Defs.PLAYER_PREFS_KEY playerPrefsKey)
	{
		return getJsonObject(playerPrefsKey.ToString());
	}

	public static Dictionary<string, object> getJsonObject(string playerPrefsKey)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		string @string = getString(playerPrefsKey);
		if (0 < @string.Length)
		{
			// If the stored JSON is not an object at its top level, the as cast gives null instead
			// of the empty dictionary.
			dictionary = (Json.Deserialize(@string) as Dictionary<string, object>);
		}
		return dictionary;
	}

	public static void setString(Defs.PLAYER_PREFS_KEY playerPrefsKey, string setDataString)
	{
		setString(playerPrefsKey.ToString(), setDataString);
	}

	public static void setString(string playerPrefsKey, string setDataString)
	{
		string text = CryptAES.EncryptRJ256(Defs.PLAYER_PREFS_AES_KEY, Defs.PLAYER_PREFS_AES_SIV, setDataString);
		// When encryption yields empty, nothing is written and the old value stays. After a write,
		// Save flushes PlayerPrefs to disk at once.
		if (text != string.Empty)
		{
			PlayerPrefs.SetString(playerPrefsKey, text);
			PlayerPrefs.Save();
		}
	}

	public static void setJsonObject(Defs.PLAYER_PREFS_KEY playerPrefsKey, Dictionary<string, object> setDataJsonObject)
	{
		setJsonObject(playerPrefsKey.ToString(), setDataJsonObject);
	}

	public static void setJsonObject(string playerPrefsKey, Dictionary<string, object> setDataJsonObject)
	{
		string setDataString = Json.Serialize(setDataJsonObject);
		setString(playerPrefsKey, setDataString);
	}
}
