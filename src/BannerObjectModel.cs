/*
 * Holds one banner's data read from a string-keyed dictionary. DeSerialize fills each field from
 * its key and returns true only when the sprite dictionary has an entry for this banner's key.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

//データ量管理のクラス
public class BannerObjectModel {

	//バナー画像のURL
	public string _bannerUrl{ get; private set;}

	//バナーのジャンル名
	public string _category { get; private set; }

	//バナー加減
	public int _detailId {get; private set;}

	//個別ID
	public int _key { get; private set;}

	//バナーの説明文
	public string _bannerNote { get; private set;}

	//タップ時のアクション
	public UnityAction <object> _action { get; private set;}


	public bool DeSerialize(Dictionary<string,object> jsonObj, Dictionary<int,UnityEngine.Sprite> imageList)
	{
		_bannerUrl  = JsonObject.GetStringForKey (jsonObj, "banner_url");
		_category   = JsonObject.GetStringForKey (jsonObj, "category");
		_detailId   = JsonObject.GetIntegerForKey (jsonObj, "detail_id");
		_key        = JsonObject.GetIntegerForKey (jsonObj, "key");
		_bannerNote = JsonObject.GetStringForKey (jsonObj, "banner_note");


		if (jsonObj.ContainsKey ("action")) {
			// The as-cast leaves _action null when the value is not a UnityAction<object>; when
			// the key is absent, _action keeps its previous value.
			_action = jsonObj ["action"] as UnityAction<object>;
		}

		if (imageList != null && imageList.ContainsKey (_key)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds no content and returns an empty dictionary after logging a message.
	/// </summary>
	public Dictionary<string,object> Serialize()
	{
		var jsonObj = new Dictionary<string,object>();
		Lg.d ("現在使われておりません");
		return jsonObj;
	}
}
