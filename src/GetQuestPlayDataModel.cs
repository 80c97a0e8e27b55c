/*
 * Turns a quest play response into one play-conf model, a list of per-step play data models, a
 * gacha point total and a level-up message. Each nested dictionary is handed to its own model's
 * DeSerialize. The point and money setters clamp their values into a range. getCardIconData builds
 * a small card dictionary that does not depend on the loaded state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GetQuestPlayDataModel : Model
{
	private int gacha_Pt = 0;
	private int money = 0;

	public UserQuestPlayConfModel _user_quest_play_conf{get; private set;}
	public List<UserQuestPlayDataModel> _user_quest_play_data{get; private set;}

	public int _gacha_pt
	{
		get {return gacha_Pt;}
		set 
		{
			// Clamps into 0..FRIEND_POINT_MAX_NUM, so a server value of -5 is stored as 0.
			gacha_Pt = Mathf.Clamp(value,0,Defs.FRIEND_POINT_MAX_NUM);
		}
	}

	public int _money
	{
		get {return money;}
		set 
		{
			// Same clamp against MONEY_MAX_NUM; a value above it is stored as the maximum.
			money = Mathf.Clamp(value,0,Defs.MONEY_MAX_NUM);
		}
	}

	public string _levelup_message{get; private set;}
	public int _exp{get; set;}

	public GetQuestPlayDataModel(){}
	
	public override void DeSerialize(Dictionary<string, System.Object> item)
	{
		if(item != null) {
			Dictionary<string,object> serialize_data = new Dictionary<string, object>();
			// Fresh instances are created on every call, so a second DeSerialize replaces the
			// earlier conf and list instead of appending to them.
			_user_quest_play_conf = new UserQuestPlayConfModel();
			_user_quest_play_data = new List<UserQuestPlayDataModel>();
			
			_gacha_pt = JsonObject.GetIntegerForKey(item,DefsJsonKey.GetQuestPlayData.GACHA_PT);
			_levelup_message = JsonObject.GetStringForKey(item,DefsJsonKey.GetQuestPlayData.LEVELUP_MESSAGE);
			
			serialize_data = JsonObject.GetJsonDicForKey(item,DefsJsonKey.GetQuestPlayData.USER_QUEST_PLAY_CONF);
			_user_quest_play_conf.DeSerialize (serialize_data);
			
			List<Dictionary<string,object>> alldata = JsonObject.GetListJsonDicForKey(item,DefsJsonKey.GetQuestPlayData.USER_QUEST_PLAY_DATA);
			// Creates one UserQuestPlayDataModel per list entry and keeps them in server order.
			for(int i = 0;i < alldata.Count;i++) {
				UserQuestPlayDataModel qr = new UserQuestPlayDataModel();
				qr.DeSerialize(alldata[i]);
				_user_quest_play_data.Add(qr);
			}
		}
	}
	
	public override Dictionary<string, System.Object> Serialize ()
	{
		return null;
	}

	/// <summary>
	/// userCardListの先頭に[card_id]を突っ込んだデータを返す
	/// </summary>
	/// <returns>The card icon data.</returns>
	/// <param name="card_id">Card identifier.</param>
	public Dictionary<string,object> getCardIconData(int card_id)
	{
		Dictionary<string,object> resultsData = new Dictionary<string,object>();
		Dictionary<string,object> insertCard  = new Dictionary<string,object>();
		
		// The result has the shape {USER_CARD_LIST: {CARD_ID: card_id}}; for card_id 12 the inner
		// dictionary holds only 12 under CARD_ID.
		insertCard.Add(DefsJsonKey.Thumbnail.CARD_ID, card_id);
		resultsData.Add(DefsJsonKey.Thumbnail.USER_CARD_LIST, insertCard);
		return resultsData;
	}
}
