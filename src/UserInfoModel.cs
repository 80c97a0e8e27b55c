using System;
using System.Collections.Generic;

/// <summary>
/// ユーザー情報（user_info）のモデル
/// </summary>
public class UserInfoModel : Model
{
	public int _memberId;						//!< ユーザーID
	public string _nickname;					//!< ニックネーム
	public int _level;							//!< レベル
	public int _exp;							//!< 経験値
	public int _levelExp;						//!< 今のレベルになった経験値
	public int _nextExp;						//!< 次のレベルになる経験値
	public int _actionPoint;					//!< スタミナ
	public int _actionPointMax;					//!< スタミナ最大
	public DateTime? _actionTime;				//!< スタミナを数えた時刻
	public int _battlePoint;					//!< バトルポイント
	public int _battlePointMax;					//!< バトルポイント最大
	public DateTime? _battleTime;				//!< バトルポイントを数えた時刻
	public int _money;							//!< 所持金
	public int _gachaPoint;						//!< ガチャポイント
	public int _wallet;							//!< 有償石
	public DateTime? _tutorialClearTime;		//!< チュートリアル完了日時（未完了はnull）

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		_memberId		= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.MEMBER_ID);
		_nickname		= JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserInfo.NICKNAME);
		_level			= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.LEVEL);
		_exp			= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.EXP);
		_levelExp		= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.LEVEL_EXP);
		_nextExp		= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.NEXT_EXP);
		_actionPoint	= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.ACTION_PT);
		_actionPointMax	= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.ACTION_MAX);
		_actionTime		= CommonConvert.getConvertDateTimeFromString(JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserInfo.ACTION_TIME));
		_battlePoint	= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.BATTLE_PT);
		_battlePointMax	= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.BATTLE_MAX);
		_battleTime		= CommonConvert.getConvertDateTimeFromString(JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserInfo.BATTLE_TIME));
		_money			= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.MONEY);
		_gachaPoint		= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.GACHA_PT);
		_wallet			= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.WALLET);
		_tutorialClearTime = CommonConvert.getConvertDateTimeFromString(JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserInfo.TUTORIAL_CLEAR_TIME));
	}

	public override Dictionary<string, object> Serialize()
	{
		Dictionary<string, object> jsonObj = new Dictionary<string, object>();
		Lg.d("現在使われておりません");
		return jsonObj;
	}
}
