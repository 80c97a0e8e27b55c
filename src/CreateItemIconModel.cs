/*
 * Item icon data: DeSerialize reads the item id and derives the icon name from it through
 * ItemModel.getItemIconName.
 */
using System.Collections.Generic;
using UnityEngine;


/*
 * 
 * 
 * 所持ストーンアイコンモデル
 * 
 * 
 */
public class CreateItemIconModel : Model
{
	
	public int _id{
		get; private set;
	}
	public string _imageIconName{
		get; private set;
	}

	/// <summary>
	/// デシリアライズ
	/// </summary>
	/// <param name="obj">Object.</param>
	public override void DeSerialize (Dictionary<string, object> jsonObj)
	{
		_id = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.ItemUserList.ITEM_ID);
		_imageIconName = ItemModel.getItemIconName (_id);

	}

	/// <summary>
	/// シリアライズ
	/// </summary>
	/// <returns>The serialize.</returns>
	/// <param name="obj">Object.</param>
	public override Dictionary<string, object> Serialize ()
	{
		// Serialize returns null rather than a dictionary.
		return null;
		
	}
	
}
