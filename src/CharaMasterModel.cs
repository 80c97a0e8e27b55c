/*
 * Holds one character master row read from a JSON dictionary. Fields are set only in DeSerialize
 * and cannot be changed from outside. CardBookManager looks rows up by _charactor_id to pair them
 * with card rows. Serialize returns null, so this model is read but never written back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// キャラマスタのモデル保持用クラス
/// </summary>
public class CharaMasterModel : Model
{
    /// <summary>
	/// コンストラクタ
	/// </summary>
	public CharaMasterModel()
	{
	}
	//DB情報
	public int _charactor_id{ get; private set; } //D_Character.id
	public string _name{ get; private set; } //D_Character.name
	public string _name_yomi { get; private set; } //D_Character.name_yomi
	public int _charactor_type { get; private set; } //D_Character.charactor_type
	public int _height { get; private set; } //D_Character.height
	public int _weight { get; private set; } //D_Character.weight
	/// <summary>
	/// The three size fields read the bust, waist and hip keys in that order.
	/// </summary>
	public int _3size_b { get; private set; } //Character.bust_size
	public int _3size_w { get; private set; } //Character.waist_size
	public int _3size_h { get; private set; } //Character.hip_size
	public string _personality { get; private set; } //D_Character.personality
	public override void DeSerialize(Dictionary<string, System.Object> item)
	{
		// A null item leaves all fields at their defaults: 0 for numbers and null for strings.
		if (null != item)
		{
			// SearchCharaMaster compares this id with each card row's _charactor_id.
			this._charactor_id = JsonObject.GetIntegerForKey (item, DefsJsonKey.Character.ID);
			this._name = JsonObject.GetStringForKey (item, DefsJsonKey.Character.NAME);
			this._name_yomi = JsonObject.GetStringForKey (item, DefsJsonKey.Character.NAME_YOMI);
			this._charactor_type = JsonObject.GetIntegerForKey (item, DefsJsonKey.Character.CHARACTER_TYPE);
			this._height = JsonObject.GetIntegerForKey (item, DefsJsonKey.Character.HEIGHT);
			this._weight = JsonObject.GetIntegerForKey (item, DefsJsonKey.Character.WEIGHT);
			this._3size_b = JsonObject.GetIntegerForKey (item, DefsJsonKey.Character.BUST_SIZE);
			this._3size_w = JsonObject.GetIntegerForKey (item, DefsJsonKey.Character.WAIST_SIZE);
			this._3size_h = JsonObject.GetIntegerForKey (item, DefsJsonKey.Character.HIP_SIZE);
			this._personality = JsonObject.GetStringForKey (item, DefsJsonKey.Character.PERSONALITY);
		}
	}

	public override Dictionary<string, System.Object> Serialize()
	{
		return null;
	}
}
