/*
 * Reads optional stage boss data from a response. When the nested stage boss dictionary is
 * present, its name, message, image names and hp are copied and _stageBossInfoFlg is set.
 * Otherwise only the flag is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetStageBossInfoModel : Model
{
	public bool	  _stageBossInfoFlg{get; private set;}
	public string _name{get; private set;}
	public string _msg{get; private set;}
	public string _boss_silhouette{get; private set;}
	public string _start_img{get; private set;}
	public string _boss_img{get; private set;}
	public string _bg_img{get; private set;}
	public int	  _hp{get; private set;}
	
	public GetStageBossInfoModel()
	{}

	public override void DeSerialize(Dictionary<string, System.Object> item)
	{
		// A null item leaves every field unchanged, including the flag.
		if(item != null) {
			Dictionary<string,object> serialize_data = JsonObject.GetJsonDicForKey(item,DefsJsonKey.GetStageBossInfo.STAGE_BOSS_INFO);
			// _stageBossInfoFlg tells callers whether this call filled the other fields. On the
			// absent branch those fields keep whatever they held before, which on a new instance
			// are the defaults.
			if(serialize_data != null) {
				_stageBossInfoFlg	= true;
				_name				= JsonObject.GetStringForKey(serialize_data,DefsJsonKey.GetStageBossInfo.NAME);
				_msg				= JsonObject.GetStringForKey(serialize_data,DefsJsonKey.GetStageBossInfo.MSG);
				_boss_silhouette	= JsonObject.GetStringForKey(serialize_data,DefsJsonKey.GetStageBossInfo.BOSS_SILHOUETTE);
				_start_img			= JsonObject.GetStringForKey(serialize_data,DefsJsonKey.GetStageBossInfo.START_IMG);
				_boss_img			= JsonObject.GetStringForKey(serialize_data,DefsJsonKey.GetStageBossInfo.BOSS_IMG);
				_bg_img				= JsonObject.GetStringForKey(serialize_data,DefsJsonKey.GetStageBossInfo.BG_IMG);
				_hp					= JsonObject.GetIntegerForKey(serialize_data,DefsJsonKey.GetStageBossInfo.HP);
			} else {
				_stageBossInfoFlg = false;
			}
		}
	}

	public override Dictionary<string, System.Object> Serialize(){return null;}
}
