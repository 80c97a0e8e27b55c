/*
 * Holds one rival row read from a JSON dictionary, which CreatMatchingRaivalNode turns into
 * labels. DeSerialize fills every property from its key, and Serialize returns null, so the object
 * is only ever filled from incoming data.
 */
using System.Collections.Generic;

public class CreatMatchingRaivalModel : Model
{
	public int _mid
	{
		get;
		private set;
	}

	public int _ranking
	{
		get;
		private set;
	}

	public string _nickName
	{
		get;
		private set;
	}

	public int _level
	{
		get;
		private set;
	}

	public int _point
	{
		get;
		private set;
	}

	public int _mineflag
	{
		get;
		private set;
	}

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		_ranking = JsonObject.GetIntegerForKey(jsonObj, "ranking");  
		_mid = JsonObject.GetIntegerForKey(jsonObj, "mid");  
		_nickName = JsonObject.GetStringForKey(jsonObj, "nickname");  
		_level = JsonObject.GetIntegerForKey(jsonObj, "level");  
		_point = JsonObject.GetIntegerForKey(jsonObj, "point");  
		// _mineflag comes from the "self_flag" key, not from a key matching its own name.
		_mineflag = JsonObject.GetIntegerForKey(jsonObj, "self_flag");  
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
