using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The game's core classes: CryptAES through EncryptPlayerPrefs, JsonObject as the models read it.
[Collection("EngineLoop")]
public class CoreTests
{
	public CoreTests()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "core-tests-" + System.Guid.NewGuid().ToString("N"));
	}

	[Fact]
	public void EncryptPlayerPrefsStoresCipherTextAndReadsThePlainTextBack()
	{
		EncryptPlayerPrefs.setString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL, "/api/get_user_battle_play_data?&param=abc");

		string stored = PlayerPrefs.GetString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString());
		Assert.NotEqual("/api/get_user_battle_play_data?&param=abc", stored);
		Assert.Equal("/api/get_user_battle_play_data?&param=abc", CryptAES.DecryptRJ256(Defs.PLAYER_PREFS_AES_KEY, Defs.PLAYER_PREFS_AES_SIV, stored));
		Assert.Equal("/api/get_user_battle_play_data?&param=abc", EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL));
	}

	[Fact]
	public void EncryptPlayerPrefsJsonObjectComesBackWithMiniJsonTypes()
	{
		EncryptPlayerPrefs.setJsonObject(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT, new Dictionary<string, object> { { "score", 12 }, { "name", "ナビ" } });

		Dictionary<string, object> json = EncryptPlayerPrefs.getJsonObject(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT);
		Assert.Equal(12, json.GetIntegerForKey("score"));
		Assert.Equal("ナビ", json.GetStringForKey("name"));
	}

	[Fact]
	public void ValueNotWrittenByEncryptPlayerPrefsReadsAsEmpty()
	{
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT.ToString(), "{\"score\":12}");

		Assert.Equal(string.Empty, EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT));
		Assert.Empty(EncryptPlayerPrefs.getJsonObject(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT));
	}

	[Fact]
	public void CipherTextOfTheApiKeyDoesNotOpenWithThePlayerPrefsKey()
	{
		string cipher = CryptAES.getEncryptString("1218" + "12345");

		Assert.Equal("121812345", CryptAES.getDecryptString(cipher));
		Assert.NotEqual("121812345", CryptAES.DecryptRJ256(Defs.PLAYER_PREFS_AES_KEY, Defs.PLAYER_PREFS_AES_SIV, cipher));
	}

	[Fact]
	public void JsonObjectGivesNumbersAsTextAndDefaultsForMissingKeys()
	{
		var json = MiniJSON.Json.Deserialize("{\"process_status\":1,\"rate\":1.5,\"flg\":1,\"list\":[1,2]}") as Dictionary<string, object>;

		Assert.Equal("1", json.GetStringForKey("process_status"));
		Assert.Equal(1.5, json.GetDoubleForKey("rate"));
		Assert.True(json.GetBooleanForKey("flg"));
		Assert.Equal(new List<int> { 1, 2 }, json.GetListIntegerJsonDicForKey("list"));
		Assert.Equal(string.Empty, json.GetStringForKey("none"));
		Assert.Null(json.GetJsonDicForKey("none"));
		Assert.Empty(json.GetListJsonDicForKey("none"));
	}
}
