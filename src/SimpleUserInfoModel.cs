using System.Collections.Generic;

/// <summary>
/// ヘッダー表示用の簡易ユーザー情報（GET_USER_SIMPLE_INFOのuser_info）のモデル
/// </summary>
public class SimpleUserInfoModel : Model
{
	private Dictionary<string, object> _jsonObj = new Dictionary<string, object>();

	private static readonly string[] KEYS = {
		DefsJsonKey.SimpleUserInfo.LEVEL,
		DefsJsonKey.SimpleUserInfo.EXP,
		DefsJsonKey.SimpleUserInfo.LEVEL_EXP,
		DefsJsonKey.SimpleUserInfo.NEXT_EXP,
		DefsJsonKey.SimpleUserInfo.ACTION_PT,
		DefsJsonKey.SimpleUserInfo.ACTION_MAX,
		DefsJsonKey.SimpleUserInfo.ACTION_TIME,
		DefsJsonKey.SimpleUserInfo.BATTLE_PT,
		DefsJsonKey.SimpleUserInfo.BATTLE_MAX,
		DefsJsonKey.SimpleUserInfo.BATTLE_TIME,
		DefsJsonKey.SimpleUserInfo.WALLET,
		DefsJsonKey.SimpleUserInfo.MONEY,
		DefsJsonKey.SimpleUserInfo.GACHA_PT,
	};

	/// <summary>
	/// 簡易情報のキーだけを持つ（無いキーは持たない）
	/// </summary>
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		_jsonObj = new Dictionary<string, object>();
		if (jsonObj == null) {
			return;
		}
		foreach (string key in KEYS) {
			if (jsonObj.ContainsKey(key)) {
				_jsonObj[key] = jsonObj[key];
			}
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return new Dictionary<string, object>(_jsonObj);
	}
}
