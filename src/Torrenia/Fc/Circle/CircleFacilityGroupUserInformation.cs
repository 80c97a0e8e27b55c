/*
 * Represents one facility group. Deserialize reads the group id and the facility list and builds
 * each facility with that group id. Serialize rebuilds a dictionary under the same two keys from
 * each facility's own Serialize. The lookup methods compare ids and return the first match.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// サークル施設のインフォメーション機能群
	/// </summary>
public class CircleFacilityGroupUserInformation {

	// ------------情報機能------------

	// 施設情報一覧

	private int 	_groupId;

	public int _GroupId   {get{ return _groupId; } }

	private CircleFacilityUserInformation [] _facilityUserInformations;

	public CircleFacilityUserInformation [] _FacilityUserInformations   {get{ return _facilityUserInformations; } }


	//-------------------------------------------------
	// 解析
	//-------------------------------------------------
	public void Deserialize ( Dictionary<string, object> jsonObj ) 
	{
		// A null dictionary leaves the earlier values in place, so the facility array stays null
		// if nothing was ever read.
		if (jsonObj != null) {
			// データの取得
			_groupId 		= JsonObject.GetIntegerForKey	( jsonObj , DefsJsonKey.Circle.Facility.GROUP_ID );
			var listJsonDic = JsonObject.GetListJsonDicForKey (jsonObj, DefsJsonKey.Circle.Facility.FACILITY_LIST);

			var cFUI = new List<CircleFacilityUserInformation> ();
			foreach(var tmp in listJsonDic){
				// The group id is read before the list, so every facility gets that id.
				var model = new CircleFacilityUserInformation (_groupId);
				model.Deserialize (tmp);
				cFUI.Add (model);
			}
			_facilityUserInformations = cFUI.ToArray ();	
		}
	}

	//-------------------------------------------------
	// シリアライズ
	//-------------------------------------------------
	public Dictionary<string, object> Serialize()
	{
		var cFUIs = new List<Dictionary<string, object>>();
		foreach (var tmp in _facilityUserInformations) {
			cFUIs.Add (tmp.Serialize ());
		}
		// Uses the same two keys that Deserialize reads.
		var value = new Dictionary< string, object >(){
			{ DefsJsonKey.Circle.Facility.GROUP_ID , _groupId }
			,{ DefsJsonKey.Circle.Facility.FACILITY_LIST , cFUIs }
		};
		return value;
	}

	/// <summary>
	/// 施設のグループIDの確認
	/// </summary>
	/// <param name="id">Identifier.</param>
	public bool isCheckGroupId(int id){
		return _groupId == id ? true : false;
	}
		
	/// <summary>
	/// 施設のIDから施設インフォーメーションを返す
	/// </summary>
	public CircleFacilityUserInformation getUserInformation(int id){
		// Returns the first facility with the given id, or null when none matches.
		foreach (var tmp in _facilityUserInformations) {
			if (tmp._Id == id) {
				return tmp;
			}
		}
		return null;
	}

}
}
