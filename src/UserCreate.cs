using System.Collections;
using UnityEngine;

/// <summary>
/// ユーザーが無ければサーバーで作成し、IDと認証キーを保存する
/// </summary>
public class UserCreate : MonoBehaviour
{
	/// <summary>
	/// 作成済みなら何もしない
	/// </summary>
	public IEnumerator createUserExec()
	{
		if (UserInfo._isUser) {
			yield break;
		}

		ApiResult resultAccessCheck = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CREATE_USER, (ApiResult result) => {
			resultAccessCheck = result;
		}));

		// 失敗はApiManagerのポップアップに任せる
		if (!resultAccessCheck._isSuccess) {
			yield break;
		}

		string userIdEnc = getEncryptStringByData(resultAccessCheck._data.GetStringForKey(DefsJsonKey.CreateUser.CREATE_DATA1));
		string userKeyEnc = getEncryptStringByData(resultAccessCheck._data.GetStringForKey(DefsJsonKey.CreateUser.CREATE_DATA2));
		if (string.Empty != userIdEnc && string.Empty != userKeyEnc) {
			PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString(), userIdEnc);
			PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_KEY.ToString(), userKeyEnc);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// サーバーの値を復号し、先頭4文字を除いて暗号化し直す（失敗は空文字）
	/// </summary>
	private string getEncryptStringByData(string str)
	{
		string decryptStr = CryptAES.getDecryptString(str);
		if (decryptStr.Length < 4) {
			return string.Empty;
		}
		return CryptAES.getEncryptString(decryptStr.Substring(4));
	}
}
