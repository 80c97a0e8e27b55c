/*
 * Holds one panel draw result parsed from a JSON dictionary. DeSerialize fills the sheet fields,
 * the flags and the panel rewards. It reads the bonus reward from panel_bonus only when
 * panel_dialog_list exists, so dialog_list can stay null. The id list methods then collect ids
 * from the bonus and every panel for image loading. GetPopupText picks its message by is_end.
 */
using UnityEngine;
using MiniJSON;
using Extensions;
using System.Collections.Generic;
using JsonFx.Json;
using System.Linq;
using Torrenia.Fc.LoginBonus;
/// <summary>
/// パネルガチャのデータ
/// </summary>
public class PanelGachaModel {
	/// <summary>次の抽選に挑戦するためのシートのID</summary>
	public int panel_sheet_id{get; private set;}
	/// <summary>シートが持つパネル数</summary>
	public int panel_sheet_cnt{get; private set;}
	/// <summary>選択済みのパネルのID</summary>
	public int opne_panel_id{get; private set;}
	/// <summary>全てのシートを制覇し、抽選を終了している</summary>
	public bool is_end{get; private set;}
	/// <summary>全てのパネルを開いて、ユーザーの確認が準備ができている</summary>
	public bool is_reset{get; private set;}
	/// <summary>ダイアログ情報</summary>
	public RewardModel dialog_list{ get; private set; }
	/// <summary>パネル情報</summary>
	public List<RewardModel> panel_list{ get; private set;}
	/// <summary>
	/// デシリアライズ
	/// </summary>
	/// <param name="jsonData">ユーザーガチャデータ({0Json})</param>
	public void DeSerialize(Dictionary<string, object> jsonData){
		if(jsonData == null) return;
		opne_panel_id = JsonObject.GetIntegerForKey (jsonData, "opne_panel_id");
		panel_sheet_cnt = JsonObject.GetIntegerForKey (jsonData, "panel_sheet_cnt");
		panel_sheet_id = JsonObject.GetIntegerForKey (jsonData, "panel_sheet_id");
		// The flags arrive as integers, and any value above zero counts as true.
		is_end = JsonObject.GetIntegerForKey (jsonData, "is_end") > 0;
		is_reset = JsonObject.GetIntegerForKey (jsonData, "is_reset") > 0;
		// The raw array is turned back into JSON with MiniJSON and read again with JsonFx as
		// RewardModel objects.
		panel_list = GetResult<RewardModel[]>("panel_list" , jsonData).ToList();
		if (JsonObject.GetJsonDicForKey (jsonData, "panel_dialog_list") != null) {
			dialog_list = GetResult<RewardModel> ("panel_bonus", JsonObject.GetJsonDicForKey (jsonData, "panel_dialog_list"));
		}
	}
	/// <summary>
	/// すべてのパネルアイテムIDを返す
	/// </summary>
	/// <returns>アイテムID</returns>
	public List<int> getItemIdList(){
		List<int> idList = new List<int> ();
		if (dialog_list != null && !idList.Contains (dialog_list.getItemId ())) {
			idList.Add (dialog_list.getItemId());
		}

		idList.AddRange(panel_list.Select (detail => detail.getItemId ()).ToList ());
		// Ids of zero or below are dropped and duplicates are removed, so card rewards add nothing
		// here. For example, bonus item 5 and panels with item 5 and card 9 give [5].
		return idList.Where (i => 0 < i).Distinct ().ToList ();
	}
	/// <summary>
	/// すべてのパネルキャラIDを返す
	/// </summary>
	/// <returns>キャラID</returns>
	public List<int> getCardIdList(){
		List<int> idList = new List<int> ();
		if (dialog_list != null) {
			idList.Add (dialog_list.getCardId ());
		}
		idList.AddRange(panel_list.Select (detail => detail.getCardId ()).ToList ());
		// The same filter applies to cards: bonus card 9 and panels with card 9 and item 3 give
		// [9].
		return idList.Where (i => 0 < i).Distinct ().ToList ();
	}
	public List<Dictionary<string, object>> GetPopupText(){
		List<Dictionary<string, object>> dicInfo = new List<Dictionary<string, object>> ();

		// When all sheets are finished, the reset message is shown; otherwise the text asks about
		// the next sheet.
		if (is_end) {
			dicInfo.Add (CreateText.createPopupText ("リセットを行うと元に戻ります。", Defs.ALIGNMENT_CENTER));
		} else {
			dicInfo.Add (CreateText.createPopupText ("次のシートにいきますか？", Defs.ALIGNMENT_CENTER));
		}
		return dicInfo;
	}


	/// <summary>
	/// 指定キーの値を取り出す
	/// </summary>
	/// <returns>取り出した値</returns>
	/// <param name="jsonData">Json data.</param>
	/// <typeparam name="TResult">取り出す値の型.</typeparam>
	private TResult GetResult<TResult>(string key , Dictionary<string , object> jsonData){
		// The value is converted back to a JSON string so JsonFx can deserialize it into TResult.
		string json = Json.Serialize (jsonData.GetValueOrDefault (key, null));
		return JsonReader.Deserialize<TResult> (json);
	}
}
