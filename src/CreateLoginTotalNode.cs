/*
 * Fills a popup node's text and icon from a LoginBonusPopupInfoModel, and only when its send id is
 * positive. The icon is the item-atlas sprite named by the id padded to four digits, so 12 looks
 * for "0012".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CreateLoginTotalNode : NodeObject
{
	[SerializeField]
	Text _message;

	[SerializeField]
	Image _image;

	public override void create(object obj, System.Collections.Generic.List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		var model = obj as LoginBonusPopupInfoModel;
		Sprite[] images = Resources.LoadAll<Sprite>("Atlas/ItemIconAtlas");
		if (model._detail._sendId > 0)
		{
			_message.text = model._message;
			_image.sprite = System.Array.Find<Sprite> (images, sprite => sprite.name.Equals(model._detail._sendId.ToString().PadLeft(4, '0')));
		}
	}

	public override void createNone()
	{

	}
}
