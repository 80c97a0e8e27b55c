/*
 * Holds one step of quest play results, read from one entry of the play data list. It covers
 * degree values before and after, gained degree, experience and item, sale and level-up values,
 * navigator card text and image name, and clear and raid boss flags. Integer flags become booleans
 * and the item type string becomes an enum. GetQuestPlayDataModel builds one instance per list
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserQuestPlayDataModel : Model
{
	public int _before_degree{get; private set;}
	public int _after_degree{get; private set;}
	public int _get_degree{get; private set;}
	public int _get_exp{get; private set;}

	public int _get_item_id{get; private set;}

	public int _get_item_num{get; private set;}

	/// <summary>
	/// Set from the item type string, with CARD used when the string names no member.
	/// </summary>
	public Defs.QuestGetItemTypeEnum _get_item_type{get; private set;}

	public bool _item_sale_flg{get; private set;}

	public int _item_sale_num{get; private set;}
	public int _levelup{get; private set;}

	public int _navi_card_id{get; private set;}
	public string _navi_card_img{get; private set;}
	public string _navi_card_name{get; private set;}
	public string _navi_card_serif{get; private set;}

	public bool _quest_clear_flg{get; private set;}

	public bool _raid_boss_flg{get; private set;}
	public string _raid_boss_type{get; private set;}
	public UnityEngine.Sprite _navi_card_sprite{get; private set;}
	public string _get_item_message{get; private set;}

	public UserQuestPlayDataModel () {}

	public override void DeSerialize(Dictionary<string, System.Object> item)
	{
		if(item != null) {
			// A null item skips every assignment, so the properties keep their previous values.
			this._before_degree = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.BEFORE_DEGREE);
			this._after_degree = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.AFTER_DEGREE);
			this._get_degree = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.GET_DEGREE);
			this._get_exp = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.GET_EXP);
			this._get_item_id = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.GET_ITEM_ID);
			this._get_item_num = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.GET_ITEM_NUM);
			string get_item_type = JsonObject.GetStringForKey(item , DefsJsonKey.GetQuestPlayData.GET_ITEM_TYPE);
			// Only a string that exactly names a member passes IsDefined, which compares names
			// case-sensitively. A different spelling or an unlisted name yields CARD.
			Defs.QuestGetItemTypeEnum parseEnum = Defs.QuestGetItemTypeEnum.CARD; 
			this._get_item_type = (Defs.QuestGetItemTypeEnum)((!System.Enum.IsDefined(typeof(Defs.QuestGetItemTypeEnum), get_item_type)) ?
			                            (int)parseEnum : (int)System.Enum.Parse(typeof(Defs.QuestGetItemTypeEnum), get_item_type, true));
			// Any non-zero value counts as true: 1 or 2 both give true, and only 0 gives false.
			this._item_sale_flg = (JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.ITEM_SALE_FLG) == 0) ? false : true;
			this._item_sale_num = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.ITEM_SALE_NUM);
			this._levelup = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.LEVELUP);
			this._navi_card_id = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.NAVI_CARD_ID);
			this._navi_card_img = JsonObject.GetStringForKey(item , DefsJsonKey.GetQuestPlayData.NAVI_CARD_IMG);
			this._navi_card_name = JsonObject.GetStringForKey(item , DefsJsonKey.GetQuestPlayData.NAVI_CARD_NAME);
			this._navi_card_serif = JsonObject.GetStringForKey(item , DefsJsonKey.GetQuestPlayData.NAVI_CARD_SERIF);
			// The clear and raid boss flags follow the same rule: 0 is false and anything else is
			// true.
			this._quest_clear_flg = (JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.QUEST_CLEAR_FLG) == 0) ? false : true;
			this._raid_boss_flg = (JsonObject.GetIntegerForKey(item , DefsJsonKey.GetQuestPlayData.RAID_BOSS_FLG) == 0) ? false : true;
			// The raid boss type stays a raw string; unlike the item type, it is not mapped to an
			// enum.
			this._raid_boss_type = JsonObject.GetStringForKey(item , DefsJsonKey.GetQuestPlayData.RAID_BOSS_TYPE);
			this._get_item_message = JsonObject.GetStringForKey(item , DefsJsonKey.GetQuestPlayData.GET_ITEM_MESSAGE);
		}
	}
	
	public override Dictionary<string, System.Object> Serialize ()
	{
		return null;
	}
}
