/*
 * Node for an owned item icon. create finds the sprite named by the model in the item icon atlas
 * and records the item id, and createNone hides the node.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/*
 * 
 * 
 * 所持ストーン表示リストのノード
 * 
 * 
 */

public class CreateItemIcon : NodeObject
{

	[SerializeField]
	private Image _objIconImage;
	
	[SerializeField]
	private GameObject _objNode;

	public int _id{
		get; private set;
	}

	/// <summary>
	/// NodeObjectデータ作成時の処理
	/// </summary>
	/// <param name="obj">ノード内のデータモデル.</param>
	/// <param name="callBackList">サムネイルアクションのコールバック.</param>
	public override void create (System.Object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		// モデルに変換
		CreateItemIconModel model = obj as CreateItemIconModel;

		// アイコンのセット
		Sprite[] icons = Resources.LoadAll<Sprite> ("Atlas/ItemIconAtlas");
		// The whole atlas is loaded on every create. If no sprite has the name, Find returns null
		// and the image is left without a sprite.
		_objIconImage.sprite = Array.Find (icons, (sprite) => {
			return sprite.name.Equals (model._imageIconName);
		});

		_id = model._id;

	}

	/// <summary>
	/// ノードがリストのデータ以上になったときのノード生成処理
	/// </summary>
	public override void createNone ()
	{
		_objNode.SetActive (false);
	}
	
}
