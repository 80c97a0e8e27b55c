/*
 * Holds one ranking range read from JSON: a name plus an id, offset and limit, which getParam
 * turns back into a request parameter dictionary.
 */
using System.Collections.Generic;

public class RankingRangeListModel: Model {

	public RankingRangeListModel()
	{
	}

	// 名前(Json)	
	public string _name {get; private set;}

	// id(Json)	
	public int _id {get; private set;}

	// ofs(Json)	
	public int _ofs {get; private set;}

	// 件数(Json)	
	public int _limit {get; private set;}

	/* 
	 * Jsonからオブジェクトを取得する
	 */
	public override void DeSerialize(Dictionary < string, object > jsonObj) {
		var paramDic = JsonObject.GetJsonDicForKey(jsonObj, "param_list");
		
		_name = JsonObject.GetStringForKey(jsonObj, "name");
		// If param_list is missing, the id, offset and limit keep their earlier values, which are
		// 0 on a new instance.
		if (paramDic != null) {
			_id = JsonObject.GetIntegerForKey(paramDic, "id");
			_ofs = JsonObject.GetIntegerForKey(paramDic, "ofs");
			_limit = JsonObject.GetIntegerForKey(paramDic, "lim");
			}
	}

	/* 
	 * パラメータ辞書取得
	 */
	public Dictionary < string, object > getParam() {
		var dictionary = new Dictionary < string, object >();
		dictionary.Add("id", _id); 
		dictionary.Add("ofs", _ofs);
		// The limit is written under the key lim, the same key DeSerialize reads it from.
		dictionary.Add("lim", _limit);
		
		return dictionary;
	}

	/* 
	 * Serialize用Headerデータ取得
	 */
	public override Dictionary < string, object > Serialize() {
		// IF使わないので実装し中
		return null;
	}
}
