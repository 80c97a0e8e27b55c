/*
 * Test node that shows a chara icon by image name, or becomes a transparent, unclickable node when
 * given no data.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// 
/// Test版のNodeObjectの作成通知スクリプト
/// 
/// </summary>
public class CreateNodeTest : NodeObject
{
	[SerializeField]
	private Image _objIconImage;

	public override void create (System.Object obj, List<UnityEngine.Events.UnityAction<object>> callBackList)
	{
		CreateNodeTestModel node = obj as CreateNodeTestModel;
		Sprite[] icons = Resources.LoadAll<Sprite> ("Atlas/CharaIconAtlas");
		_objIconImage.sprite = Array.Find (icons, (sprite) => {
			return sprite.name.Equals (node._imageName);
		});
	}

	public override void createNone ()
	{
		// Alpha zero hides the image while the object stays active and keeps its place.
		gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
		gameObject.GetComponent<Button> ().enabled = false;
	}

	public void Deserialize (Dictionary<string, object> item)
	{
		// A null dictionary marks an empty slot. Otherwise the model is built here and create runs
		// with no callbacks.
		if (item != null) {
			CreateNodeTestModel model = new CreateNodeTestModel ();
			model.DeSerialize (item);
			this.create (model, null);
		} else {
			this.createNone ();
		}
	}
}
