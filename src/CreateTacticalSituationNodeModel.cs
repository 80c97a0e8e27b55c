/*
 * Reads one battle history entry from a JSON dictionary by fixed key names for
 * CreateTacticalSituationNode. That node parses _attack_time as a date and feeds _card_id and
 * _limit_break_cnt into a thumbnail. Serialize returns an empty dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateTacticalSituationNodeModel : Model
{
	public override void DeSerialize (Dictionary<string, System.Object> jsonObj)
	{
		//日時
		_attack_time = JsonObject.GetStringForKey (jsonObj, "attack_time");
		
		// ユーザーの名前
		_user_name = JsonObject.GetStringForKey (jsonObj, "user_name");

		//敵カード
		_card_id = JsonObject.GetIntegerForKey (jsonObj, "card_id");
		
		//メッセージ
		_log_message = JsonObject.GetStringForKey (jsonObj, "log_message");
		
		//制限突破回数
		_limit_break_cnt = JsonObject.GetIntegerForKey (jsonObj, "discovery_limit_break_cnt");


	}

	public override Dictionary<string, System.Object> Serialize ()
	{
		Dictionary<string, System.Object> jsonObj = new Dictionary<string, System.Object> ();
		
		return jsonObj;
	}

	public string _attack_time{ get; private set; }	

	public string _user_name{ get; private set; }	

	public int _card_id{ get; private set; }	

	public string _log_message{ get; private set; }	

	/// <summary>
	/// Filled from the "discovery_limit_break_cnt" key, not a key named after the property.
	/// </summary>
	public int _limit_break_cnt{ get; private set; }

}
