/*
 * Holds one stamp group read from a JSON dictionary: its id, asset bundle path and one
 * StampInformation per id in the stamp list. Deserialize must run before the getters return
 * anything other than defaults.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Torrenia.Fc.Chat
{
	/// <summary>
	/// 取得したスタンプ一括情報
	/// </summary>
	public class StampGroupInformation {

		// 一括ID
		private int 				_groupId;
		public int _GroupId { get { return _groupId; }}

		// アセットバンドルのパス名
		private string 				_assetPath;
		public string _AssetPath { get { return _assetPath; }}

		// 取得したスタンプたち
		private StampInformation []	_stampInformations;
		public StampInformation [] _StampInformations { get { return _stampInformations; }}

		/// <summary>
		/// 取得したスタンプ一括情報を展開する
		/// </summary>
		public void Deserialize (Dictionary<string, object> jsonObj)
		{
			_groupId 		= JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.StampGroup.GROUP_ID);
			_assetPath		= JsonObject.GetStringForKey (jsonObj, DefsJsonKey.StampGroup.ASSET_PATH);
			List<int> stampList = JsonObject.GetListIntegerJsonDicForKey (jsonObj, DefsJsonKey.StampGroup.STAMP_LIST);
			List<StampInformation> stampInformationList = new List<StampInformation>();

			// Keeps the list order and tags each stamp with the group id. For example, group 3
			// with list [1, 2] yields (3, 1) and (3, 2).
			foreach(int id in stampList){
				StampInformation temp = new StampInformation(_groupId, id);
				stampInformationList.Add(temp);
			}
			_stampInformations = stampInformationList.ToArray ();
		}
	}
}
