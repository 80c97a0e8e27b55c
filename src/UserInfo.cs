using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自分のユーザーIDと認証キー。端末にはPlayerPrefsのAUTH_CODE/AUTH_KEYにCryptAESで暗号化して保存されている。
/// </summary>
public class UserInfo : MonoBehaviour
{
	private static int _userId;
	private static string _userKey = string.Empty;
	private static string _loadedUserIdCryptAES;		//!< 読み込んだ暗号化ユーザーID

	/// <summary>
	/// ユーザーが作成済みか
	/// </summary>
	public static bool _isUser
	{
		get { return 0 < getUserId(); }
	}

	/// <summary>
	/// データ引き継ぎで別のユーザーに切り替えたか
	/// </summary>
	public static bool _isRestore { get; private set; }

	public static int getUserId()
	{
		// 保存データが変わっていれば読み直す
		string userIdCryptAES = getUserIdCryptAES();
		if (userIdCryptAES != _loadedUserIdCryptAES) {
			loadUserData(userIdCryptAES, getUserKeyCryptAES());
		}
		return _userId;
	}

	public static string getUserKey()
	{
		getUserId();
		return _userKey;
	}

	/// <summary>
	/// 保存されている暗号化ユーザーID
	/// </summary>
	public static string getUserIdCryptAES()
	{
		return PlayerPrefs.GetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString());
	}

	/// <summary>
	/// 保存されている暗号化認証キー
	/// </summary>
	public static string getUserKeyCryptAES()
	{
		return PlayerPrefs.GetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_KEY.ToString());
	}

	/// <summary>
	/// 暗号化されたユーザーIDと認証キーでユーザーを切り替える
	/// </summary>
	public static void setUserData(string userIdCryptAES, string userKeyCryptAES)
	{
		loadUserData(userIdCryptAES, userKeyCryptAES);
		_isRestore = true;
	}

	private static void loadUserData(string userIdCryptAES, string userKeyCryptAES)
	{
		int userId;
		_loadedUserIdCryptAES = userIdCryptAES;
		_userId = int.TryParse(CryptAES.getDecryptString(userIdCryptAES), out userId) ? userId : 0;
		_userKey = CryptAES.getDecryptString(userKeyCryptAES);
	}

	/// <summary>
	/// ニックネーム変更API
	/// </summary>
	public IEnumerator exeUserNameApi(string name, Action<ApiResult> callback)
	{
		Dictionary<string, object> param = new Dictionary<string, object>() {
			{ DefsJsonKey.UserInfo.NICKNAME, name }
		};
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SET_USER_NAME, callback, param));
	}
}
