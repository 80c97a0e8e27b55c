using System.Collections.Generic;

/// <summary>
/// 自分のユーザー情報をCacheに持つ
/// </summary>
public class UserInfoCache
{
	private static readonly string USER_INFO_JSON = "UserInfoCache_USER_INFO_JSON";

	/// <summary>
	/// 簡易ユーザー情報のキーを、持っているユーザー情報に上書きする
	/// </summary>
	public static void setCacheUserInfoBySimpleUserInfoJsonObj(Dictionary<string, object> simpleUserInfoJsonObj)
	{
		Dictionary<string, object> jsonObj = Cache.getInstance().get(USER_INFO_JSON) as Dictionary<string, object>;
		jsonObj = (jsonObj == null) ? new Dictionary<string, object>() : new Dictionary<string, object>(jsonObj);
		foreach (KeyValuePair<string, object> pair in simpleUserInfoJsonObj) {
			jsonObj[pair.Key] = pair.Value;
		}
		Cache.getInstance().set(USER_INFO_JSON, jsonObj);
	}

	public static UserInfoModel getCacheUserInfoModel()
	{
		UserInfoModel model = new UserInfoModel();
		model.DeSerialize(Cache.getInstance().get(USER_INFO_JSON) as Dictionary<string, object>);
		return model;
	}
}
